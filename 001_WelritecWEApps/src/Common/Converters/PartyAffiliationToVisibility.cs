/*
 * Returns true when the bound affiliation and the parameter reduce to the same integer; conversion
 * back is not supported.
 */
using System;
using System.Globalization;
using Welritec.WE.Common.Utils;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class PartyAffiliationToVisibility : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Comparing integers rather than objects avoids the type mismatch that plain Equals
            // would hit with a boxed enum.
            var affiliation = SafeConvert.ToInt32(value);
            var option = SafeConvert.ToInt32(parameter);
            return affiliation == option;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
