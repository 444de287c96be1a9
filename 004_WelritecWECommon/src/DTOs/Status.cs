using Welritec.WE.Common.Enums;

namespace Welritec.WE.Common.DTOs
{
    /// <summary>
    /// The ApiStatus values under the name Status, so both names compare with one type.
    /// </summary>
    public static class Status
    {
        public const ApiStatus OK = ApiStatus.OK;
    }
}
