/*
 * Holds a person's CNIC, name, numeric phone and picture bytes, and validation requires a
 * non-blank name, a phone value and a well-formed CNIC.
 */
using Welritec.WE.Common.Models;
using System.Text.RegularExpressions;

namespace Welritec.WE.Apps.Common.Models.User
{
    public class UserModel : BaseModel
    {
        private string _cnic;
        private string _name;
        private long? _phno;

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

        /// <summary>
        /// Stored as long?, so leading zeros of a typed number cannot be kept, and null marks a
        /// missing phone.
        /// </summary>
        public long? Phno
        {
            get => _phno;
            set => SetProperty(ref _phno, value);
        }

        public byte[] ProfilePicByteArray { get; set; }

        public override string GetValidationErrors()
        {
            // Messages are concatenated in order, the second and third with a leading space; a
            // model missing only the phone yields " Phno is required", and an empty result means
            // valid.
            var result = string.Empty;

            if (string.IsNullOrWhiteSpace(Name))
            {
                result += "Name is required";
            }

            if (!Phno.HasValue)
            {
                result += " Phno is required";
            }

            if (!IsValidCNIC(CNIC))
            {
                result += " 13 digit CNIC is required with or without dashes";
            }

            return result;
        }

        /// <summary>
        /// Same rule as in UserInfoModel: 5-7-1 dashed digits or 13 bare digits pass, and null or
        /// empty input returns false.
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
