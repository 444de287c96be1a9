/*
 * Admin view model for users, whose CreateModel supplies a new empty UserModel on each call.
 */
using Welritec.WE.Apps.Common.Models.User;
using Welritec.WE.Apps.Common.ViewModels;

namespace Welritec.WE.Apps.PK.Views.User
{
    public class UserViewModel : AdminViewModel<UserModel>
    {
        protected override UserModel CreateModel()
        {
            return new UserModel();
        }
    }
}
