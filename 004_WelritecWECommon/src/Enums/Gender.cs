/*
 * Byte-sized gender; a default 0 matches none of the three values.
 */
namespace Welritec.WE.Common.Enums
{
    public enum Gender : byte
    {
        Male = 1,
        Female = 2,
        Other = 3,
    }
}
