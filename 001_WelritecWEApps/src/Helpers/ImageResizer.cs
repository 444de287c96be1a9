/*
 * Offers an asynchronous image resize call; its task completes with null for any input.
 */
using System.Threading.Tasks;

namespace Welritec.WE.Apps.Helpers
{
    public static class ImageResizer
    {
        static ImageResizer()
        {
        }

        public static async Task<byte[]> ResizeImage(byte[] imageData, float width, float height)
        {
            return null;
        }
    }
}
