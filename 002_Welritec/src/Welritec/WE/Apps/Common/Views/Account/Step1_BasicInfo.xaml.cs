/*
 * Signup step that sends the entered name, CNIC and address to the API and caches them in
 * Settings. The view inherits from its view model and is its own binding context. The OnDataPosted
 * callback set in the constructor fetches the profile status, stores its flags and opens the
 * profile picture step.
 */
using System;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Views.Account;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Apps.PK.Views.Signup;
using Welritec.WE.Common.Features.Account.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.Common.Views.Account
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class BasicInfoView : BasicInfoViewModel
    {

        public BasicInfoView()
        {
            
            this.InitializeComponent();
            frame.Margin = new Thickness(20, DpiFactor, 20, 0);
            InitProgressBar(stepProgressBar);
            // Binding to itself lets the XAML bind directly to members inherited from the view
            // model.
            BindingContext = this;
            OnDataPosted = async () =>
            {
                var response = await this.ApiService.GetProfileStatus();
                // Caches the server's flags so later code can read them from Settings.
                Settings.IsProfileCreated = response.IsProfileCreated;
                Settings.HasProfilePic = response.HasProfilePic;
                await this.Navigate(new ProfilePictureView());
            };
        }
        protected override UserInfoModel CreateModel() => new UserInfoModel();

        public override async Task PostData(UserInfoModel dataModel)
        {
            var dto = new UserInfoModelDto
            {
                Name = dataModel.Name,
                CNIC = dataModel.CNIC,
                Address = dataModel.Address
            };       
            await this.ApiService.UpdateUserInfo(dto);
            // Settings change only after UpdateUserInfo completes without throwing, so a failed
            // call leaves the cached values unchanged.
            Settings.Name = dataModel.Name;
            Settings.Address = dataModel.Address;
            Settings.CNIC = dataModel.CNIC;

        }
    }
}
