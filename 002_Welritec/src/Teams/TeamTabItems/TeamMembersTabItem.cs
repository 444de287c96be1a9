/*
 * Builds a "Team Member" tab in code: a search row, one fixed sample member card, and a
 * single-selection list whose item cards come from the nested TeamMemberTemplate.
 * InitializeComponent reads the app's color and font resources, sets the tab header styling,
 * assembles the layout tree and assigns it as Content. Each list card binds its labels to
 * properties of its own item.
 */
using Welritec.WE.Common;
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Teams.TeamTabItems
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TeamMembersTabItem : TabViewItem
    {
        /// <summary>
        /// Sits inside two round frames; the negative margin lets the picture reach past the inner
        /// frame's padding so AspectFill covers the circle.
        /// </summary>
        private Image PersonPic;
        private CollectionView TeamMembers;

        public TeamMembersTabItem()
        {
            // Bindings resolve against this item itself, so it is set before InitializeComponent;
            // the member cards bind to their own items.
            this.BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// A missing resource key, or a resource of another type, makes the casts here throw and
        /// construction fails.
        /// </summary>
        private void InitializeComponent()
        {
            var primaryColor = (Color)Application.Current.Resources["PrimaryColor"];
            var fontAwesome = (string)(OnPlatform<string>)Application.Current.Resources["FontAwesome"];
            var fontAwesomeLight = (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeLight"];
            var mutedGray = Color.FromHex("#666666");

            Text = "Team Member";
            TextColor = Color.Gray;
            TextColorSelected = Color.Black;
            FontSize = 10d;
            FontAttributesSelected = FontAttributes.Bold;
            FontSizeSelected = 12d;

            var rootLayout = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(25d, 10d, 25d, 10d)
            };

            // Search bar
            var searchFrame = new Frame
            {
                BackgroundColor = Color.White,
                Padding = new Thickness(10d, 0d, 0d, 0d),
                CornerRadius = 40f
            };
            var searchLayout = new StackLayout { Orientation = StackOrientation.Horizontal };
            searchLayout.Children.Add(new Label
            {
                FontFamily = fontAwesomeLight,
                FontSize = 20d,
                Text = "\uF002",
                TextColor = Color.Gray,
                VerticalOptions = LayoutOptions.CenterAndExpand
            });
            searchLayout.Children.Add(new Entry
            {
                Placeholder = "Search",
                PlaceholderColor = Color.Gray,
                TextColor = Color.Black,
                FontSize = 14d,
                FontFamily = fontAwesome,
                HorizontalOptions = LayoutOptions.FillAndExpand
            });
            searchLayout.Children.Add(new Button
            {
                BackgroundColor = primaryColor,
                Visual = VisualMarker.Material,
                Text = "Search",
                TextColor = Color.White,
                CornerRadius = 30
            });
            searchFrame.Content = searchLayout;
            rootLayout.Children.Add(searchFrame);

            // Member card
            var cardLayout = new StackLayout
            {
                BackgroundColor = Color.White,
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0d, 20d, 0d, 0d)
            };

            var headerGrid = new Grid { Padding = new Thickness(20d, 10d, 20d, 0d) };
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            headerGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var pictureBorder = new Frame
            {
                WidthRequest = 80d,
                HeightRequest = 80d,
                BackgroundColor = primaryColor,
                CornerRadius = 100f,
                Padding = new Thickness(3d),
                HasShadow = false
            };
            Grid.SetColumn(pictureBorder, 0);
            Grid.SetRow(pictureBorder, 0);
            var pictureFrame = new Frame
            {
                CornerRadius = 100f,
                HasShadow = false
            };
            PersonPic = new Image
            {
                StyleId = "PersonPic",
                Aspect = Aspect.AspectFill,
                Margin = new Thickness(-30d)
            };
            pictureFrame.Content = PersonPic;
            pictureBorder.Content = pictureFrame;
            headerGrid.Children.Add(pictureBorder);

            var nameLabel = new Label
            {
                Padding = new Thickness(0d, 10d, 0d, 0d),
                Text = "Jordan Blake",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold
            };
            Grid.SetRow(nameLabel, 0);
            Grid.SetColumn(nameLabel, 1);
            headerGrid.Children.Add(nameLabel);

            var roleLabel = new Label
            {
                Padding = new Thickness(0d, 30d, 0d, 0d),
                Text = "As: Manager",
                FontSize = 12d,
                TextColor = primaryColor
            };
            Grid.SetRow(roleLabel, 0);
            Grid.SetColumn(roleLabel, 1);
            headerGrid.Children.Add(roleLabel);
            cardLayout.Children.Add(headerGrid);

            var contactGrid = new Grid { Padding = new Thickness(20d, 10d, 20d, 0d) };
            contactGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contactGrid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
            contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            contactGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var emailIcon = new Label
            {
                FontFamily = fontAwesome,
                Text = "\uF0E0",
                FontSize = 20d,
                TextColor = Color.Gray
            };
            Grid.SetRow(emailIcon, 1);
            contactGrid.Children.Add(emailIcon);

            var emailCaption = new Label
            {
                Text = "Email ID",
                Padding = new Thickness(30d, 0d, 0d, 0d),
                TextColor = primaryColor
            };
            Grid.SetRow(emailCaption, 1);
            contactGrid.Children.Add(emailCaption);

            var emailLabel = new Label
            {
                Padding = new Thickness(0d, 20d, 0d, 0d),
                Text = "someone@mail.example",
                TextColor = Color.Black
            };
            Grid.SetRow(emailLabel, 1);
            contactGrid.Children.Add(emailLabel);

            var phoneIcon = new Label
            {
                FontFamily = fontAwesome,
                Text = "\uF879",
                Padding = new Thickness(70d, 0d, 0d, 0d),
                FontSize = 15d,
                TextColor = Color.Gray
            };
            Grid.SetRow(phoneIcon, 1);
            Grid.SetColumn(phoneIcon, 2);
            contactGrid.Children.Add(phoneIcon);

            var phoneCaption = new Label
            {
                Text = "Contact#",
                Padding = new Thickness(90d, 0d, 0d, 0d),
                TextColor = primaryColor
            };
            Grid.SetRow(phoneCaption, 1);
            Grid.SetColumn(phoneCaption, 2);
            contactGrid.Children.Add(phoneCaption);

            var phoneLabel = new Label
            {
                Padding = new Thickness(70d, 20d, 0d, 0d),
                Text = "03000000000",
                TextColor = Color.Black
            };
            Grid.SetRow(phoneLabel, 1);
            Grid.SetColumn(phoneLabel, 2);
            contactGrid.Children.Add(phoneLabel);
            cardLayout.Children.Add(contactGrid);

            var footerLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                BackgroundColor = Color.FromHex("#F1EFF0"),
                Padding = new Thickness(10d, 5d, 0d, 5d)
            };
            footerLayout.Children.Add(new Label
            {
                Text = "Appointment Date:",
                TextColor = mutedGray,
                FontSize = 12d
            });
            footerLayout.Children.Add(new Label
            {
                Text = "12-12-2020",
                TextColor = mutedGray,
                FontSize = 12d
            });

            var actionsLayout = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.EndAndExpand,
                Padding = new Thickness(0d, 0d, 5d, 0d)
            };
            actionsLayout.Children.Add(new Label
            {
                Text = "Re-Hire",
                TextColor = Color.Green,
                FontSize = 12d
            });
            actionsLayout.Children.Add(new Label
            {
                Text = "|",
                FontSize = 12d,
                TextColor = mutedGray
            });
            actionsLayout.Children.Add(new Label
            {
                Text = "View Profile",
                TextColor = Color.Red,
                FontSize = 12d
            });
            footerLayout.Children.Add(actionsLayout);
            cardLayout.Children.Add(footerLayout);
            rootLayout.Children.Add(cardLayout);

            // Team member list
            TeamMembers = new CollectionView
            {
                StyleId = "TeamMembers",
                SelectionMode = SelectionMode.Single
            };
            var memberTemplateLoader = new TeamMemberTemplate { root = this };
            TeamMembers.ItemTemplate = new DataTemplate(memberTemplateLoader.LoadDataTemplate);
            rootLayout.Children.Add(TeamMembers);

            Content = rootLayout;
        }

        /// <summary>
        /// Builds one member's card, bound to the member's name, post and appointment date.
        /// </summary>
        private sealed class TeamMemberTemplate
        {
            internal TeamMembersTabItem root;

            /// <summary>
            /// The DataTemplate calls this once per card it needs, so each call returns a new,
            /// unshared tree.
            /// </summary>
            internal object LoadDataTemplate()
            {
                // Looked up per card, so a changed resource applies to cards built afterwards.
                var primaryColor = (Color)Application.Current.Resources["PrimaryColor"];

                var cardLayout = new StackLayout
                {
                    BackgroundColor = Color.White,
                    Orientation = StackOrientation.Vertical,
                    Margin = new Thickness(0d, 20d, 0d, 0d)
                };

                var nameLabel = new Label
                {
                    Padding = new Thickness(20d, 10d, 20d, 0d),
                    TextColor = Color.Black,
                    FontAttributes = FontAttributes.Bold
                };
                // Paths resolve against the card's item; a property the item lacks leaves the
                // label empty rather than throwing.
                nameLabel.SetBinding(Label.TextProperty, "MemberName");
                cardLayout.Children.Add(nameLabel);

                var postLabel = new Label
                {
                    Padding = new Thickness(20d, 0d, 20d, 0d),
                    FontSize = 12d,
                    TextColor = primaryColor
                };
                postLabel.SetBinding(Label.TextProperty, "PostionName");
                cardLayout.Children.Add(postLabel);

                var footerLayout = new StackLayout
                {
                    Orientation = StackOrientation.Horizontal,
                    BackgroundColor = Color.FromHex("#F1EFF0"),
                    Padding = new Thickness(10d, 5d, 0d, 5d)
                };
                footerLayout.Children.Add(new Label
                {
                    Text = "Appointment Date:",
                    TextColor = Color.FromHex("#666666"),
                    FontSize = 12d
                });
                var dateLabel = new Label
                {
                    TextColor = Color.FromHex("#666666"),
                    FontSize = 12d
                };
                dateLabel.SetBinding(Label.TextProperty, "AppointmentDate");
                footerLayout.Children.Add(dateLabel);
                cardLayout.Children.Add(footerLayout);

                return cardLayout;
            }
        }
    }
}
