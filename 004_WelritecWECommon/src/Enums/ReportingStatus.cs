/*
 * Byte reporting states as bit flags; ReQueue is 13 (InQueue, Reported and 8), ReReporting 22
 * (Reporting, Reported and 16).
 */
namespace Welritec.WE.Common.Enums
{
    public enum ReportingStatus : byte
    {
        Waiting = 0,
        InQueue = 1,        
        Reporting = 2,
        Reported = 4,
        ZeroVotes = 1 << 5,
        
        ReQueue = InQueue + Reported + 8,
        ReReporting = Reporting + Reported + 16,
        
        Error = 1 << 6,
    }
}
