/*
 * Multi-binding converter that decides whether the search result in values[0] shows as selected.
 * That result needs a non-empty code, summer or winter must be in use, and the shared selected
 * unit must have status 5. It is true only then, and only when the status in values[1] is
 * non-zero.
 */
using AKompakt.Structures;
using Rendanex.Views;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Data;

namespace Rendanex.Converters
{
	public class AhuIsSelected : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			int ahuStatus = 0;

			// An unset second binding leaves the status at 0, which makes the result false.
			if (values[1] != DependencyProperty.UnsetValue)
			{
				ahuStatus = (int)values[1];
			}

			return values[0] != null
						&& ((AhuDataFromSearch)values[0]).AhuCode != string.Empty
						&& ((AhuDataFromSearch)values[0]).AhuCode != null
						&& (MainParametersView.dataContext.SummerIsUsed || MainParametersView.dataContext.WinterIsUsed)
						&& AhuListView.dataContext.SelectedAhu.Status == 5 ? (ahuStatus != 0) : false;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
