/*
 * Carries a name and a token through settable properties.
 */
namespace Welritec.WE.Apps.Helpers.REST
{
    internal class LoginDto
    {
        public string Name { get; set; }
        public string Token { get; set; }

        public LoginDto()
        {
        }
    }
}
