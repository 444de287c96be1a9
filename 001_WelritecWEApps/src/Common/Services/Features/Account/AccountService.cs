using System.Threading.Tasks;
using Welritec.WE.Apps.Common.Helpers.REST;
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Features.Account;
using Welritec.WE.Common.Features.Account.DTOs;

namespace Welritec.WE.Apps.Common.Services.Features.Account
{
    /// <summary>
    /// IAccountService over the server's account endpoints.
    /// </summary>
    public class AccountService : IAccountService
    {
        public Task<string> GenerateSigninPinCode(string phoneNumber)
        {
            return RestHelper.GetFromJsonAsync<string>(Constants.Account.GENERATESIGNINPINCODE + RestHelper.Query(new { phoneNumber }));
        }

        public Task<SigninResponseDto> Signin(SigninDto dto)
        {
            return RestHelper.Post<SigninResponseDto>(Constants.Account.SIGNIN, dto);
        }

        public Task<ProfileStatusDto> GetProfileStatus()
        {
            return RestHelper.GetFromJsonAsync<ProfileStatusDto>(Constants.Account.GETPROFILESTATUS);
        }

        public Task<int> UpdateUserInfo(UserInfoModelDto userInfoModelDTO)
        {
            return RestHelper.Post<int>(Constants.Account.UPDATEUSERINFO, userInfoModelDTO);
        }

        public Task<int> UpdateProfilePicture(FileModelDTO fileModelDTO)
        {
            return RestHelper.Post<int>(Constants.Account.UPDATEPROFILEPICTURE, fileModelDTO);
        }

        public Task<UserProfileDto> GetProfile()
        {
            return RestHelper.GetFromJsonAsync<UserProfileDto>(Constants.Account.GETPROFILE);
        }

        public Task<bool> IsUserMemberOfTeam()
        {
            return RestHelper.GetFromJsonAsync<bool>(Constants.Account.ISUSERMEMBEROFTEAM);
        }

        public Task<int> AddNewUser(UserDto userDTO)
        {
            return RestHelper.Post<int>(Constants.Account.ADDNEWUSER, userDTO);
        }

        public AppVersionDto GetVersion()
        {
            return RestHelper.GetFromJsonAsync<AppVersionDto>(Constants.Account.GETVERSION).GetAwaiter().GetResult();
        }

        public Task Logout()
        {
            return RestHelper.Post<object>(Constants.Account.LOGOUT, null);
        }
    }
}
