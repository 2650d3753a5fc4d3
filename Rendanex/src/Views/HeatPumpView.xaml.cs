/*
 * Drives the heat pump step. The constructor publishes a new view model through a static field.
 * Loaded offers only compressor sizes whose supply flow range contains the summer supply flow from
 * MainParametersView's view model. Forward runs AhuListModel.SearchAsync before showing the unit
 * list tab, and Back returns to the main parameters tab.
 */
using Rendanex.Properties;
using Rendanex.ViewModels;
using System;
using AKompakt.PagedLists;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media.Animation;
using Rendanex.Models;

namespace Rendanex.Views
{
	/// <summary>
	/// Interaction logic for HeatPumpView.xaml
	/// </summary>
	public partial class HeatPumpView : UserControl
	{
		/// <summary>
		/// Replaced by every new HeatPumpView; other views reach this step's settings through it.
		/// </summary>
		public static HeatPumpViewModel dataContext;

		public HeatPumpView()
		{
			dataContext = new HeatPumpViewModel();
			DataContext = dataContext;
			// Set before InitializeComponent, so the list is non-null from construction on.
			dataContext.CompressorTypesList = new List<double>();
			InitializeComponent();
		}

		private void UserControl_Initialized(object sender, EventArgs e)
		{
			dataContext.AutoCalculationSelected = true;
			dataContext.SummerSetPointTemperature = 18;
			dataContext.WinterSetPointTemperature = 22;
		}

		private void UserControl_Loaded(object sender, RoutedEventArgs e)
		{
			if (MainWindow.dataContext != null)
			{
				int summerSupplyFlow = MainParametersView.dataContext.SummerSupplyFlow;
				List<double> listCompressors = new List<double>();

				// The ranges are inclusive and tested independently, so one flow can match several
				// sizes, and 3.6 can be added twice. Example: a flow of 500 yields 1.8, 2.8, 3.6,
				// 3.6 and 6.1.
				if (summerSupplyFlow >= 250 && summerSupplyFlow <= 650)
				{
					listCompressors.Add(1.8);
				}
				if (summerSupplyFlow >= 90 && summerSupplyFlow <= 450)
				{
					listCompressors.Add(2.6);
				}
				if (summerSupplyFlow >= 400 && summerSupplyFlow <= 1000)
				{
					listCompressors.Add(2.8);
				}
				if (summerSupplyFlow >= 150 && summerSupplyFlow <= 751)
				{
					listCompressors.Add(3.6);
				}
				if (summerSupplyFlow >= 180 && summerSupplyFlow <= 922)
				{
					listCompressors.Add(3.6);
				}
				if (summerSupplyFlow >= 600 && summerSupplyFlow <= 1380)
				{
					listCompressors.Add(3.9);
				}
				if (summerSupplyFlow >= 800 && summerSupplyFlow <= 1700)
				{
					listCompressors.Add(5.1);
				}
				if (summerSupplyFlow >= 250 && summerSupplyFlow <= 1700)
				{
					listCompressors.Add(6.1);
				}
				if (summerSupplyFlow >= 560 && summerSupplyFlow <= 2800)
				{
					listCompressors.Add(8.8);
				}

				if (listCompressors.Count > 0)
				{
					dataContext.CompressorTypesList = listCompressors;
					// Keeps the user's choice while it is still offered; otherwise takes the first
					// entry, which is 1.8 for a flow of 500.
					if (dataContext.CompressorType == 0 || !listCompressors.Contains(dataContext.CompressorType))
					{
						dataContext.CompressorType = listCompressors[0];
					}
				}
				else
				{
					// A flow outside every range, such as 50 or 3000, leaves the previous list in
					// place and forces automatic calculation; the count below then becomes 0.
					dataContext.AutoCalculationSelected = true;
				}
				dataContext.CompressorTypesNumber = listCompressors.Count;
				MainWindow.dataContext.TabControlViewModel.AhuListVisible = false;
				MainWindow.dataContext.TabControlViewModel.DataVisible = false;
			}
		}
		private void Back_Click(object sender, RoutedEventArgs e)
		{
			MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
		}

		private async void Forward_Click(object sender, RoutedEventArgs e)
		{
			dataContext.IsSearching = true;
			try
			{
				await AhuListModel.SearchAsync();
				MainWindow.dataContext.TabControlViewModel.AhuListVisible = true;
				MainWindow.dataContext.TabControlViewModel.AhuListSelected = true;
			}
			catch (Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			finally
			{
				dataContext.IsSearching = false;
			}
		}
	}
}
