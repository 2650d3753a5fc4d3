/*
 * Negates a boolean in both directions of a binding.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class InverseBool : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A null or non-boolean value gives false rather than throwing, and ConvertBack
            // behaves the same way.
            return value is bool b && !b;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value is bool b && !b;
        }
    }
}
