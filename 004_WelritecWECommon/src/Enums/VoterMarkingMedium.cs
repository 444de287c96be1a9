/*
 * Byte source of a voter marking; MobileApp is 0, the default value.
 */
namespace Welritec.WE.Common.Enums
{
    public enum VoterMarkingMedium : byte
    {
        MobileApp = 0,
        WebPortal = 2,
        ExcelDataset = 4,
    }
}
