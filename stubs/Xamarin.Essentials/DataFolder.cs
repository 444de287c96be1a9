// Stands in for the device's app storage used by the Xamarin.Essentials stand-ins: the phone's
// data folder, named by PHONE_DATA_DIR, else LocalApplicationData/WelritecPhone; created if missing.
using System;
using System.IO;

namespace Xamarin.Essentials
{
    internal static class DataFolder
    {
        internal static string Path
        {
            get
            {
                var dir = Environment.GetEnvironmentVariable("PHONE_DATA_DIR");
                if (string.IsNullOrEmpty(dir))
                    dir = System.IO.Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "WelritecPhone");
                Directory.CreateDirectory(dir);
                return dir;
            }
        }
    }
}
