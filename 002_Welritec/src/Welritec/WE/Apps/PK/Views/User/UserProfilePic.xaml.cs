/*
 * Lets the user choose or take a profile photo, shrink it, preview it and upload it. The
 * constructor copies the existing picture bytes into M and shows them, or a placeholder. A click
 * handler shared by two buttons replaces both the preview and M.ProfilePicArray with the resized
 * image. PostData later sends those stored bytes and leaves the page on success.
 */
using Welritec.WE.Apps.Common;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.ViewModels.Users;
using Welritec.WE.Common.DTOs;
using Plugin.ImageResizer;
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfilePic : UserProfilePicViewModel
    {
        public UserProfilePic(UserProfileModel personViewModel)
        {  
            // M.ProfilePicArray is set before binding, so both the preview and a later upload
            // start from the current picture.
            this.M.ProfilePicArray = personViewModel.ProfilePicArray;
            BindingContext = this;
            InitializeComponent();
            // The lambda builds a new stream each time the source is read, falling back to
            // placeholder bytes when no picture exists.
            profilePic.Source = ImageSource.FromStream(() => new MemoryStream(M.ProfilePicArray ?? Apps.Constants.EmptyImageData));
        }

        private async void AddPicture_Clicked(object sender, EventArgs e)
        {
            try
            {
                FileResult photo;
                // The AddPicture button opens the photo library, and any other sender opens the
                // camera.
                if (sender == AddPicture)
                {
                    photo = await MediaPicker.PickPhotoAsync();
                }
                else
                {
                    photo = await MediaPicker.CapturePhotoAsync();
                }
                // A cancelled pick returns no file and leaves the picture as it was.
                if (photo == null)
                    return;
                using (var stream = await photo.OpenReadAsync())
                {
                    // The photo is scaled to fit 500 by 1000, keeping its aspect ratio.
                    var image = await CrossImageResizer.Current.ResizeImageWithAspectRatioAsync(stream, 500,1000);
                    profilePic.Source = ImageSource.FromStream(() => new MemoryStream(image));
                    // These bytes are what PostData uploads.
                    M.ProfilePicArray = image;
                }
            }
            catch (Exception ex)
            {
                // Any failure here is logged and shown, and the previous picture stays in place.
                Console.WriteLine((sender as Button).Text + " THREW: " + ex.Message);
                await DisplayAlert("Error", ex.Message, "Ok");
            }

        }

        public override async Task PostData(UserProfilePicModel dataModel)
        {
            FileModelDTO model = new FileModelDTO()
            {
                ProfilePicByteArray = M.ProfilePicArray,
            };
            // The page is closed only when the server returns a positive number, and otherwise it
            // stays open.
            if (await RestHelper.Post<int>(Constants.Account.UPDATEPROFILEPICTURE, model, true) > 0)
            {
                await Navigation.PopAsync();
            }
        }
    }
}
