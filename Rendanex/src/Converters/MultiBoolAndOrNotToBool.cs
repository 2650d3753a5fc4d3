/*
 * True when the first flag is set and none of the shipment flags are. A fourth flag is optional
 * and counts as false when it is absent.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    public class MultiBoolAndOrNotToBool : IMultiValueConverter
    {
        public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
        {
            if (values == null || values.Length < 3) { return false; }
            if (values[0] is not bool enabled) { return false; }
            if (values[1] is not bool shipmentCw) { return false; }
            if (values[2] is not bool shipmentHw) { return false; }
            // A fourth value that is present but not boolean gives false, just as a bad value
            // among the first three does.
            if (values.Length >= 4 && values[3] is not bool shipmentArr) { return false; }

            // For example, true, false, false, true gives false because the fourth flag is set.
            bool shipment = values.Length >= 4 ? (bool)values[3] : false;

            return enabled && !(shipmentCw || shipmentHw || shipment);
        }

        public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
