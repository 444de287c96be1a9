using Welritec.WE.Apps.Common.Converters;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    public partial class VoterCardView
    {
        /// <summary>
        /// Builds the page in code; resources must be set before the template loader reads them.
        /// </summary>
        private void InitializeComponent()
        {
            var resources = new ResourceDictionary();

            var titleFontSize = new OnPlatform<double>();
            titleFontSize.Android = 10d;
            titleFontSize.iOS = 40d;
            resources.Add("TitleFontSize", titleFontSize);
            resources.Add("strToBool", new StringToBooleanConverter());
            resources.Add("byteToImage", new BytesToImageConverter());
            resources.Add("intToGender", new IntToGenderConverter());
            resources.Add("palToIsMemberConverter", new PartyAffiliationMemberConverter());
            resources.Add("enumToBoolean", new EnumToBooleanConverter());
            resources.Add("partyAffiliationToColorConverter", new PartyAffiliationToColorConverter());

            var selectedButton = new Style(typeof(Button));
            selectedButton.Setters.Add(new Setter { Property = VisualElement.BackgroundColorProperty, Value = Color.FromHex("#209c5d") });
            selectedButton.Setters.Add(new Setter { Property = Button.TextColorProperty, Value = Color.FromHex("#d9e5f3") });
            resources.Add("SelectedButton", selectedButton);

            var labelStyle = new Style(typeof(Label));
            labelStyle.Setters.Add(new Setter { Property = View.MarginProperty, Value = new Thickness(0d, 0d, 5d, 0d) });
            resources.Add(labelStyle);

            var commButton = new Style(typeof(Button));
            commButton.Setters.Add(new Setter { Property = Button.BorderWidthProperty, Value = 0d });
            commButton.Setters.Add(new Setter { Property = VisualElement.WidthRequestProperty, Value = 32d });
            commButton.Setters.Add(new Setter { Property = VisualElement.HeightRequestProperty, Value = 32d });
            commButton.Setters.Add(new Setter { Property = Button.BorderRadiusProperty, Value = 16 });
            var commButtonFontSize = new OnPlatform<double>();
            commButtonFontSize.Android = titleFontSize;
            commButtonFontSize.iOS = 16d;
            commButton.Setters.Add(new Setter { Property = Button.FontSizeProperty, Value = commButtonFontSize });
            commButton.Setters.Add(new Setter { Property = Button.BorderColorProperty, Value = Color.FromHex("#0070e9") });
            commButton.Setters.Add(new Setter { Property = Button.FontFamilyProperty, Value = Application.Current.Resources["FontAwesome"] });
            resources.Add("CommButton", commButton);

            SearchResultPage = this;
            Resources = resources;
            this.SetBinding(Page.IsBusyProperty, "IsBusy");

            var rootGrid = new Grid();

            var cardLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            cardLayout.SetBinding(VisualElement.IsVisibleProperty, "IsVisible");

            var voterList = new ListView
            {
                HasUnevenRows = true,
                VerticalOptions = LayoutOptions.FillAndExpand
            };
            voterList.SetBinding(ItemsView<Cell>.ItemsSourceProperty, "Voters");

            var voterTemplate = new DataTemplate();
            var templateLoader = new VoterCardView.VoterItemTemplate();
            templateLoader.parentValues = new object[] { voterTemplate, voterList, cardLayout, rootGrid, this };
            templateLoader.root = this;
            ((IDataTemplate)voterTemplate).LoadTemplate = templateLoader.LoadDataTemplate;
            voterList.ItemTemplate = voterTemplate;
            cardLayout.Children.Add(voterList);

            btnShowFamilyDetails = new Button
            {
                Margin = new Thickness(10d),
                Padding = new Thickness(8d),
                BackgroundColor = Color.FromHex("#209c5d"),
                FontFamily = (string)Application.Current.Resources["FontNastaleeq"],
                FontSize = Device.GetNamedSize(NamedSize.Medium, typeof(Button)),
                Text = "خاندان کی تفصیل دیکھیں",
                TextColor = Color.White,
                VerticalOptions = LayoutOptions.End
            };
            btnShowFamilyDetails.SetBinding(Button.CommandProperty, "SeeDetailCommand");
            btnShowFamilyDetails.SetBinding(VisualElement.IsVisibleProperty, "IsDetailCommandVisible");
            cardLayout.Children.Add(btnShowFamilyDetails);
            rootGrid.Children.Add(cardLayout);

            var busyIndicator = new ActivityIndicator
            {
                BackgroundColor = Color.Transparent,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                Color = Color.FromHex("#209c5d")
            };
            busyIndicator.SetBinding(ActivityIndicator.IsRunningProperty, "IsBusy");
            rootGrid.Children.Add(busyIndicator);

            SetValue(ContentPage.ContentProperty, rootGrid);
        }
    }
}
