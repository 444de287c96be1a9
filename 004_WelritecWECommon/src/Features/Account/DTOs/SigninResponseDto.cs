/*
 * Sign-in reply holding a token and the signed-in user name.
 */
namespace Welritec.WE.Common.Features.Account.DTOs
{
    public class SigninResponseDto
    {
        public string Token { get; set; }
        public string UserName { get; set; }
    }
}
