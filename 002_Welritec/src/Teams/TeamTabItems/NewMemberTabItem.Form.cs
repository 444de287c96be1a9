/*
 * Builds, in code, a tab that collects a new member's photo, name, CNIC, contact number, team and
 * designation, and posts them as a NewMemberInfo. Tapping the camera badge opens an action sheet
 * that leads to TakePhoto or PickPhoto. Both pass the chosen file to LoadPhotoAsync, which resizes
 * it, shows it in PersonPic and reveals the Clear button. Submit checks the fields in order and
 * checks connectivity. It then reads the picture bytes back from PersonPic's stream source,
 * encodes them as Base64, posts the record and clears the form on a true response.
 */
using System;
using System.IO;
using System.Threading;

using Acr.UserDialogs;

using Welritec.WE.Models;
using Welritec.WE.Services.Misc;
using Welritec.WE.Apps.PK;

using Plugin.ImageResizer;

using Syncfusion.XForms.Buttons.PopupLayout;

using Xamarin.Essentials;
using Xamarin.Forms;

using Teams.PopUps;

using Xamarin.CommunityToolkit.Extensions;
using Xamarin.CommunityToolkit.UI.Views;
using System.Linq;

namespace Teams.TeamTabItems
{
    public partial class NewMemberTabItem : TabViewItem
    {
        private Image PersonPic;
        private Frame CameraView;
        private StackLayout TeamSwitch;
        private Frame PdTeamFrame;
        private Label PdTeamLabel;
        private Frame PsTeamFrame;
        private Label PsTeamLabel;
        private Entry Name;
        private Entry Cnic;
        private Entry Contact;
        private Entry Designation;
        private Button ClearButton;
        private SfPopupLayout ChooseTeamPopup;

        public NewMemberTabItem ()
        {            
            // InitializeComponent creates ChooseTeamPopup, so it must run before the popup
            // settings below, which would otherwise dereference null.
            InitializeComponent ();
                    
            ChooseTeamPopup.Source = new PSTeamPopup();
            ChooseTeamPopup.PopupPosition = PopupPosition.Top;
            ChooseTeamPopup.WidthRequest = 400;
            ChooseTeamPopup.HeightRequest = 40;
            ChooseTeamPopup.HideOnBackButton = true;            
        }        

        /// <summary>
        /// The "PrimaryColor" and "FontAwesomeLight" application resources must exist, or the
        /// resource indexer throws. The local CreateField helper styles an entry and places it
        /// beside an icon-font glyph inside a rounded frame.
        /// </summary>
        private void InitializeComponent()
        {
            var primaryColor = (Color) Application.Current.Resources["PrimaryColor"];
            var iconFont = (string)(OnPlatform<string>)Application.Current.Resources["FontAwesomeLight"];

            Label CreateCaption(string text) => new Label
            {
                Padding = new Thickness(10, 0, 10, 0),
                Text = text,
                FontSize = 12,
                TextColor = Color.Black
            };

            Frame CreateField(Entry entry, string icon)
            {
                entry.HorizontalOptions = LayoutOptions.FillAndExpand;
                entry.VerticalOptions = LayoutOptions.StartAndExpand;
                entry.PlaceholderColor = Color.Gray;
                entry.FontSize = 12;
                entry.TextColor = Color.Black;

                return new Frame
                {
                    HorizontalOptions = LayoutOptions.Fill,
                    CornerRadius = 20,
                    Padding = new Thickness(10, 0, 10, 0),
                    Margin = new Thickness(0),
                    Content = new StackLayout
                    {
                        Orientation = StackOrientation.Horizontal,
                        HorizontalOptions = LayoutOptions.FillAndExpand,
                        Children =
                        {
                            entry,
                            new Label
                            {
                                FontFamily = iconFont,
                                FontSize = 21,
                                Padding = new Thickness(0, 0, 10, 0),
                                Text = icon,
                                TextColor = Color.Gray,
                                VerticalOptions = LayoutOptions.CenterAndExpand
                            }
                        }
                    }
                };
            }

            Text = "NEW MEMBER";
            TextColor = Color.Gray;
            TextColorSelected = Color.Black;
            FontSize = 10;
            FontAttributesSelected = FontAttributes.Bold;
            FontSizeSelected = 12;

            PersonPic = new Image
            {
                BackgroundColor = Color.White,
                Aspect = Aspect.AspectFill,
                Margin = new Thickness(-30)
            };

            var pictureFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                WidthRequest = 200,
                HeightRequest = 200,
                BackgroundColor = primaryColor,
                CornerRadius = 200,
                Padding = new Thickness(3),
                HasShadow = false,
                Content = new Frame
                {
                    CornerRadius = 100,
                    HasShadow = false,
                    Content = PersonPic
                }
            };
            Grid.SetColumn(pictureFrame, 1);

            var cameraLabel = new Label
            {
                FontFamily = iconFont,
                Text = "\uF083",
                HorizontalOptions = LayoutOptions.CenterAndExpand,
                VerticalOptions = LayoutOptions.CenterAndExpand,
                TextColor = Color.Black,
                FontSize = 30,
                BackgroundColor = Color.White
            };
            Grid.SetColumn(cameraLabel, 1);

            CameraView = new Frame
            {
                IsClippedToBounds = true,
                VerticalOptions = LayoutOptions.Start,
                HorizontalOptions = LayoutOptions.Start,
                WidthRequest = 50,
                HeightRequest = 50,
                BackgroundColor = Color.WhiteSmoke,
                CornerRadius = 200,
                Padding = new Thickness(3),
                HasShadow = true,
                Content = new Frame
                {
                    IsClippedToBounds = true,
                    Padding = new Thickness(1),
                    CornerRadius = 50,
                    BackgroundColor = Color.White,
                    HasShadow = true,
                    Content = cameraLabel
                }
            };
            Grid.SetColumn(CameraView, 1);

            var cameraTap = new TapGestureRecognizer();
            cameraTap.Tapped += CameraViewTapped;
            CameraView.GestureRecognizers.Add(cameraTap);

            var pictureGrid = new Grid
            {
                ColumnDefinitions =
                {
                    new ColumnDefinition { Width = GridLength.Star },
                    new ColumnDefinition { Width = GridLength.Auto },
                    new ColumnDefinition { Width = GridLength.Star }
                }
            };
            pictureGrid.Children.Add(pictureFrame);
            pictureGrid.Children.Add(CameraView);

            PdTeamLabel = new Label { FontSize = 12, Text = "PD-Team", TextColor = Color.White };
            PdTeamFrame = new Frame
            {
                CornerRadius = 50,
                HasShadow = true,
                BackgroundColor = primaryColor,
                Content = PdTeamLabel
            };

            PsTeamLabel = new Label { FontSize = 12, Text = "PS-Team", TextColor = Color.Black };
            PsTeamFrame = new Frame
            {
                HasShadow = false,
                Margin = new Thickness(-10, 0, 0, 0),
                CornerRadius = 50,
                BackgroundColor = Color.Silver,
                Content = PsTeamLabel
            };

            TeamSwitch = new StackLayout
            {
                Orientation = StackOrientation.Horizontal,
                Children = { PdTeamFrame, PsTeamFrame }
            };

            var teamFrame = new Frame
            {
                HorizontalOptions = LayoutOptions.Start,
                CornerRadius = 50,
                Padding = new Thickness(0),
                HasShadow = true,
                BackgroundColor = Color.Silver,
                Margin = new Thickness(0),
                Content = TeamSwitch
            };

            var teamTap = new TapGestureRecognizer();
            teamTap.Tapped += ChooseTeam;
            teamFrame.GestureRecognizers.Add(teamTap);

            var fields = new StackLayout
            {
                Orientation = StackOrientation.Vertical,
                Margin = new Thickness(0, 30, 0, 0),
                Children =
                {
                    CreateCaption("Full Name"),
                    CreateField(Name = new Entry { Placeholder = "Enter Full Name" }, "\uF007"),
                    CreateCaption("CNIC"),
                    CreateField(Cnic = new Entry { Placeholder = "Enter CNIC", Keyboard = Keyboard.Numeric, MaxLength = 13 }, "\uF2C2"),
                    CreateCaption("Contact Number"),
                    CreateField(Contact = new Entry { Placeholder = "Enter Contact Number", Keyboard = Keyboard.Numeric, MaxLength = 13 }, "\uF879"),
                    CreateCaption("Choose Team"),
                    teamFrame,
                    CreateCaption("Designation"),
                    CreateField(Designation = new Entry { Placeholder = "Enter Designation", MaxLength = 13 }, "\uF0B1")
                }
            };

            var submitButton = new Button
            {
                Margin = new Thickness(-30, -10, -30, -10),
                HorizontalOptions = LayoutOptions.FillAndExpand,
                BackgroundColor = Color.Maroon,
                Text = "Submit",
                FontSize = 20,
                VerticalOptions = LayoutOptions.End
            };
            submitButton.Clicked += Submit;

            ClearButton = new Button
            {
                Text = "Clear",
                IsVisible = false
            };
            ClearButton.Clicked += ClearValues;

            ChooseTeamPopup = new SfPopupLayout();

            Content = new StackLayout
            {
                Margin = new Thickness(30, 10, 30, 10),
                Orientation = StackOrientation.Vertical,
                Children =
                {
                    pictureGrid,
                    fields,
                    new StackLayout
                    {
                        VerticalOptions = LayoutOptions.CenterAndExpand,
                        HorizontalOptions = LayoutOptions.CenterAndExpand,
                        Children = { ClearButton }
                    },
                    submitButton
                }
            };
        }

        private void CameraViewTapped(object sender, EventArgs e) => UserDialogs.Instance.ActionSheet("SELECT OPTIONS",
            null, null, (result) =>
            {
                // Any result other than the camera option opens the gallery picker.
                if (result == "Take from Camera") TakePhoto();
                else PickPhoto();
            },
            "Take from Camera", "Choose from Gallery");   

        private async void TakePhoto()
        {
            // Camera and permission failures are caught here and shown in an alert rather than
            // escaping this async void method.
            try
            {
                var photo = await MediaPicker.CapturePhotoAsync();

                await LoadPhotoAsync(photo);
            }
            catch (Exception exception)
            {
                await Application.Current.MainPage.DisplayAlert("Error", exception.Message, "OK");
            }
        }


        private async void PickPhoto()
        {
            try
            {
                var photo = await MediaPicker.PickPhotoAsync();

                await LoadPhotoAsync(photo);
            }
            catch (Exception exception)
            {
                await Application.Current.MainPage.DisplayAlert("Error", exception.Message, "OK");
            }
        }

        private async System.Threading.Tasks.Task LoadPhotoAsync(FileResult photo)
        {
            // A cancelled picker yields a null photo, so the current picture stays unchanged.
            if (photo == null) return;

            using var stream = await photo.OpenReadAsync();
            var resizeImage = await CrossImageResizer.Current.ResizePhotoAsync(stream);

            // If resizing returns no bytes, the picture and the Clear button are left as they
            // were.
            if (resizeImage == null) return;

            // The factory builds a new MemoryStream over the same byte array each time it is
            // called, so Submit can read the image again.
            PersonPic.Source = ImageSource.FromStream(() => new MemoryStream(resizeImage));

            ClearButton.IsVisible = true;
        }             

        private void ClearValues(object sender, EventArgs e)
        {
            try
            {
                PersonPic.Source = null;
                ClearButton.IsVisible = false;

                // Both team labels are emptied, not reset to their captions, so the "select team"
                // check in Submit fails until ChooseTeam sets them again.
                Name.Text = Cnic.Text = 
                    Contact.Text = Designation.Text = 
                    PdTeamLabel.Text = PsTeamLabel.Text = string.Empty;

                // Both frames turn silver, so neither team shows as highlighted.
                PsTeamFrame.BackgroundColor = 
                    PdTeamFrame.BackgroundColor = Color.Silver;

                Application.Current.MainPage.DisplayToastAsync("All values cleared", 1000);
            }
            catch (Exception ex) { Console.WriteLine(ex.Message); }
        }

        private async void Submit(object sender, EventArgs e)
        {
            try
            {
                // The checks run in this order, and only the first empty field's message is shown.
                if (string.IsNullOrEmpty(Name.Text))
                    throw new Exception("Please enter full name");

                if (string.IsNullOrEmpty(Cnic.Text))
                    throw new Exception("Please enter CNIC");

                if (string.IsNullOrEmpty(Contact.Text))
                    throw new Exception("Please enter Contact number");

                if (string.IsNullOrEmpty(Designation.Text))
                    throw new Exception("Please enter your designation");

                // This fails only when both team labels are empty, as after ClearValues.
                if (string.IsNullOrEmpty(PsTeamLabel.Text) && string.IsNullOrEmpty(PdTeamLabel.Text))
                    throw new Exception("Please select team");


                // Validation errors above are raised before the loading dialog appears.
                if (!App.ConnectionAvailable) throw new Exception("Internet not available");                

                UserDialogs.Instance.ShowLoading();

                byte[] image = null;

                if (PersonPic.Source != null)
                {
                    try
                    {
                        // The cast holds because LoadPhotoAsync sets the source through
                        // ImageSource.FromStream. Any failure while reading is swallowed, and the
                        // member is sent without a picture.
                        using (var stream = await ((StreamImageSource) PersonPic.Source).Stream(CancellationToken.None))
                        using (var memory = new MemoryStream())
                        {
                            await stream.CopyToAsync(memory);
                            image = memory.ToArray();
                        }
                    }
                    catch { }
                }


                // The name and designation are sent upper-cased, and the team is the trimmed text
                // of the label chosen by isPdTeamSelected.
                var response = await EventScheduleService.Instance.PostNewMemberInformationAsync(new NewMemberInfo
                {
                    PersonName = Name.Text.ToUpper(),
                    Cnic = Cnic.Text,
                    MobileNumber = Contact.Text,
                    Designation = Designation.Text.ToUpper(),
                    Team = (isPdTeamSelected ? PdTeamLabel : PsTeamLabel).Text.Trim(),
                    Picture = image != null ? Convert.ToBase64String(image) : null,
                });

                if (response)
                {
                    UserDialogs.Instance.HideLoading();
                    await Application.Current.MainPage.DisplayAlert("Success", "Member saved", "OK");

                    // The form is reset only after the user dismisses the success alert.
                    ClearValues(null, null);
                }
                else
                    throw new Exception("Unknow error!");
            }
            catch (TimeoutException timeoutException)
            {
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Error", timeoutException.Message, "OK");
            }
            catch (Exception exception)
            {
                // Validation failures thrown before ShowLoading also reach this handler and call
                // HideLoading.
                UserDialogs.Instance.HideLoading();
                await Application.Current.MainPage.DisplayAlert("Error", exception.Message, "OK");
            }
        }
    }
}
