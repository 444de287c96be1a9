/*
 * Plain carrier of a person's CNIC, id, name and picture bytes with no change notification;
 * validation always returns null.
 */
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.Models.User
{
    public class UserProfilePicModel : BaseModel
    {
        public string CNIC { get; set; }
        public int PersonId { get; set; }
        public string Name { get; set; }
        public byte[] ProfilePicArray { get; set; }

        public override string GetValidationErrors()
        {
            return null;
        }
    }
}
