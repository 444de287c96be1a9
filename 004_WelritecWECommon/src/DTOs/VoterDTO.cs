/*
 * Carries one voter record from the server: identity, contact, map position, electoral area codes
 * and party data, plus who changed it and when.
 */
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// A voter as the server sends it; TS is Unix time in milliseconds.
    /// </summary>
    public class VoterDTO
    {
        public int Id { get; set; }
        public int PkVoteId { get; set; }
        public long NationalId { get; set; }
        public int ElectionId { get; set; }
        public Gender Gender { get; set; }
        public string Phone { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PS { get; set; }
        public string PSCode { get; set; }
        public double Lat { get; set; }
        public double Long_ { get; set; }
        public string City { get; set; }
        public int BlockCodeId { get; set; }
        public string BlockCode { get; set; }
        /// <summary>
        /// These byte arrays travel beside the string Name and Address fields; nothing in this type
        /// keeps the two forms in step.
        /// </summary>
        public byte[] NameBytes { get; set; }
        public byte[] FNameBytes { get; set; }
        public byte[] AddressBytes { get; set; }
        public string Area { get; set; }
        public string GNo { get; set; }
        public short SNo { get; set; }
        public string NA { get; set; }
        public string PA { get; set; }
        public string UC { get; set; }
        public PartyAffiliation PAFL { get; set; }
        /// <summary>
        /// Age and RV are bytes, so each holds only 0 to 255.
        /// </summary>
        public byte Age { get; set; }
        public string PollAddress { get; set; }
        public byte RV { get; set; }
        public int PreviousPartyId { get; set; }
        /// <summary>
        /// Any value above MemberShipType.None marks the voter as a member.
        /// </summary>
        public MemberShipType MemberShipType { get; set; }
        public long ReadTimeStamp { get; set; }
        /// <summary>
        /// PartyId and UpdatedBy match the PartyId and UB that VoterSyncDTO sends back up.
        /// </summary>
        public int PartyId { get; set; }
        public string UpdatedBy { get; set; }
        public long TS { get; set; }
    }
}
