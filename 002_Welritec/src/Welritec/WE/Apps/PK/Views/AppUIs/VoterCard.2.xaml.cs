using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.Converters;
using Constant = Welritec.WE.Apps.Common.ViewModels.PK.Constant;
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.PK.Services;

namespace Welritec.WE.Apps.PK.Views.AppUIs
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class VoterCard : BaseViewModel
	{
		private VoterCard SearchResultPage;
		private CollectionView VoterListView;

		public VoterCard ()
		{
			// Current is assigned before the layout is built, so it already points at this
			// instance during construction.
			Current = this;
			InitializeComponent ();	
		}

		private void InitializeComponent ()
		{
			var titleFontSize = new OnPlatform<double> { Android = 10d, iOS = 40d };
			var fontAwesome = Application.Current.Resources["FontAwesome"];

			var resources = new ResourceDictionary ();
			resources.Add ("TitleFontSize", titleFontSize);
			resources.Add ("strToBool", new StringToBooleanConverter ());
			resources.Add ("byteToImage", new BytesToImageConverter ());
			resources.Add ("intToGender", new IntToGenderConverter ());
			resources.Add ("palToIsMemberConverter", new PartyAffiliationMemberConverter ());
			resources.Add ("enumToBoolean", new EnumToBooleanConverter ());
			resources.Add ("partyAffiliationToColorConverter", new PartyAffiliationToColorConverter ());

			var selectedButton = new Style (typeof (Button));
			selectedButton.Setters.Add (new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex ("#209c5d") });
			selectedButton.Setters.Add (new Setter { Property = Button.TextColorProperty, Value = Color.FromHex ("#d9e5f3") });
			resources.Add ("SelectedButton", selectedButton);

			var labelStyle = new Style (typeof (Label));
			labelStyle.Setters.Add (new Setter { Property = Label.FontFamilyProperty, Value = fontAwesome });
			// This style has no key, so it applies to every Label on this page that has no
			// explicit Style, giving all of them the FontAwesome family.
			resources.Add (labelStyle);

			var commButton = new Style (typeof (Button));
			commButton.Setters.Add (new Setter { Property = Button.BorderWidthProperty, Value = 0d });
			commButton.Setters.Add (new Setter { Property = VisualElement.WidthRequestProperty, Value = 32d });
			commButton.Setters.Add (new Setter { Property = VisualElement.HeightRequestProperty, Value = 32d });
			commButton.Setters.Add (new Setter { Property = Button.BorderRadiusProperty, Value = 16 });
			// Android reuses titleFontSize (10), while iOS gets 16, not the title's 40.
			commButton.Setters.Add (new Setter { Property = Button.FontSizeProperty, Value = new OnPlatform<double> { Android = titleFontSize, iOS = 16d } });
			commButton.Setters.Add (new Setter { Property = Button.BorderColorProperty, Value = Color.FromHex ("#0070e9") });
			commButton.Setters.Add (new Setter { Property = Button.FontFamilyProperty, Value = fontAwesome });
			resources.Add ("CommButton", commButton);

			SearchResultPage = this;
			Resources = resources;
			// The busy indicator follows IsBusy on the binding context, so the page shows busy
			// while the data loads.
			this.SetBinding (Page.IsBusyProperty, "IsBusy");

			VoterListView = new CollectionView
			{
				SelectionMode = SelectionMode.Single,
				ItemTemplate = new DataTemplate (LoadVoterTemplate)
			};
			// Cards come from Voters on the binding context. Nothing appears until it is set.
			VoterListView.SetBinding (ItemsView.ItemsSourceProperty, "Voters");

			// The bottom margin of -450 lets the card area reach past its slot. Left and right
			// margins of 22 inset the cards from the screen edges.
			var voterStack = new StackLayout
			{
				BackgroundColor = Color.White,
				Margin = new Thickness (22d, 25d, 22d, -450d),
				IsClippedToBounds = true,
				VerticalOptions = LayoutOptions.Center
			};
			// Proportional bounds: x and y 0, width 1 spans the full width of the absolute layout,
			// and height 1.18 makes the list stack 118% of the layout's height, so it extends
			// below it.
			AbsoluteLayout.SetLayoutBounds (voterStack, new Rectangle (0d, 0d, 1d, 1.18));
			AbsoluteLayout.SetLayoutFlags (voterStack, AbsoluteLayoutFlags.All);
			voterStack.Children.Add (VoterListView);

			var absoluteLayout = new AbsoluteLayout ();
			absoluteLayout.Children.Add (voterStack);

			var header = new StackLayout { BackgroundColor = Color.FromHex ("#1ba0de") };
			Grid.SetRow (header, 0);

			var grid = new Grid ();
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grid.RowDefinitions.Add (new RowDefinition { Height = GridLength.Auto });
			grid.Children.Add (header);
			grid.Children.Add (absoluteLayout);

			var content = new StackLayout { BackgroundColor = Color.FromHex ("#f8f8f8") };
			// This hides the whole screen through IsVisible on the data context, not the page's
			// own property.
			content.SetBinding (VisualElement.IsVisibleProperty, "IsVisible");
			content.Children.Add (grid);

			Content = content;
		}
	}
}
