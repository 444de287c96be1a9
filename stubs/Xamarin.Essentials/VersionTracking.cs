// Stands in for Xamarin.Essentials' VersionTracking. The running version is the entry assembly's
// (the phone's head), written like an app version name ("1.0", "1.4.2"); Track appends it to
// versions.txt in the phone's data folder when it differs from the last one recorded.
using System.IO;
using System.Linq;
using System.Reflection;

namespace Xamarin.Essentials
{
    public static class VersionTracking
    {
        public static string CurrentVersion
        {
            get
            {
                var v = (Assembly.GetEntryAssembly() ?? typeof(VersionTracking).Assembly).GetName().Version;
                return v.ToString(v.Revision > 0 ? 4 : v.Build > 0 ? 3 : 2);
            }
        }

        public static void Track()
        {
            var path = Path.Combine(DataFolder.Path, "versions.txt");
            var seen = File.Exists(path) ? File.ReadAllLines(path) : new string[0];
            if (seen.LastOrDefault() != CurrentVersion)
                File.AppendAllLines(path, new[] { CurrentVersion });
        }
    }
}
