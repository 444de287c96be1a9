/*
 * A one-way converter whose Convert returns false for every value and parameter, and whose
 * ConvertBack throws NotImplementedException.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class PartyAffiliationMemberConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return false;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
