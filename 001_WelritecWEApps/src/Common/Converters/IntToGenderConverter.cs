/*
 * Converts a Gender to one of two labels, and converts a label back to the gender's int value.
 */
using System;
using System.Globalization;
using Welritec.WE.Common.Enums;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
    public class IntToGenderConverter : IValueConverter
    {
        private static string Male = "مرد";
        private static string Female = "عورت";

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null value gets the Male label.
            if (value == null) return Male;
            var gender = (Gender)value;
            // Other shares the Male label, so it round-trips as Male.
            if (gender == Gender.Male || gender == Gender.Other) return Male;
            return Female;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Only an exact match with the Male label gives Male; null or any other text gives
            // Female.
            return ((value as string == Male) ? (int)Gender.Male : (int)Gender.Female);
        }
    }
}
