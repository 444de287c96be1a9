/*
 * Maps an enum value to true when it equals the converter parameter, and maps true back to the
 * parameter.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace Welritec.WE.Apps.Common.Converters
{
	public class EnumToBooleanConverter : IValueConverter
	{
		#region IValueConverter implementation

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			return value.Equals(parameter);
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// False or any other non-true value gives PartyAffiliation.None; a null value throws.
			if (!value.Equals(true))
			{
				return Welritec.WE.Common.Enums.PartyAffiliation.None;
			}
			return parameter;
		}

		#endregion

	}
}
