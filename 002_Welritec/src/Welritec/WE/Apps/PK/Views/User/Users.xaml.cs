/*
 * Adds a user from a form that requires a photo. AddPicture_Clicked takes a photo from the gallery
 * or camera, resizes it, shows a preview and stores the bytes in M.ProfilePicByteArray. PostData
 * refuses to send until those bytes exist. It then posts a UserDto built from the submitted model
 * and leaves the page when a positive id comes back.
 */
using Welritec.WE.Common.Features.Account.DTOs;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Common.Helpers.REST;
using Plugin.ImageResizer;

namespace Welritec.WE.Apps.PK.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Users : UserViewModel
    {
        public Users()
        {
            BindingContext = this;

            InitializeComponent();
        }

        public async override Task PostData(UserModel dataModel)
        {
            // A null array and an empty array both count as no picture. The check reads M, while
            // the bytes sent come from dataModel.
            if (M.ProfilePicByteArray == null || M.ProfilePicByteArray.Length == 0)
            {
                throw new Exception("Please select display picture");
            }
            UserDto user = new UserDto
            {
                Name = dataModel.Name,
                CNIC = dataModel.CNIC,
                Phno = dataModel.Phno,

                PictureByteArray = dataModel.ProfilePicByteArray
            };

            int userID = await RestHelper.Post<int>(Constants.Account.ADDNEWUSER, user);
            // A zero or negative id keeps the page open and shows no message.
            if (userID > 0)
                await Navigation.PopAsync();
        }

        async void AddPicture_Clicked(object sender, EventArgs e)
        {
            try
            {
                FileResult fileResult;

                // Only the AddPicture button picks from the gallery; any other sender opens the
                // camera.
                if (sender == AddPicture)
                {
                    fileResult = await MediaPicker.PickPhotoAsync();
                }
                else
                {

                    fileResult = await MediaPicker.CapturePhotoAsync();
                }
                // A cancelled pick returns no file and leaves the picture as it was.
                if (fileResult == null)
                    return;

                using (Stream stream = await fileResult.OpenReadAsync())
                {
                    // Scales the photo within the 500 and 1000 limits while keeping its aspect
                    // ratio.
                    byte[] fileBytes = await CrossImageResizer.Current.ResizeImageWithAspectRatioAsync(stream, 500, 1000);

                    // The factory makes a fresh MemoryStream over the same bytes on each call, so
                    // the image can be read again from the start.
                    profilePic.Source = ImageSource.FromStream(() => { return new MemoryStream(fileBytes); });
                    M.ProfilePicByteArray = fileBytes;
                }

            }
            catch (Exception ex)
            {
                System.Console.WriteLine((sender as Button).Text + " THREW: " + ex.Message);
                await DisplayAlert("Error", ex.Message, "Ok");
            }
        }
    }
}
