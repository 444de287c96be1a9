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
    PhoneUpdate = 0x20
}
