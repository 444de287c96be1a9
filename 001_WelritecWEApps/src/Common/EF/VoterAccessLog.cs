/*
 * One entry per recorded access to a voter; AppDbContext keys it on VoterId plus TimeStamp, so two
 * entries for one voter with equal TimeStamp values clash.
 */
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Apps.Common.EF
{
    public class VoterAccessLog
    {
        public int VoterId { get; set; }

        public long TimeStamp { get; set; }

        public string UserName { get; set; }

        public double Lat { get; set; }

        public double Long_ { get; set; }

        public PartyAffiliation RecordAccessType { get; set; }

        public string PropertyName { get; set; }

        public string PropertyValue { get; set; }

        public byte SyncStatus { get; set; }
    }
}
