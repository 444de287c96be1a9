/*
 * Roles a party can hold, stored in a byte.
 */
namespace Welritec.WE.Common.Enums;

public enum PartyRole : byte
{
    ChildOrg = 0x01,
    ParentOrg = 0x02,
    Worker = 0x08,
    Applicant = 0x0C,
    Candidate = 0x10,
    InternalPrimaryOrg = 0x40,
    InternalSecondaryOrg = 0x44,
    InternalInformalTeam = 0x48,
    /// <summary>
    /// Each external role equals its internal counterpart plus 0x20, e.g. primary 0x40 becomes
    /// 0x60.
    /// </summary>
    ExternalPrimaryOrg = 0x60,
    ExternalSecondaryOrg = 0x64,
    ExternalInformalTeam = 0x68,
    GovtOrganization = 0x6C
}
