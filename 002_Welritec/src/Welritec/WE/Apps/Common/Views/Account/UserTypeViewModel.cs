/*
 * Supplies a fresh UserTypeModel to the AdminViewModel base and, when data is posted, copies its
 * UserRole into Settings.UserRole.
 */
using Welritec.WE.Apps.Common.ViewModels;

using Welritec.WE.Common.Models;
using System.Threading.Tasks;

namespace Welritec.WE.Apps.Common.Views.Account
{
    public class UserTypeViewModel : AdminViewModel<UserTypeModel>
    {
        protected override UserTypeModel CreateModel()
        {
            return new UserTypeModel();
        }

        public override Task PostData(UserTypeModel dataModel)
        {
            Welritec.WE.Apps.Helpers.Settings.UserRole = dataModel.UserRole;
            
        
            // The work is synchronous, so an already completed task is returned and awaiting
            // callers continue at once.
            return Task.CompletedTask;
        }
    }
}
