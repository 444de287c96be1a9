/*
 * Collects a person's name, address and CNIC with a token, and validation requires a non-blank
 * name and a well-formed CNIC; Address is not checked.
 */
using Welritec.WE.Common.Models;
using System.Text.RegularExpressions;

namespace Welritec.WE.Apps.Common.Models.Login
{
    public class UserInfoModel : BaseModel
    {
        private string _cnic;
        private string _name;
        private string _address;
        public string Token { get; set; }

        public string CNIC
        {
            get => _cnic;
            set => SetProperty(ref _cnic, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        public override string GetValidationErrors()
        {
            // Each failing check appends its message with no separator, so an empty result means
            // valid, and a blank name with a bad CNIC yields both messages run together.
            var result = string.Empty;

            if (string.IsNullOrWhiteSpace(Name))
            {
                result += "Name is required";
            }

            if (!IsValidCNIC(CNIC))
            {
                result += "13 digit CNIC is required with or without dashes";
            }

            return result;
        }

        /// <summary>
        /// Accepts either 5-7-1 digits joined by dashes, e.g. "12345-1234567-1", or 13 bare digits,
        /// e.g. "1234512345671"; null, empty or partly dashed input such as "12345-12345671"
        /// returns false.
        /// </summary>
        private bool IsValidCNIC(string cnic)
        {
            bool result = false;

            if (!string.IsNullOrEmpty(cnic))
            {
                var WithDashCNIC = new Regex(@"^[0-9]{5}-[0-9]{7}-[0-9]{1}$");
                var WithoutDashCNIC = new Regex(@"^[0-9]{13}$");

                result = (WithDashCNIC.IsMatch(cnic) || WithoutDashCNIC.IsMatch(cnic));
            }

            return result;
        }
    }
}
