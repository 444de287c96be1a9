/*
 * Loads the account profile from a REST endpoint each time the page appears, copies its fields
 * into the bound model M and shows the picture. The edit handler then passes a subset of those
 * fields to one of two editing pages.
 */
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.ViewModels.Users;
using Welritec.WE.Common.Features.Account.DTOs;
using System;
using Xamarin.CommunityToolkit.UI.Views;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Profile : ProfileViewModel
    {
        public Profile()
        {
            // The page is its own binding context, so XAML bindings resolve against the inherited
            // view-model properties such as M and IsBusy.
            BindingContext = this;
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            IsBusy = true;
                                
            try
            {
                // Any failure here, including a null result reaching the field copies, ends in the
                // alert; fields already copied keep their new values.
                UserProfileDTO = await RestHelper.GetFromJsonAsync<UserProfileDto>(Constants.Account.GETPROFILE);
                M.CNIC = UserProfileDTO.CNIC;
                M.Phno = UserProfileDTO.Phno.ToString();
                M.PersonId = UserProfileDTO.PersonId;
                M.ProfilePicArray = UserProfileDTO.ProfilePicByteArray;
                M.Name = UserProfileDTO.Name;
                M.Address = UserProfileDTO.Address;
                M.Election = UserProfileDTO.Election;
                M.LastLoginTime = UserProfileDTO?.LastLoginTime;
                M.MemberSince = UserProfileDTO.MemberSince;
                // The lambda reads M.ProfilePicArray when the stream is requested, and falls back
                // to EmptyImageData when there are no picture bytes.
                ProfilePic.Source = ImageSource.FromStream(() => new System.IO.MemoryStream(M.ProfilePicArray ?? Apps.Constants.EmptyImageData));
            }
            catch (Exception ex)
            {

                await DisplayAlert("Error", ex.Message, "Ok");
            }
            finally
            {
                // IsBusy is cleared whether the load succeeded or failed.
                IsBusy = false;
            }

        }

        async void EditProfile_Clicked(object sender, EventArgs e)
        {
            // Only identity, name, picture and address go to the editors; election, phone and
            // login times are left out.
            UserProfileModel profile = new UserProfileModel()
            {
                PersonId = this.M.PersonId,
                CNIC = this.M.CNIC,
                Name = this.M.Name,
                ProfilePicArray = this.M.ProfilePicArray,                
                Address = this.M.Address,
            
            };
            // Tapping the picture opens the picture editor, and every other sender opens the
            // general profile editor.
            if(sender == ProfilePic)
                await Navigation.PushAsync(new UserProfilePic(profile));
            else
                await Navigation.PushAsync(new UserProfile(profile));
        }  
    }
}
