/*
 * Makes a time-based device token, saves it in Settings, and maps a token to a Guid.
 */
using System;

namespace Welritec.WE.Apps.Helpers
{
    public class DeviceToken
    {
        public static long GenerateUniqueToken()
        {
            var token = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            Settings.DeviceToken = token;
            return token;
        }

        public static Guid TokenToGuid(long token)
        {
            // The long's 8 bytes fill the first half of the Guid and the rest stay zero, so equal
            // tokens give equal Guids.
            var guidBytes = new byte[16];
            BitConverter.GetBytes(token).CopyTo(guidBytes, 0);
            var res = new Guid(guidBytes);
            Log.Trace(res);
            return res;
        }
        public static Guid TokenToGuid()
        {
            return TokenToGuid(Settings.DeviceToken);
        }
    }

}
