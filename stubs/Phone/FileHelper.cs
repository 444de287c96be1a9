// Stand-in for the Android head's IFileHelper implementation: the app's local files (its SQLite
// database) live in the phone's data folder. Registered the way the Android head registers it.
using System.IO;
using Welritec.Stubs.Phone;
using Welritec.WE.Apps.Common.Helpers;
using Xamarin.Forms;

[assembly: Dependency(typeof(FileHelper))]

namespace Welritec.Stubs.Phone
{
    public class FileHelper : IFileHelper
    {
        public string GetLocalFilePath(string filename) => Path.Combine(Phone.DataDir, filename);
    }
}
