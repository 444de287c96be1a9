/*
 * Bundles what the server reports about the signed-in user: identity, role and access flags, team
 * and election, picture bytes and account dates.
 */
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.Features.Account.DTOs
{
    /// <summary>
    /// The signed-in user's profile. CNIC is text with dashes, e.g. "12345-1234567-1".
    /// </summary>
    public class UserProfileDto
    {
        public string UserName { get; set; }
        /// <summary>
        /// Phno is nullable, so a missing phone arrives as null rather than 0.
        /// </summary>
        public long? Phno { get; set; }
        public int PersonId { get; set; }
        public string Name { get; set; }
        public string CNIC { get; set; }
        public string Address { get; set; }
        public string Designation { get; set; }
        public string PollingStation { get; set; }
        public string Constituency { get; set; }
        public UserRole UserRole { get; set; }
        public bool CanSearchVote { get; set; }
        public bool HasUniversalAccess { get; set; }
        public bool SyncAll { get; set; }
        public string Team { get; set; }
        public string Election { get; set; }
        public int? ElectionId { get; set; }
        public byte[] ProfilePicByteArray { get; set; }
        /// <summary>
        /// Both dates arrive as text, not DateTime, so their format is the server's.
        /// </summary>
        public string LastLoginTime { get; set; }
        public string MemberSince { get; set; }
    }
}
