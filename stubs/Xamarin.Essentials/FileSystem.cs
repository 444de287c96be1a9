// Stands in for Xamarin.Essentials' FileSystem: the cache directory is "cache" in the phone's data
// folder, created if missing.
using System.IO;

namespace Xamarin.Essentials
{
    public static class FileSystem
    {
        public static string CacheDirectory => Directory.CreateDirectory(Path.Combine(DataFolder.Path, "cache")).FullName;
    }
}
