/*
 * A user's name, CNIC, optional phone number and picture as raw bytes.
 */
namespace Welritec.WE.Common.Features.Account.DTOs
{
    public class UserDto
    {
        public string Name { get; set; }
        public string CNIC { get; set; }
        public long? Phno { get; set; }
        public byte[] PictureByteArray { get; set; }
    }
}
