/*
 * Integer form of a radio-style converter: Convert is true when the bound int equals the int
 * parameter, and it then keeps that value in a static field shared by all instances.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
	public class AhuTypeToBoolean : IValueConverter
	{
		static private int currentAhuType;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((int)value == (int)parameter)
			{
				currentAhuType = (int)parameter;
				return true;
			}
			else
				return false;
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Unchecking returns the kept value, so the source keeps its last matched type.
			return (AhuType)((bool)value == true ? parameter : currentAhuType);
		}
	}
}
