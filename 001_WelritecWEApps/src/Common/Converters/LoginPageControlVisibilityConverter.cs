/*
 * Returns true when the converter parameter equals the bound value and false otherwise; it has no
 * reverse conversion.
 */
using System;
using System.Globalization;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class LoginPageControlVisibilityConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The parameter must be non-null. Equals also needs matching types, so an enum value
            // never equals a text parameter.
            if (parameter.Equals(value))
            {
                return true;
            }

            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
