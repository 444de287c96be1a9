/*
 * Validates a mobile number typed as text and, on success, rewrites PhoneNumber in place with
 * dashes and whitespace removed, so calling validation both checks and changes the value.
 */
using Welritec.WE.Common.Models;
using System.Linq;
using System.Text.RegularExpressions;

namespace Welritec.WE.Apps.Common.Models.Login
{
    public class PhoneNumberModel : BaseModel
    {
        private string _phoneNumber;

        public string Token { get; set; }

        public string PhoneNumber
        {
            get => _phoneNumber;
            set => SetProperty(ref _phoneNumber, value);
        }

        public override string GetValidationErrors()
        {
            if (string.IsNullOrEmpty(PhoneNumber))
            {
                return "Please provide Mobile number before proceeding further.";
            }

            // The local form is 03 plus nine digits, e.g. "0312-345 6789"; the international form
            // is 00 or + and two digits, then a 3 and nine more digits, e.g. "+12 312 345 6789"
            // becomes "+123123456789".
            var patterns = new[]
           {
                @"^03[0-9]{2}(-|\s+)?[0-9]{3}(-|\s+)?[0-9]{4}$",
                @"^(00|\+)[0-9]{2}(-|\s+)?3[0-9]{2}(-|\s+)?[0-9]{3}(-|\s+)?[0-9]{4}$"
            };

            // Trimming before the match lets surrounding spaces through; a whitespace-only value
            // passes the empty check above and then fails the pattern with the second message.
            PhoneNumber = PhoneNumber.Trim();
            var regex = new Regex(string.Join("|", patterns.Select(item => "(" + item + ")")));
            if (!regex.Match(PhoneNumber).Success)
            {
                return "Please provide valid mobile number before proceeding further.";
            }

            PhoneNumber = Regex.Replace(PhoneNumber, @"(-|\s+)", "");

            return null;
        }
    }
}
