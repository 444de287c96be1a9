using System;
using System.Globalization;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class RelationshipStatusToIconConverter : IValueConverter
    {
        /// <summary>
        /// Supporter and PossibleSupporter share one icon character and NonSupporter has another.
        /// Any other status falls back to a third.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((RelationshipStatus)value == RelationshipStatus.Supporter) return "\uF058";
            if ((RelationshipStatus)value == RelationshipStatus.PossibleSupporter) return "\uF058";
            if ((RelationshipStatus)value == RelationshipStatus.NonSupporter) return "\uF057";
            return "\uF188";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
