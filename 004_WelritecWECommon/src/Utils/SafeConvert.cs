/*
 * Uses the invariant culture for both conversions, so text like "1.5" reads the same under any
 * device locale.
 */
using System;
using System.Globalization;

namespace Welritec.WE.Common.Utils
{
    /// <summary>
    /// Conversions that give 0 instead of throwing when the value can't be converted.
    /// </summary>
    public static class SafeConvert
    {
        public static int ToInt32(object value)
        {
            try
            {
                // A format error or an overflow such as "3000000000" is caught and gives 0; a null
                // value gives 0 from Convert itself.
                return Convert.ToInt32(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        public static double ToDouble(object value)
        {
            try
            {
                return Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            catch (Exception)
            {
                return 0;
            }
        }
    }
}
