// Stands in for Xamarin.Essentials' Geolocation, GeolocationRequest, Location and
// PermissionException. The phone's position comes from PHONE_LOCATION="lat,long"; without it the
// phone has no fix and GetLocationAsync returns null.
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public enum GeolocationAccuracy
    {
        Medium
    }

    public class GeolocationRequest
    {
        // The fix is read at once from PHONE_LOCATION, so accuracy and timeout change nothing.
        public GeolocationRequest(GeolocationAccuracy accuracy, TimeSpan timeout)
        {
        }
    }

    public class Location
    {
        public Location(double latitude, double longitude)
        {
            Latitude = latitude;
            Longitude = longitude;
        }

        public double Latitude { get; }
        public double Longitude { get; }
    }

    public class PermissionException : UnauthorizedAccessException
    {
    }

    public static class Geolocation
    {
        public static Task<Location> GetLocationAsync(GeolocationRequest request)
        {
            var fix = Environment.GetEnvironmentVariable("PHONE_LOCATION");
            if (string.IsNullOrWhiteSpace(fix))
                return Task.FromResult<Location>(null);
            var parts = fix.Split(',');
            return Task.FromResult(new Location(
                double.Parse(parts[0], CultureInfo.InvariantCulture),
                double.Parse(parts[1], CultureInfo.InvariantCulture)));
        }
    }
}
