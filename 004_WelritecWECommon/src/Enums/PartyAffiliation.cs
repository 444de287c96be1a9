namespace Welritec.WE.Common.Enums;

public enum PartyAffiliation : byte
{
    /// <summary>
    /// Unknown is 0, the default for an unset affiliation field.
    /// </summary>
    Unknown = 0x0,
    Pro = 0x01,
    Nutral = 0x02,
    Against = 0x03,
    ReadLogs = 0x04,
    ReadLogsOnline = 0x05,
    ProLogs = 0x08,
    Marking = 0x10,
    MarkingV2 = 0x14,
    PhoneUpdate = 0x20,
    /// <summary>
    /// A plain lookup of a voter, with no party given.
    /// </summary>
    NoOne = 0x40,
    /// <summary>
    /// The party values of a voter's affiliation. None is Unknown; PTI, PPP and PMLN carry the
    /// PoliticalParty numbers.
    /// </summary>
    None = Unknown,
    PTI = 50,
    PPP = 51,
    PMLN = 52,
    Undecided = 57,
    NA = 58
}
