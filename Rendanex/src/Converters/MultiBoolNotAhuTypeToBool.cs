/*
 * True only when a flag is set and the current type matches neither the checked type nor an
 * optional fourth type. Both types are kept in static fields shared by every instance, so
 * ConvertBack can echo them back to their sources.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class MultiBoolNotAhuTypeToBool : IMultiValueConverter
    {
        private static AhuType currentAhuType;
        private static AhuType checkingAhuType;

        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            // Nothing checks for null or length here, so fewer than three values or a value of the
            // wrong type throws.
            currentAhuType = (AhuType)values[1];
            checkingAhuType = (AhuType)values[2];

            bool matchesOptionalType = false;
            if (values.Length == 4) { matchesOptionalType = currentAhuType == (AhuType)values[3]; }

            return (bool)values[0] && !(currentAhuType == checkingAhuType || matchesOptionalType);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            // Writes back the edited flag only when the stored types differ, otherwise false, and
            // returns the two stored types to the second and third sources.
            return new object[] { currentAhuType != checkingAhuType && (bool)value, currentAhuType, checkingAhuType };
        }
    }
}
