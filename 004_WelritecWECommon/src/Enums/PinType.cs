/*
 * Byte-backed choice of automatic or manual PIN; Manual is 1.
 */
namespace Welritec.WE.Common.Enums
{
    public enum PinType : byte
    {
        Automatic = 0,
        Manual,
    }
}
