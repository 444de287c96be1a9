using System;
using System.Globalization;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class RelationshipStatusToColorConverter : IValueConverter
    {
        /// <summary>
        /// Only Approved shows sea green. Every other status, including Pending, shows maroon. The
        /// value must be a RelationshipStatus.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((RelationshipStatus)value == RelationshipStatus.Approved) return Color.SeaGreen;
            return Color.Maroon;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
