// Stands in for Xamarin.Essentials' MediaPicker and FileResult. The phone has no gallery or camera:
// a pick asks for a photo file path through a prompt on Application.Current.MainPage (the phone
// prints it and the next typed line answers). An empty or cancelled answer, or a path that is not
// an existing file, returns null, as a cancelled picker does.
using System;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Xamarin.Essentials
{
    public static class MediaPicker
    {
        public static Task<FileResult> PickPhotoAsync() => AskAsync("Pick a photo from the gallery");

        public static Task<FileResult> CapturePhotoAsync() => AskAsync("Take a photo with the camera");

        private static async Task<FileResult> AskAsync(string message)
        {
            var path = await Application.Current.MainPage.DisplayPromptAsync("Photo file path", message);
            if (string.IsNullOrWhiteSpace(path))
                return null;
            path = path.Trim();
            if (!File.Exists(path))
            {
                Console.WriteLine("[photo] no such file: " + path);
                return null;
            }
            return new FileResult(Path.GetFullPath(path));
        }
    }

    public class FileResult
    {
        private readonly string fullPath;

        internal FileResult(string fullPath)
        {
            this.fullPath = fullPath;
        }

        public Task<Stream> OpenReadAsync() => Task.FromResult<Stream>(File.OpenRead(fullPath));
    }
}
