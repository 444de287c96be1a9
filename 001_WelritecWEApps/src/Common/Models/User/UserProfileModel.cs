/*
 * Holds an editable profile of CNIC, name and address with a person id and picture bytes;
 * validation always returns an empty string, so none of the fields are checked.
 */
using Welritec.WE.Common.Models;
using System.Text.RegularExpressions;

namespace Welritec.WE.Apps.Common.Models.User
{
    public class UserProfileModel : BaseModel
    {
        private string _cnic;
        private string _name;
        private string _address;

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

        /// <summary>
        /// PersonId and ProfilePicArray are plain auto-properties, unlike the three text fields
        /// that go through SetProperty.
        /// </summary>
        public int PersonId { get; set; }

        public byte[] ProfilePicArray { get; set; }

        public override string GetValidationErrors()
        {
            return string.Empty;
        }

        /// <summary>
        /// Returns true only for 5-7-1 dashed digits such as "12345-1234567-1" or for 13 bare
        /// digits; null or empty input gives false.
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
