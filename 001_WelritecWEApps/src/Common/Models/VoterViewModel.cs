/*
 * Flat record of one voter for display, holding raw identity, location and affiliation fields plus
 * three read-only values derived from them: a gender icon string, a colour from the affiliation,
 * and a potential label.
 */
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.Enums;
using System.Drawing;

namespace Welritec.WE.Apps.Common.Models
{
    public class VoterViewModel : ModelBase
    {
        public int Id { get; set; }
        public long NationalId { get; set; }
        public Gender Gender { get; set; }
        /// <summary>
        /// Recomputed on each read from Gender; Male and Female each map to their own glyph string
        /// and any other value falls back to a third.
        /// </summary>
        public string GenderIcon
        {
            get
            {
                return Gender switch
                {
                    Gender.Male => "\uF222",
                    Gender.Female => "\uF221",
                    _ => "\uF22D",
                };
            }
        }
        public string Phone { get; set; }
        public string PollingStation { get; set; }
        public string BCode { get; set; }
        public int BCode_Id { get; set; }
        public string Area { get; set; }
        public string UC { get; set; }
        public string NA { get; set; }
        public string Name { get; set; }
        public string Address { get; set; }
        public string PollAddress { get; set; }
        public string City { get; set; }
        public int Party_Id { get; set; }
        public double Lat { get; set; }
        public double Long_ { get; set; }
        public short SNo { get; set; }
        public string GNo { get; set; }
        /// <summary>
        /// NameBytes, FNameBytes and AddressBytes hold raw bytes separate from the Name and Address
        /// strings, and nothing here converts between the two forms.
        /// </summary>
        public byte[] NameBytes { get; set; }
        public byte[] FNameBytes { get; set; }
        public byte Age { get; set; }
        public byte[] AddressBytes { get; set; }
        public string PA { get; set; }
        public PartyAffiliation PAF { get; set; }

        /// <summary>
        /// Only PartyAffiliation.PTI maps to Green; every other value, including ones not listed,
        /// maps to Gainsboro.
        /// </summary>
        public Color Color
        {
            get
            {
                return PAF switch
                {
                    PartyAffiliation.PTI => Color.Green,
                    PartyAffiliation.PMLN => Color.Gainsboro,
                    PartyAffiliation.Undecided => Color.Gainsboro,
                    PartyAffiliation.PPP => Color.Gainsboro,
                    PartyAffiliation.NA => Color.Gainsboro,
                    _ => Color.Gainsboro,
                };
            }
        }

        public long TS { get; set; }
        public byte RV { get; set; }
        public string UpdatedBy { get; set; }

        public int? UnionCouncil_Id { get; set; }
        public int? PollingStation_Id { get; set; }
        public int? ProvincialConstituency_Id { get; set; }
        public int? NationalConstituency_Id { get; set; }
        public MemberShipType MemberShipType { get; set; }
        public long ReadTimeStamp { get; set; }
        public int PreviousPartyId { get; set; }

        /// <summary>
        /// Any one of three conditions gives "Potential": ReadTimeStamp above zero, PreviousPartyId
        /// equal to the int value of PoliticalParty.PTI, or a MemberShipType whose underlying value
        /// exceeds None; e.g. ReadTimeStamp 0, another party id and None yield "".
        /// </summary>
        public string PotentialString
        {
            get
            {
                return (ReadTimeStamp > 0 || PreviousPartyId == (int)PoliticalParty.PTI || MemberShipType > MemberShipType.None) ? "Potential" : "";
            }
        }
    }
}
