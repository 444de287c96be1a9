/*
 * Byte section layouts as powers of two, with Default as 0.
 */
namespace Welritec.WE.Common.Enums
{
    public enum SurveySectionType : byte
    {
        Default = 0,
        Tabbed = 1,
        BoldLine = 2,
        Page = 4,
    }
}
