using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.Models
{
    /// <summary>
    /// The role the user picks at sign-up.
    /// </summary>
    public class UserTypeModel : BaseModel
    {
        private UserRole _userRole;

        public UserRole UserRole
        {
            get => _userRole;
            set => SetProperty(ref _userRole, value);
        }
    }
}
