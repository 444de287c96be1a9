namespace Welritec.WE.Common.Features.Account.DTOs
{
    /// <summary>
    /// STS carries the device token.
    /// </summary>
    public class SigninDto
    {
        public long STS { get; set; }
        public string PhoneNo { get; set; }
        public string PinCode { get; set; }
    }
}
