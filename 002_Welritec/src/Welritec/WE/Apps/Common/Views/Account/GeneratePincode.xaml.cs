/*
 * Shows a phone-number form that asks the account service to send a sign-in pin code and stores
 * the number in settings. When the base view model raises OnDataPosted, the page navigates to
 * sign-in.
 */
using System;
using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Models.Login;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.Common.Views.Account
{
    public abstract class GeneratePincodeBase : AdminViewModelV2<PhoneNumberModel, AccountService>
    {
    }

    public partial class GeneratePincode : GeneratePincodeBase
    {
        public GeneratePincode()
        {
            InitializeComponent();
            // The page is its own binding context because it derives from the view-model base.
            BindingContext = this;
            OnDataPosted = async () =>
            {
                await Navigate(new Signin());
            };
        }

        public async override Task PostData(PhoneNumberModel dataModel)
        {
            // If this call throws, the phone number is not saved to settings.
            await ApiService.GenerateSigninPinCode(dataModel.PhoneNumber);

            // Set to setting, for showing next screen after entering pin code
            Welritec.WE.Apps.Helpers.Settings.UserName = dataModel.PhoneNumber;
        }

        public string Pin { get; set; }

        /// <summary>
        /// Returns a new, empty phone-number model.
        /// </summary>
        protected override PhoneNumberModel CreateModel()
        {
            return new PhoneNumberModel();
        }
    }
}
