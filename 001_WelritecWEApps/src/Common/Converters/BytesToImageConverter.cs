/*
 * Turns bound image bytes into an ImageSource, substituting Constants.EmptyImageData when the
 * value is null.
 */
using System;
using System.Globalization;
using System.IO;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class BytesToImageConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Null casts cleanly and is replaced below; a value that is not a byte array throws
            // InvalidCastException.
            var imageData = (byte[])value;
            if (value == null)
            {
                imageData = Constants.EmptyImageData;
            }
            // A fresh MemoryStream on each factory call lets the image be loaded again.
            return ImageSource.FromStream(() =>
            {
                return new MemoryStream(imageData);
            });
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
