/*
 * Decides whether a forward button is enabled by reading the status of the item selected in the
 * list view's shared data context, ignoring the bound value entirely.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace Rendanex.Converters
{
    class BooleanForwardButtonToEnabled : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // True only for status 5 or 0, and false for every other status.
            return Views.AhuListView.dataContext.SelectedAhu.Status == 5 | Views.AhuListView.dataContext.SelectedAhu.Status == 0;
        }

        public object ConvertBack(object value, Type targetTypes, object parameter, CultureInfo culture)
        {
            throw new NotImplementedException();
        }
    }
}
