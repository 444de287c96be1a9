// Stands in for Plugin.ImageResizer's CrossImageResizer.Current: shrinks an image to fit a box,
// keeping its proportions, and returns the encoded bytes (PNG stays PNG, anything else becomes
// JPEG). The work is handed on to SkiaSharp.
using System;
using System.IO;
using System.Threading.Tasks;
using SkiaSharp;

namespace Plugin.ImageResizer
{
    public static class CrossImageResizer
    {
        public static IImageResizer Current { get; } = new SkiaImageResizer();
    }

    public interface IImageResizer
    {
        Task<byte[]> ResizeImageWithAspectRatioAsync(Stream imageStream, int maxWidth, int maxHeight);
        Task<byte[]> ResizePhotoAsync(Stream imageStream);
    }

    internal class SkiaImageResizer : IImageResizer
    {
        // ResizePhotoAsync takes no box; it uses the one the app passes everywhere else.
        private const int PhotoMaxWidth = 500;
        private const int PhotoMaxHeight = 1000;

        public Task<byte[]> ResizePhotoAsync(Stream imageStream) =>
            ResizeImageWithAspectRatioAsync(imageStream, PhotoMaxWidth, PhotoMaxHeight);

        // Returns null when the stream holds no image SkiaSharp can decode.
        public Task<byte[]> ResizeImageWithAspectRatioAsync(Stream imageStream, int maxWidth, int maxHeight) => Task.Run(() =>
        {
            using var data = SKData.Create(imageStream);
            using var codec = data == null ? null : SKCodec.Create(data);
            if (codec == null)
                return null;
            var format = codec.EncodedFormat == SKEncodedImageFormat.Png ? SKEncodedImageFormat.Png : SKEncodedImageFormat.Jpeg;
            using var original = SKBitmap.Decode(codec);
            if (original == null)
                return null;

            // Only shrinks: an image already inside the box keeps its size.
            var scale = Math.Min(1.0, Math.Min((double)maxWidth / original.Width, (double)maxHeight / original.Height));
            var width = Math.Max(1, (int)Math.Round(original.Width * scale));
            var height = Math.Max(1, (int)Math.Round(original.Height * scale));

            using var resized = original.Resize(new SKImageInfo(width, height), new SKSamplingOptions(SKCubicResampler.Mitchell));
            using var image = SKImage.FromBitmap(resized);
            using var encoded = image.Encode(format, 90);
            return encoded.ToArray();
        });
    }
}
