using System;
using System.Globalization;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class RelationshipStatusToIconConverter : IValueConverter
    {
        /// <summary>
        /// Approved and Pending share one icon character and Rejected has another.
        /// Any other status falls back to a third.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if ((RelationshipStatus)value == RelationshipStatus.Approved) return "\uF058";
            if ((RelationshipStatus)value == RelationshipStatus.Pending) return "\uF058";
            if ((RelationshipStatus)value == RelationshipStatus.Rejected) return "\uF057";
            return "\uF188";
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
