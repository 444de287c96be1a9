namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// The fields of a voter that the app sends up: phone and party, with the user (UB) and time
    /// (TS) of the change.
    /// </summary>
    public class VoterSyncDTO
    {
        public int Id { get; set; }
        public int PkVoteId { get; set; }
        public string Phone { get; set; }
        public int PartyId { get; set; }
        public string UB { get; set; }
        public long TS { get; set; }
    }
}
