/*
 * Converts an AhuType to a checked state against the converter parameter and back again, for
 * radio-style bindings.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
	public class AhuTypeToBool : IValueConverter
	{
		private static AhuType currentAhuType;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if ((AhuType)value == (AhuType)parameter)
			{
				currentAhuType = (AhuType)parameter;
				return true;
			}
			else
			{
				return false;
			}
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Checked returns the parameter. Unchecked returns the last type Convert matched,
			// which sits in a static field shared by all instances.
			return (AhuType)((bool)value == true ? parameter : currentAhuType);
		}
	}
}
