/*
 * Compact voter record with short property names, where only the phone P and the affiliation PA go
 * through SetProperty; every other field is a plain auto-property, and BackgroundColor is derived
 * from PA on each read.
 */
using Welritec.WE.Apps.Helpers;
using Welritec.WE.Common.Enums;
using System.Drawing;

namespace Welritec.WE.Apps.Common.Models.Voters
{
    public class VoterInfo : ModelBase
    {
        public long Id { get; set; }

        public string BCode { get; set; }

        public string SNo { get; set; }

        public string GNo { get; set; }

        /// <summary>
        /// Name, FName and Adrress are raw byte arrays, and nothing here converts them to text.
        /// </summary>
        public byte[] Name { get; set; }

        public byte[] FName { get; set; }

        public string Age { get; set; }

        public Gender G { get; set; }

        public byte[] Adrress { get; set; }

        private string _phone;
        public string P
        {
            get => _phone;
            set => SetProperty(ref _phone, value);
        }

        public string PS { get; set; }

        public string UC { get; set; }

        public string NA { get; set; }

        public string PP { get; set; }

        public string Area { get; set; }

        private PartyAffiliation _pa;
        /// <summary>
        /// BackgroundColor has no setter, and nothing in this class raises a change for it when PA
        /// changes, so a new colour appears only when the property is read again.
        /// </summary>
        public PartyAffiliation PA {
            get => _pa;
            set => SetProperty(ref _pa, value);
        }

        public Color BackgroundColor
        {
            get
            {
                // Only PartyAffiliation.PTI maps to Green; every other value, including ones not
                // listed, maps to Gainsboro.
                return PA switch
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

        public int BId { get; set; }

        public long TS { get; set; }

        public long RTS { get; set; }

        public byte RV { get; set; }

        public string UB { get; set; }

        public byte DownloadTries { get; set; }
    }
}
