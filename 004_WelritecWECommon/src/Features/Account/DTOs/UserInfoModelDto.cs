/*
 * Name, CNIC and address that UpdateUserInfo sends for profile edits.
 */
namespace Welritec.WE.Common.Features.Account.DTOs
{
    public class UserInfoModelDto
    {
        public string Name { get; set; }
        public string CNIC { get; set; }
        public string Address { get; set; }
    }
}
