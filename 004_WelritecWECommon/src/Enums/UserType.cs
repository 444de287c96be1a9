/*
 * Byte user kinds; web and the two mobile kinds are separate bits.
 */
namespace Welritec.WE.Common.Enums
{
    public enum UserType : byte
    {
        Unknown = 0,
        WebUser = 1,
        MobileUser = 2,
        MobileUserVP = 4,
    }
}
