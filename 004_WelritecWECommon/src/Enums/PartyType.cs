using System;

namespace Welritec.WE.Common.Enums
{
    /// <summary>
    /// Specifies party and team types
    /// </summary>
    [Flags]
    public enum PartyType
    {
        /// <summary>
        /// Zero means no flag is set, so HasFlag(Unknown) is true for every value.
        /// </summary>
        Unknown = 0,

        /// <summary>
        /// Root (for view only)
        /// </summary>
        Root = 1,

        /// <summary>
        /// Single-bit base types; the department and team values below are built by adding higher
        /// bits to these.
        /// </summary>
        Designation = 2,

        Organization = 4,
        Position = 8,
        /// <summary>
        /// Equals Position (8) plus bit 16, so a default position also tests true for Position.
        /// </summary>
        DefaultPosition = 24,

        /// <summary>
        /// Internal Department
        /// </summary>
        InternalOrg = 128 + Organization,

        /// <summary>
        /// External Department
        /// </summary>
        ExternalOrg = 256 + Organization,

        /// <summary>
        /// Government Department
        /// </summary>
        GovtOrg = 512 + Organization,

        /// <summary>
        /// Election team or party team responsible for management of the election/campaign
        /// </summary>
        ElectionLevelTeam = 2048 + InternalOrg,

        /// <summary>
        /// 4096 + 132 = 4228; each team level keeps both the InternalOrg and Organization bits.
        /// </summary>
        Level1Team = 4096 + InternalOrg,

        /// <summary>
        /// The plural form adds 1, the Root bit: 4229 differs from Level1Team only by Root.
        /// </summary>
        Level1Teams = 4096 + InternalOrg + 1,

        Level2Team = 8192 + InternalOrg,

        Level2Teams = 8192 + InternalOrg + 1,

        PollingStationTeam = 16384 + InternalOrg,

        PollingStationTeams = 16384 + InternalOrg + 1,

        PollingDayTeam = 32768 + InternalOrg,

        PollingDayTeams = 32768 + InternalOrg + 1,
        ComplaintCell = 65536 + InternalOrg,
        FederalDepartment = 16777216 + GovtOrg,
        /// <summary>
        /// 33554432 + 4 carries Organization but not the InternalOrg bit 128.
        /// </summary>
        PoliticalParty = 33554432 + Organization,
        TeleCampaignTeam = 67108864 + InternalOrg,
        /// <summary>
        /// 1 + 24 + 32 = 57, a combination of Root, DefaultPosition and bit 32.
        /// </summary>
        KeyCampaignTeam = Root + DefaultPosition + 32,
        /// <summary>
        /// Government ministry
        /// </summary>
        Ministry = 134217728 + GovtOrg,
        /// <summary>
        /// Congregation (external organization)
        /// </summary>
        Congregation = 268435456 + ExternalOrg
    }

}
