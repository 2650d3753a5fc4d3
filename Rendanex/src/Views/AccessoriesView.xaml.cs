/*
 * Code-behind for the accessories tab: it builds a fresh view model with default choices and puts
 * it in a static field for other views. The Forward and Back buttons move between tabs by setting
 * visibility and selection flags on the main window's tab view model.
 */
using AKompakt.Enums;
using Rendanex.ViewModels;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for AccessoriesView.xaml
    /// </summary>
    public partial class AccessoriesView
    {
        /// <summary>
        /// Static so other views can read the current accessory settings; each new instance
        /// replaces it.
        /// </summary>
        public static AccessoriesViewModel dataContext;

        public AccessoriesView()
        {
            dataContext = new AccessoriesViewModel();
            this.DataContext = dataContext;
            dataContext.ValveType = AhuValveType.None;           //default
            dataContext.DuctAirCoolerType = 0;
            InitializeComponent();
        }

        private void Forward_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // A heat pump unit skips the heater and cooler choice and goes straight to the heat
            // pump tab.
            if (MainWindow.dataContext.TypeSelectionViewModel.AhuTypeValueRhp)
            {
                MainWindow.dataContext.TabControlViewModel.HeatPumpVisible = true;

                MainWindow.dataContext.TabControlViewModel.HeatPumpSelected = true;
            }
            else
            {
                // With no duct cooler selected, the next tab is the heater; otherwise it is the
                // cooler.
                if (dataContext.DuctAirCoolerType == (int)AhuDuctCooler.None)
                {
                    MainWindow.dataContext.TabControlViewModel.HeaterVisible = true;
                    MainWindow.dataContext.TabControlViewModel.HeaterSelected = true;
                }
                else
                {
                    // Seeds the cooler's supply air temperature with the summer room temperature
                    // from the main parameters view before showing that tab.
                    // CoolerView.dataContext must already be set here.
                    CoolerView.dataContext.SupplyAirTemperature = MainParametersView.dataContext.SummerRoomTemp;
                    MainWindow.dataContext.TabControlViewModel.CoolerVisible = true;
                    MainWindow.dataContext.TabControlViewModel.CoolerSelected = true;
                }
            }
            // Whichever branch ran, the accessories tab is hidden only after the next tab has been
            // shown.
            MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = false;
            MainWindow.dataContext.TabControlViewModel.AccessoriesSelected = false;
        }

        private void Back_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Back always returns to the main parameters tab, whatever the unit type.
            MainWindow.dataContext.TabControlViewModel.MainParametersVisible = true;

            MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
            MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = false;
            MainWindow.dataContext.TabControlViewModel.AccessoriesSelected = false;
        }
    }
}
