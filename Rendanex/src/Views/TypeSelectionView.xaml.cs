/*
 * Drives the first selection step: its view model starts with the Rego type, horizontal layout and
 * electric heater chosen. Loading the view hides the later tabs, and Forward reveals and selects
 * the main parameters tab and sets the default inspection side. The static dataContext is read
 * elsewhere, for example by the 3D model naming in ProjectDetailsView.
 */
using AKompakt.Enums;
using Rendanex.Classes;
using Rendanex.Helpers;
using Rendanex.ViewModels;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Rendanex.Views
{
    public partial class TypeSelectionView
    {
        public static TypeSelectionViewModel dataContext;

        public TypeSelectionView()
        {
            dataContext = new TypeSelectionViewModel() { AhuTypeValueRego = true, AhuHorizontal = true, HeaterElectric = true };
            DataContext = dataContext;
            InitializeComponent();
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            // Skipped while the main window's view model is not yet set.
            if (MainWindow.dataContext != null)
            {
                MainWindow.dataContext.TabControlViewModel.MainParametersVisible = false;
                MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = false;
                MainWindow.dataContext.TabControlViewModel.CoolerVisible = false;
                MainWindow.dataContext.TabControlViewModel.HeaterVisible = false;
                MainWindow.dataContext.TabControlViewModel.HeatPumpVisible = false;
                MainWindow.dataContext.TabControlViewModel.AhuListVisible = false;
                MainWindow.dataContext.TabControlViewModel.DataVisible = false;
            }
        }

        private void Forward_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.dataContext.TabControlViewModel.MainParametersVisible = true;
            MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
            // Right is set only for a false ceiling with the CF or Rego type; for example, Rego
            // with a false ceiling gives Right, and Rego without one gives Any.
            MainParametersView.dataContext.AhuInspSide = (dataContext.AhuFalseCeiling && (dataContext.AhuTypeValueCf || dataContext.AhuTypeValueRego)) ? AhuInspSide.Right : AhuInspSide.Any;
        }

        private async void GenerateSpiChart(object sender, RoutedEventArgs e)
        {
            SpiChart spiChart = new SpiChart();
            await spiChart.ShowAsync();
        }
    }
}
