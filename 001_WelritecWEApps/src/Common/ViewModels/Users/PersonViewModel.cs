using Welritec.WE.Apps.Common.Models.User;

namespace Welritec.WE.Apps.Common.ViewModels.Users
{
    /// <summary>
    /// The person a profile page edits: UserProfileModel's fields.
    /// </summary>
    public class PersonViewModel : UserProfileModel
    {
    }
}
