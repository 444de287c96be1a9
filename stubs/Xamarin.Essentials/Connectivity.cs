// Stands in for Xamarin.Essentials' Connectivity. The phone has Internet unless it is started
// with PHONE_OFFLINE=1.
using System;

namespace Xamarin.Essentials
{
    public enum NetworkAccess
    {
        None,
        Internet
    }

    public static class Connectivity
    {
        public static NetworkAccess NetworkAccess =>
            Environment.GetEnvironmentVariable("PHONE_OFFLINE") == "1" ? NetworkAccess.None : NetworkAccess.Internet;
    }
}
