/*
 * Chooses an icon resource path by looking for marker substrings in the text of a name.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class NameToHeater : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // This check runs first, so a name containing both -HE/ and -HW/ gets this icon. A
            // null value throws on ToString.
            if (value.ToString().Contains("-HE/")) { return "/Rendanex;component/Resources/Images/ikoneles_sm-31.png"; }
            // Either -HW/ or -HCW/ selects the second icon, and any name without these markers
            // falls through to the default image.
            if (value.ToString().Contains("-HW/") || value.ToString().Contains("-HCW/")) { return "/Rendanex;component/Resources/Images/ikoneles_sm-33.png"; }

            return "/Rendanex;component/Resources/Images/ikoneles_sm-35.png";
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
