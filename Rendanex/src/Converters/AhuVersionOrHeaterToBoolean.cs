/*
 * Maps an integer to a check state by a digit match, and back again by adding or subtracting the
 * parameter to the last matched value.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Rendanex.Converters
{
    class AhuVersionOrHeaterToBoolean : IValueConverter
    {
        static private int currentAhuVersion;

		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The match is textual: value 12 with parameter 2 is true because "12" contains '2'.
            if (value.ToString().Contains(parameter.ToString()[0]))
            {
                currentAhuVersion = (int)value;
                return true;
            }
            else
                return false;
        }

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			// Example: with 1 remembered and parameter 2, checked gives 3 and unchecked gives -1.
			// If the remembered value already equals the parameter, it is returned unchanged.
			if (currentAhuVersion == (int)parameter)
				return currentAhuVersion;
			else
				return currentAhuVersion + ((bool)value == true ? (int)parameter : -(int)parameter);
		}
	}
}
