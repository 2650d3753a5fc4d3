/*
 * Turns an integer status into a brush for display.
 */
using AKompakt.Enums;
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace Rendanex.Converters
{
    public class StatusToColor : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // The value must be a boxed int, so null or any other type throws on the cast.
            switch ((int)value)
            {
                // Statuses 2 and 3 share gray, status 4 is red and status 5 is transparent.
                case 2:
                case 3:
                    return Brushes.Gray;
                case 4:
                    return Brushes.Red;
                case 5:
                    return Brushes.Transparent;
            }

            // Every other status, including 0, 1 and negative values, falls back to white.
            return Brushes.White;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
