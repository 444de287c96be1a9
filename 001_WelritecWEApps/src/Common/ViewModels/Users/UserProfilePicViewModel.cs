using Welritec.WE.Apps.Common.Models.User;

namespace Welritec.WE.Apps.Common.ViewModels.Users
{
    /// <summary>
    /// The page that changes a profile picture.
    /// </summary>
    public class UserProfilePicViewModel : AdminViewModel<UserProfilePicModel>
    {
    }
}
