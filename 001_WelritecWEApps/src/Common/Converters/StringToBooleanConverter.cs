using System;
using System.Globalization;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class StringToBooleanConverter : IValueConverter
    {
        /// <summary>
        /// True for a non-empty string, false for null or "".
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return !string.IsNullOrEmpty(value as string);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
