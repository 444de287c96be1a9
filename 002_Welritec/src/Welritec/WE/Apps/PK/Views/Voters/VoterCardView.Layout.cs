/*
 * Builds the voter list page in code. InitializeComponent fills a resource dictionary with
 * converters and button styles, assigns it to the page, and lays out a grid that holds the voter
 * list, a family-details button and a busy indicator. Each list row is built on demand by
 * VoterItemTemplate.LoadDataTemplate, which reads its converters and the CommButton style back
 * from the page's Resources. The row buttons reach the page's BindingContext commands through
 * SearchResultPage and pass their voter item as the command parameter.
 */
using Welritec.WE.Apps.Common.Converters;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace Welritec.WE.Apps.PK.Views.Voters
{
    public partial class VoterCardView
    {
        private Button btnShowFamilyDetails;
        /// <summary>
        /// Set to the page itself so row bindings can use it as Source and resolve
        /// "BindingContext.X" against the page's view model instead of the row item.
        /// </summary>
        private VoterCardView SearchResultPage;

        /// <summary>
        /// Resources is assigned before the list gets its template, so rows created later can find
        /// every key. labelStyle has no key, so it applies as the implicit style to all Labels on
        /// the page, including those in rows. On Android, commButtonFontSize takes titleFontSize's
        /// Android value of 10 through the OnPlatform implicit conversion. The page and the
        /// indicator both bind to IsBusy.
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
                FontFamily = (string)(OnPlatform<string>)Application.Current.Resources["FontNastaleeq"],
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

        /// <summary>
        /// Builds one voter's cell; the commands are bound through SearchResultPage to the page.
        /// </summary>
        private sealed class VoterItemTemplate
        {
            internal object[] parentValues;
            /// <summary>
            /// The page whose Resources and SearchResultPage each row reads; it must be set before
            /// the ListView requests a cell.
            /// </summary>
            internal VoterCardView root;

            /// <summary>
            /// Runs once for each cell the ListView creates, building new controls each time;
            /// unqualified binding paths resolve against that cell's voter item.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Looked up once per row and captured by the local helper functions below.
                var byteToImage = (IValueConverter)root.Resources["byteToImage"];
                var partyToColor = (IValueConverter)root.Resources["partyAffiliationToColorConverter"];

                Button CreateCommandButton(string text, string command)
                {
                    var button = new Button
                    {
                        Text = text,
                        Style = (Style)root.Resources["CommButton"]
                    };
                    // For example, command "DialCommand" binds "BindingContext.DialCommand" on the
                    // page, not on the voter item.
                    button.SetBinding(Button.CommandProperty, new Binding("BindingContext." + command, BindingMode.Default, null, null, null, root.SearchResultPage));
                    // "." passes the whole voter item, so the shared page command can tell which
                    // row was tapped.
                    button.SetBinding(Button.CommandParameterProperty, ".");
                    return button;
                }

                Button CreatePartyButton(string text, string command, PoliticalParty party)
                {
                    var button = new Button
                    {
                        Text = text,
                        Padding = new Thickness(4d, 0d),
                        TextColor = Color.Black
                    };
                    button.SetBinding(Button.CommandProperty, new Binding("BindingContext." + command, BindingMode.Default, null, null, null, root.SearchResultPage));
                    button.SetBinding(Button.CommandParameterProperty, ".");
                    // Each button converts the same PartyId against its own party, passed as an
                    // int ConverterParameter, to choose its background colour.
                    button.SetBinding(VisualElement.BackgroundColorProperty, new Binding("PartyId", BindingMode.Default, partyToColor, (int)party));
                    return button;
                }

                Image CreateBytesImage(string path)
                {
                    var image = new Image
                    {
                        HeightRequest = 32d,
                        HorizontalOptions = LayoutOptions.End
                    };
                    // The path names the voter property holding the bytes; for example, "Name"
                    // goes through byteToImage to a 32-high image.
                    image.SetBinding(Image.SourceProperty, new Binding(path, BindingMode.Default, byteToImage));
                    return image;
                }

                var itemLayout = new StackLayout
                {
                    Orientation = StackOrientation.Vertical,
                    Padding = new Thickness(10d)
                };
                // "Visible" hides the row's content while the cell stays in the list.
                itemLayout.SetBinding(VisualElement.IsVisibleProperty, "Visible");

                var genderLabel = new Label { HorizontalOptions = LayoutOptions.Start };
                genderLabel.SetBinding(Label.TextProperty, new Binding("Gender", BindingMode.Default, (IValueConverter)root.Resources["intToGender"]));
                var nameRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                nameRow.Children.Add(genderLabel);
                nameRow.Children.Add(CreateBytesImage("Name"));
                itemLayout.Children.Add(nameRow);
                itemLayout.Children.Add(CreateBytesImage("FatherName"));
                itemLayout.Children.Add(CreateBytesImage("Address"));

                var partyRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                partyRow.Children.Add(CreatePartyButton("PTI", "PartyAffiliationProCommand", PoliticalParty.PTI));
                partyRow.Children.Add(CreatePartyButton("PMLN", "PartyAffiliationPMLNCommand", PoliticalParty.PMLN));
                partyRow.Children.Add(CreatePartyButton("PPP", "PartyAffiliationPPPCommand", PoliticalParty.PPP));
                partyRow.Children.Add(CreatePartyButton("JI", "PartyAffiliationJICommand", PoliticalParty.JI));
                partyRow.Children.Add(CreatePartyButton("JUIF", "PartyAffiliationJUIFCommand", PoliticalParty.JUIF));
                partyRow.Children.Add(CreatePartyButton("ANP", "PartyAffiliationANPCommand", PoliticalParty.ANP));
                partyRow.Children.Add(CreatePartyButton("Other", "PartyAffiliationOtherCommand", PoliticalParty.Other));
                itemLayout.Children.Add(partyRow);

                var phoneButton = new Button { Padding = new Thickness(4d, 0d) };
                // When Phone is null, the button shows the text "Phone" instead.
                phoneButton.SetBinding(Button.TextProperty, new Binding("Phone") { TargetNullValue = "Phone" });
                phoneButton.SetBinding(Button.CommandProperty, new Binding("BindingContext.UpdatePhoneCommand", BindingMode.Default, null, null, null, root.SearchResultPage));
                phoneButton.SetBinding(Button.CommandParameterProperty, ".");
                var dialButton = CreateCommandButton("\uf095", "DialCommand");
                // The dial and message buttons hide when strToBool turns Phone into false; the
                // WhatsApp button added at the end of this row has no such binding.
                dialButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Phone", BindingMode.Default, (IValueConverter)root.Resources["strToBool"]));
                var messageButton = CreateCommandButton("\uf27a", "MessageCommand");
                messageButton.SetBinding(VisualElement.IsVisibleProperty, new Binding("Phone", BindingMode.Default, (IValueConverter)root.Resources["strToBool"]));
                var phoneRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                phoneRow.Children.Add(phoneButton);
                phoneRow.Children.Add(dialButton);
                phoneRow.Children.Add(messageButton);
                phoneRow.Children.Add(CreateCommandButton("\uf1c1", "WhatsAppMessageCommand"));
                itemLayout.Children.Add(phoneRow);

                var updatedByLabel = new Label();
                updatedByLabel.SetBinding(Label.TextProperty, "UpdatedBy");
                updatedByLabel.SetBinding(Label.TextColorProperty, "SyncColor");
                // Only UpdatedBy drives visibility; UpdatedAt has no visibility binding and is
                // always shown.
                updatedByLabel.SetBinding(VisualElement.IsVisibleProperty, new Binding("UpdatedBy", BindingMode.Default, (IValueConverter)root.Resources["strToBool"]));
                var updatedAtLabel = new Label();
                updatedAtLabel.SetBinding(Label.TextProperty, "UpdatedAt");
                updatedAtLabel.SetBinding(Label.TextColorProperty, "SyncColor");
                var updatedRow = new StackLayout { Orientation = StackOrientation.Horizontal };
                updatedRow.Children.Add(updatedByLabel);
                updatedRow.Children.Add(updatedAtLabel);
                itemLayout.Children.Add(updatedRow);

                // A new ViewCell on each call; HasUnevenRows on the list lets each cell take its
                // own height.
                return new ViewCell { View = itemLayout };
            }
        }
    }
}
