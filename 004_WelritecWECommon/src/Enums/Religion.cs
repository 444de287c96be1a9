/*
 * Byte religion codes numbered 0 to 3, with Unknown as 0.
 */
namespace Welritec.WE.Common.Enums
{
    public enum Religion : byte
    {
        Unknown = 0,
        Muslim = 1,
        Qadiani = 2,
        Other = 3,
    }
}
