/*
 * Maps an inspection side to a selector index and back, with Right as index 1 and every other side
 * as index 0.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class InspectionSideToIndex : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (AhuInspSide)value == AhuInspSide.Right ? 1 : 0;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Index 0 gives Left and any other integer gives Right, so the round trip holds only
            // for indices 0 and 1.
            return (int)value == 0 ? AhuInspSide.Left : AhuInspSide.Right;
        }
    }
}
