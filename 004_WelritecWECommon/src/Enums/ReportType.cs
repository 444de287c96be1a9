/*
 * Report filter kinds; All is 0 and the rest follow as 1 to 3.
 */
namespace Welritec.WE.Common.Enums
{
    public enum ReportType
    {
        All = 0,
        Marked,
        Member,
        Voted,
    }
}
