using System;
using System.Globalization;
using System.IO;

using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    /// <summary>
    /// One-way converter from base64 text to an ImageSource; ConvertBack always throws.
    /// </summary>
    public class Base64StringToImageConverter : IValueConverter
    {
        
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            byte[] imageBytes=null;
            // The value is cast to string, so any non-string input throws. A null value fails the
            // check and gets the empty image below.
            string base64 = (string)value;
            // A data-URI style prefix is dropped, before the check, by keeping only the text after
            // the first comma.
            if(!string.IsNullOrWhiteSpace(base64) &&base64.Contains(","))
            {
                base64 = value.ToString().Split(",")[1];
            }
            if (IsBase64String(base64))
            {
                 imageBytes = System.Convert.FromBase64String(base64);
            }
            // A null value, or text that is not base64, falls back to the placeholder image bytes.
            if(imageBytes==null)
            {
                imageBytes = Constants.EmptyImageData;
            }
            return Xamarin.Forms.ImageSource.FromStream(() => new MemoryStream(imageBytes));
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new System.NotImplementedException();
        }
        public static bool IsBase64String(string base64)
        {
            if (base64 == null)
            {
                return false;
            }
            // A buffer as long as the text is always large enough, because decoded base64 is
            // shorter than its encoding.
            Span<byte> buffer = new Span<byte>(new byte[base64.Length]);
            return System.Convert.TryFromBase64String(base64, buffer, out _);
        }
    }
}
