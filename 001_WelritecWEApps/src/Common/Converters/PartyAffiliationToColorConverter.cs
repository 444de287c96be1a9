/*
 * Colours an option green when the bound party affiliation matches the option passed as the
 * parameter, and Gainsboro otherwise.
 */
using System;
using Welritec.WE.Common.Enums;
using Welritec.WE.Common.Utils;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class PartyAffiliationToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Both sides go through SafeConvert.ToInt32, so they are compared as integers rather
            // than as objects of possibly different types.
            var affiliation = SafeConvert.ToInt32(value);
            var option = SafeConvert.ToInt32(parameter);
            return affiliation == option ? Color.Green : Color.Gainsboro;
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
