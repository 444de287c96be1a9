/*
 * Flags whether a profile exists and whether it has a picture.
 */
namespace Welritec.WE.Common.Features.Account.DTOs
{
    public class ProfileStatusDto
    {
        public bool IsProfileCreated { get; set; }
        public bool HasProfilePic { get; set; }
    }
}
