using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.Services.Features.Account;
using Welritec.WE.Apps.Common.ViewModels;
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.Features.Account.DTOs;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace Welritec.WE.Apps.PK.Views.User
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UserProfile : AdminViewModelV2<UserProfileModel, AccountService>
    {
        public UserProfile(UserProfileModel person)
        {
            M = person;
            BindingContext = this;
            InitializeComponent();
        }

        /// <summary>
        /// Posts the edited name, CNIC and address as the basic-info step does, keeps them in
        /// Settings once the server has them, and goes back to My Profile, which fetches them again.
        /// </summary>
        public override async Task PostData(UserProfileModel dataModel)
        {
            await ApiService.UpdateUserInfo(new UserInfoModelDto
            {
                Name = dataModel.Name,
                CNIC = dataModel.CNIC,
                Address = dataModel.Address
            });
            Settings.Name = dataModel.Name;
            Settings.Address = dataModel.Address;
            Settings.CNIC = dataModel.CNIC;
            await Navigation.PopAsync();
        }
    }
}
