using System.Text.RegularExpressions;
using Welritec.WE.Common.Enums;

namespace Welritec.WE.Apps.Extension
{
    public static class ApiStatusExtension
    {
        /// <summary>
        /// The status name split into words, e.g. InternalError gives "Internal Error".
        /// </summary>
        public static string ToSimpleString(this ApiStatus status)
        {
            return Regex.Replace(status.ToString(), "(?<=[a-z])(?=[A-Z])", " ");
        }

        /// <summary>
        /// The outcome followed by the status text, e.g. "Successfull: Internal Error".
        /// </summary>
        public static string ToSimpleString(this ApiStatus status, ApiSucessFailurStatus outcome)
        {
            return $"{outcome}: {status.ToSimpleString()}";
        }
    }
}
