/*
 * Keeps the heater step's water temperatures and glycol ratios in the CoolerHeater section of the
 * INI file beside the entry assembly. Initialized fills the view model from that file, or from
 * fixed defaults when the file is missing or its four water temperature keys all read 0. Forward
 * writes the values back, then runs AhuListModel.SearchAsync and opens the unit list tab. Back
 * returns to the cooler tab or to main parameters, depending on the chosen duct air cooler.
 */
using Rendanex.Properties;
using Rendanex.ViewModels;
using System;
using AKompakt.PagedLists;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using Rendanex.Models;
using Rendanex.Classes;
using System.Windows.Media.Animation;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for HeaterView.xaml
    /// </summary>
    public partial class HeaterView : UserControl
    {
        /// <summary>
        /// Section name shared by the reads in UserControl_Initialized and the writes in
        /// Forward_Click.
        /// </summary>
        private const string COOLER_HEATER = "CoolerHeater";
        /// <summary>
        /// Replaced by each new HeaterView; MainParametersView.Forward_Click writes
        /// SummerSetPointTemperature through it.
        /// </summary>
        public static HeaterViewModel dataContext;

        public HeaterView()
        {
            dataContext = new HeaterViewModel();
            DataContext = dataContext;
            InitializeComponent();
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            string iniPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName);
            if (File.Exists(iniPath))
            {
                IniFile iniFile = new IniFile(iniPath);
                // All four water temperatures at 0 counts as no saved data, and the defaults of
                // 80/60 winter and 7/12 summer are used. The set point and glycol keys are not
                // part of this test, so any values stored for them are ignored in that case.
                if (iniFile.IniReadValueDouble(COOLER_HEATER, "WinterWaterInTemperature") == 0 && iniFile.IniReadValueDouble(COOLER_HEATER, "WinterWaterOutTemperature") == 0 &&
                    iniFile.IniReadValueDouble(COOLER_HEATER, "SummerWaterInTemperatureChangeOver") == 0 && iniFile.IniReadValueDouble(COOLER_HEATER, "SummerWaterOutTemperatureChangeOver") == 0)
                {
                    dataContext.WinterWaterInTemperature = 80;
                    dataContext.WinterWaterOutTemperature = 60;
                    dataContext.WinterSetPointTemperature = 20;
                    dataContext.GlycolRatioWinter = 0;
                    dataContext.SummerWaterInTemperature = 7;
                    dataContext.SummerWaterOutTemperature = 12;
                    dataContext.GlycolRatioSummer = 0;
                }
                else
                {
                    dataContext.WinterWaterInTemperature = iniFile.IniReadValueDouble(COOLER_HEATER, "WinterWaterInTemperature");
                    dataContext.WinterWaterOutTemperature = iniFile.IniReadValueDouble(COOLER_HEATER, "WinterWaterOutTemperature");
                    dataContext.WinterSetPointTemperature = iniFile.IniReadValueDouble(COOLER_HEATER, "WinterSetPointTemperature");
                    dataContext.GlycolRatioWinter = iniFile.IniReadValueDouble(COOLER_HEATER, "GlycolRatioWinter");

                    // The summer keys carry a ChangeOver suffix in the file while the view model
                    // properties do not; Forward_Click writes under the same suffixed names.
                    dataContext.SummerWaterInTemperature = iniFile.IniReadValueDouble(COOLER_HEATER, "SummerWaterInTemperatureChangeOver");
                    dataContext.SummerWaterOutTemperature = iniFile.IniReadValueDouble(COOLER_HEATER, "SummerWaterOutTemperatureChangeOver");
                    dataContext.GlycolRatioSummer = iniFile.IniReadValueDouble(COOLER_HEATER, "GlycolRatioSummerChangeOver");
                }
            }
            else
            {
                dataContext.WinterWaterInTemperature = 80;
                dataContext.WinterWaterOutTemperature = 60;
                dataContext.WinterSetPointTemperature = 20;
                dataContext.GlycolRatioWinter = 0;

                dataContext.SummerWaterInTemperature = 7;
                dataContext.SummerWaterOutTemperature = 12;
                dataContext.GlycolRatioSummer = 0;
            }

            // The fluid type is set to water on every initialization, whatever the file holds.
            dataContext.FluidType = (int)AKompakt.Enums.AhuFluidType.Water;
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (MainWindow.dataContext != null)
            {
                // Hides the unit list and data tabs whenever this step loads; Forward_Click shows
                // the list tab again after a successful search.
                MainWindow.dataContext.TabControlViewModel.AhuListVisible = false;
                MainWindow.dataContext.TabControlViewModel.DataVisible = false;
            }
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            // Matches the routing in MainParametersView.Forward_Click for units that are not heat
            // pumps. With no duct air cooler the cooler step was skipped, so Back goes straight to
            // main parameters.
            if (MainWindow.dataContext.AccessoriesViewModel.DuctAirCoolerType == (int)AKompakt.Enums.AhuDuctCooler.None)
            {
                MainWindow.dataContext.TabControlViewModel.MainParametersSelected = true;
            }
            else
            {
                MainWindow.dataContext.TabControlViewModel.CoolerSelected = true;
            }
        }

        private async void Forward_Click(object sender, RoutedEventArgs e)
        {
            // The values are saved before the search starts, so they persist even when the search
            // fails. SummerSetPointTemperature is not written here;
            // MainParametersView.Forward_Click sets it from the summer room temperature.
            string iniPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName);
            IniFile iniFile = new IniFile(iniPath);
            // double.ToString uses the current culture, so the decimal separator written to the
            // file follows the user's regional settings.
            iniFile.IniWriteValue(COOLER_HEATER, "WinterWaterInTemperature", dataContext.WinterWaterInTemperature.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "WinterWaterOutTemperature", dataContext.WinterWaterOutTemperature.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "WinterSetPointTemperature", dataContext.WinterSetPointTemperature.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "GlycolRatioWinter", dataContext.GlycolRatioWinter.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "SummerWaterInTemperatureChangeOver", dataContext.SummerWaterInTemperature.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "SummerWaterOutTemperatureChangeOver", dataContext.SummerWaterOutTemperature.ToString());
            iniFile.IniWriteValue(COOLER_HEATER, "GlycolRatioSummerChangeOver", dataContext.GlycolRatioSummer.ToString());

            // IsSearching is cleared in finally, so it never stays set after a failed search;
            // a failure is shown in a message box and the tab does not change.
            dataContext.IsSearching = true;
            try
            {
                await AhuListModel.SearchAsync();
                // The list tab is made visible and selected only after the search completes
                // without an exception.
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
