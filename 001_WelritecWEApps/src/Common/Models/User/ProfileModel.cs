/*
 * Holds a user's displayed profile, with identity, phone, address, election, access level, name
 * and login and membership times all as strings, plus a person id and picture bytes; validation
 * always returns null.
 */
using Welritec.WE.Common.Models;

namespace Welritec.WE.Apps.Common.Models.User
{
    public class ProfileModel : BaseModel
    {
        /// <summary>
        /// The eight string fields go through SetProperty; PersonId and ProfilePicArray are plain
        /// auto-properties.
        /// </summary>
        private string _cnic;
        private string _phno;
        private string _address;
        private string _election;
        private string _accessLevel;
        private string _name;
        /// <summary>
        /// LastLoginTime and MemberSince are strings, so any formatting happens before assignment
        /// and nothing here parses them.
        /// </summary>
        private string _lastLoginTime;
        private string _memberSince;

        public string CNIC
        {
            get => _cnic;
            set => SetProperty(ref _cnic, value);
        }

        public string Phno
        {
            get => _phno;
            set => SetProperty(ref _phno, value);
        }

        public string Address
        {
            get => _address;
            set => SetProperty(ref _address, value);
        }

        public string Election
        {
            get => _election;
            set => SetProperty(ref _election, value);
        }

        /// <summary>
        /// AccessLevel is text here, unlike the ElectoralTierLevel enum used for AccessLevel in
        /// UserLocationInfoModel.
        /// </summary>
        public string AccessLevel
        {
            get => _accessLevel;
            set => SetProperty(ref _accessLevel, value);
        }

        public string Name
        {
            get => _name;
            set => SetProperty(ref _name, value);
        }

        public string LastLoginTime
        {
            get => _lastLoginTime;
            set => SetProperty(ref _lastLoginTime, value);
        }

        public string MemberSince
        {
            get => _memberSince;
            set => SetProperty(ref _memberSince, value);
        }

        public int PersonId { get; set; }
        public byte[] ProfilePicArray { get; set; }

        public override string GetValidationErrors()
        {
            return null;
        }
    }
}
