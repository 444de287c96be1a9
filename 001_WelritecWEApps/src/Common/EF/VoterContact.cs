using Welritec.WE.Common.Enums;

namespace Welritec.WE.Apps.Common.EF
{
    /// <summary>
    /// A voter's contact value; AppDbContext keys it on VoterId plus Value and deletes it with its
    /// Voter.
    /// </summary>
    public class VoterContact
    {
        public int Id { get; set; }

        public int VoterId { get; set; }

        public string Value { get; set; }

        public ContactType  ContactType { get; set; }

        public Voter Voter { get; set; }
    }
}
