/*
 * Account operations for the current user: requesting a sign-in PIN for a phone number, signing
 * in, reading and updating profile data and picture, adding a user, and logging out. Only
 * GetVersion runs synchronously.
 */
using Welritec.WE.Common.DTOs;
using Welritec.WE.Common.Features.Account.DTOs;
using System.Threading.Tasks;

namespace Welritec.WE.Common.Features.Account
{
    public interface IAccountService
    {
        Task<string> GenerateSigninPinCode(string phoneNumber);
        Task<SigninResponseDto> Signin(SigninDto dto);
        Task<ProfileStatusDto> GetProfileStatus();
        Task<int> UpdateUserInfo(UserInfoModelDto userInfoModelDTO);
        Task<int> UpdateProfilePicture(FileModelDTO fileModelDTO);
        Task<UserProfileDto> GetProfile();
        Task<bool> IsUserMemberOfTeam();
        Task<int> AddNewUser(UserDto userDTO);
        AppVersionDto GetVersion();
        Task Logout();
    }
}
