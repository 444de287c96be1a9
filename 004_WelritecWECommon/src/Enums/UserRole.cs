namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Specifies User roles within the election
    /// </summary>
    public enum UserRole : byte
    {
        /// <summary>
        /// Roles are spaced 32 apart: 32, 64 and 96; all fit within a byte.
        /// </summary>
        Unknown,
        RegisteredPartyMember = 32,
        Volunteer = 32 + 32,
        GeneralVoter = 32 + 32 + 32,
        PollingAgent = 32 + 32 + 32 + 32,
    }
}
