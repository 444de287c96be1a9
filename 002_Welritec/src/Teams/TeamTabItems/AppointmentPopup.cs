/*
 * Builds a 350 by 500 hire-confirmation popup entirely in code, with a circular photo and details
 * grid.
 */
using Xamarin.Essentials;
using Xamarin.Forms;

namespace Teams.TeamTabItems
{
    public partial class AppointmentPopup : Xamarin.CommunityToolkit.UI.Views.Popup
    {
        private Image NewMemberPersonPic;

        public AppointmentPopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Needs PrimaryColor and FontAwesomeLight in the application resources.
        /// </summary>
        private void InitializeComponent()
        {
            Size = new Size(350, 500);

            var primaryColor = (Color)Application.Current.Resources["PrimaryColor"];
            var iconFont = (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeLight"];
            double titleSize = Device.GetNamedSize(NamedSize.Title, typeof(Label));
            var captionColor = new Color(0.4, 0.4, 0.4, 1);

            var root = new StackLayout
            {
                Margin = new Thickness(30)
            };

            root.Children.Add(new Label
            {
                Margin = new Thickness(0, 20, 0, 0),
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Text = "Employ Appointment",
                TextColor = Color.Green,
                FontAttributes = FontAttributes.Bold,
                FontSize = titleSize
            });

            root.Children.Add(new Label
            {
                Text = "You are about to hire an applicant with below details",
                TextColor = Color.Black,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                HorizontalTextAlignment = TextAlignment.Center,
                VerticalTextAlignment = TextAlignment.Center,
                Margin = new Thickness(0, -5, 0, 0),
                Padding = new Thickness(10, 0, 10, 0)
            });

            NewMemberPersonPic = new Image
            {
                Aspect = Aspect.AspectFill,
                Margin = new Thickness(-30)
            };

            var innerFrame = new Frame
            {
                CornerRadius = 100,
                HasShadow = false,
                Content = NewMemberPersonPic
            };

            root.Children.Add(new Frame
            {
                Margin = new Thickness(0, 10, 0, 0),
                VerticalOptions = LayoutOptions.Center,
                HorizontalOptions = LayoutOptions.Center,
                WidthRequest = 150,
                HeightRequest = 150,
                BackgroundColor = primaryColor,
                CornerRadius = 100,
                Padding = new Thickness(3),
                HasShadow = false,
                Content = innerFrame
            });

            root.Children.Add(new Label
            {
                Text = "Member Name",
                FontSize = titleSize,
                FontAttributes = FontAttributes.Bold,
                TextColor = primaryColor,
                HorizontalOptions = LayoutOptions.CenterAndExpand
            });

            var roleRow = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                Margin = new Thickness(0, -10, 0, 0)
            };
            roleRow.Children.Add(new Label
            {
                Text = "Appointing As: ",
                TextColor = Color.Black,
                FontAttributes = FontAttributes.Bold,
                FontSize = 12
            });
            roleRow.Children.Add(new Label
            {
                Text = "Manager",
                TextColor = Color.Black,
                Margin = new Thickness(-5, 0, 0, 0),
                FontSize = 12
            });
            root.Children.Add(roleRow);

            var detailsGrid = new Grid
            {
                HorizontalOptions = LayoutOptions.FillAndExpand,
                Margin = new Thickness(10, 0, 20, 10)
            };
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Star });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
            detailsGrid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });

            var dateIcon = new Label
            {
                Text = "\uF783",
                Padding = new Thickness(2),
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = primaryColor,
                HorizontalOptions = LayoutOptions.Start
            };
            Grid.SetColumn(dateIcon, 0);
            detailsGrid.Children.Add(dateIcon);

            var dateStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(5, 5, 0, 0)
            };
            dateStack.Children.Add(new Label
            {
                Text = "Appointment Date & Time",
                FontSize = 10,
                TextColor = captionColor
            });
            dateStack.Children.Add(new Label
            {
                Margin = new Thickness(0, -10, 0, 0),
                Text = "04 Dec, 2021 | 10:23pm",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold
            });
            Grid.SetColumn(dateStack, 1);
            detailsGrid.Children.Add(dateStack);

            var teamIcon = new Label
            {
                Text = "\uF0C0",
                Padding = new Thickness(2),
                FontFamily = iconFont,
                FontSize = 30,
                TextColor = primaryColor,
                HorizontalOptions = LayoutOptions.End
            };
            Grid.SetColumn(teamIcon, 3);
            detailsGrid.Children.Add(teamIcon);

            var teamStack = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(5, 5, 0, 0),
                HorizontalOptions = LayoutOptions.StartAndExpand
            };
            teamStack.Children.Add(new Label
            {
                Text = "Team",
                FontSize = 10,
                TextColor = captionColor
            });
            teamStack.Children.Add(new Label
            {
                Margin = new Thickness(0, -10, 0, 0),
                Text = "PD-Team",
                TextColor = Color.Black,
                FontSize = 12,
                FontAttributes = FontAttributes.Bold
            });
            Grid.SetColumn(teamStack, 4);
            detailsGrid.Children.Add(teamStack);

            root.Children.Add(detailsGrid);

            root.Children.Add(new Button
            {
                Margin = new Thickness(0, 30, 0, 0),
                CornerRadius = 50,
                Text = "Proceed with Your Confirmation",
                BackgroundColor = primaryColor,
                HorizontalOptions = LayoutOptions.Center,
                TextColor = Color.White
            });

            Content = root;
        }
    }
}
