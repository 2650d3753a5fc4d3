/*
 * Multi-binding converter that is true when the first flag is set and neither start flag is. It
 * stores the start-flag check in a static field shared by all instances, which ConvertBack reuses,
 * so ConvertBack depends on the most recent Convert call.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class MultiBoolAndNotOrToBool : IMultiValueConverter
    {
        private static bool ahuTypeFit;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Missing or non-boolean inputs give false and also clear the stored fit, so a later
            // ConvertBack writes false.
            if (values == null || values.Length < 3) { ahuTypeFit = false; return false; }
            if (values[0] is not bool enabled) { ahuTypeFit = false; return false; }
            if (values[1] is not bool startHp) { ahuTypeFit = false; return false; }
            if (values[2] is not bool startHpStart) { ahuTypeFit = false; return false; }

            // Do the ahu type fit and use it in convertBack.
            ahuTypeFit = (startHp || startHpStart) == false;
            // For example, true, false, false gives true, while either start flag being true gives
            // false.
            return enabled && ahuTypeFit;
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Only the first source receives a value: the edited boolean when the last Convert
            // found a fit, otherwise false.
            return new object[] { ahuTypeFit ? (bool)value : false };
        }
    }
}
