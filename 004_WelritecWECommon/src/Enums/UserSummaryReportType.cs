/*
 * Byte summary report kinds as distinct powers of two from 1 to 8.
 */
namespace Welritec.WE.Common.Enums
{
    public enum UserSummaryReportType : byte
    {
        SimpleReport = 1,
        PsReport = 2,
        UcReport = 4,
        UcSimpleReport = 8,
    }
}
