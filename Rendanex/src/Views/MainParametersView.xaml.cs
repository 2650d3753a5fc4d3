/*
 * Handles the first parameter step, for air flows, pressures and summer/winter climate.
 * Initialized loads these from the Aerodynamic and Climate sections of the INI file, or from fixed
 * defaults, and then resets filter, rotor and inspection-side options. Loaded hides every later
 * tab and rebuilds the accessories summary text from the static view models of AccessoriesView and
 * TypeSelectionView. Forward rejects impossible summer/winter temperature pairs, saves the values,
 * pushes the summer room temperature into the cooler and heater view models, and opens the heat
 * pump, heater or cooler tab. The key handlers replace typed decimal keys with the current
 * culture's separator.
 */
using Rendanex.Properties;
using Rendanex.ViewModels;
using System;
using AKompakt.PagedLists;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.IO;
using Rendanex.Classes;
using System.ComponentModel;
using System.Windows.Media.Animation;
using System.Globalization;
using AKompakt.Enums;

namespace Rendanex.Views
{
    /// <summary>
    /// Interaction logic for MainParametersView.xaml
    /// </summary>
    public partial class MainParametersView : UserControl
    {
        private const string AERODYNAMIC = "Aerodynamic";
        private const string CLIMATE = "Climate";
        private const string DUCT_AIR_COOLER = "DuctAirCooler";

        /// <summary>
        /// Replaced by each new MainParametersView; HeatPumpView reads SummerSupplyFlow through it.
        /// </summary>
        public static MainParametersViewModel dataContext;
        public MainParametersView()
        {
            dataContext = new MainParametersViewModel();
            DataContext = dataContext;
            InitializeComponent();
            // Attached at the control level, so it sees decimal keys from any child that did not
            // already handle them.
            KeyDown += MainParametersView_KeyDown;
        }

        private void MainParametersView_KeyDown(object sender, KeyEventArgs e)
        {
            // Comma, period and the numpad decimal key all type the first character of the current
            // culture's decimal separator. In a culture whose separator is a comma, pressing
            // period enters a comma. Marking the key handled stops the original character.
            if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                WindowsInput.InputSimulator keyboard = new WindowsInput.InputSimulator();
                keyboard.Keyboard.TextEntry(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0]);
                e.Handled = true;
            }
        }

        private void UserControl_Initialized(object sender, EventArgs e)
        {
            // In the designer, Initialized does not read the INI file and does not touch the view
            // model.
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            string iniPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName);
            if (File.Exists(iniPath))
            {
                IniFile iniFile = new IniFile(iniPath);
                // The IsUsed flags and the flows and pressures come from the Aerodynamic section,
                // and temperatures and humidities come from Climate. Only summer flows and
                // pressures are stored; winter has climate values only.
                dataContext.SummerIsUsed = iniFile.IniReadValueBool(AERODYNAMIC, "SummerIsUsed");
                dataContext.SummerSupplyFlow = iniFile.IniReadValueInt(AERODYNAMIC, "SummerSupplyFlow");
                dataContext.SummerOutdoorPress = iniFile.IniReadValueInt(AERODYNAMIC, "SummerOutdoorPress");
                dataContext.SummerSupplyPress = iniFile.IniReadValueInt(AERODYNAMIC, "SummerSupplyPress");
                dataContext.SummerExhaustFlow = iniFile.IniReadValueInt(AERODYNAMIC, "SummerExhaustFlow");
                dataContext.SummerExtractPress = iniFile.IniReadValueInt(AERODYNAMIC, "SummerExtractPress");
                dataContext.SummerExhaustPress = iniFile.IniReadValueInt(AERODYNAMIC, "SummerExhaustPress");
                dataContext.SummerOutdoorTemp = iniFile.IniReadValueDouble(CLIMATE, "SummerOutdoorTemp");
                dataContext.SummerOutdoorRH = iniFile.IniReadValueDouble(CLIMATE, "SummerOutdoorRH");
                dataContext.SummerRoomTemp = iniFile.IniReadValueDouble(CLIMATE, "SummerRoomTemp");
                dataContext.SummerRoomRH = iniFile.IniReadValueDouble(CLIMATE, "SummerRoomRH");

                dataContext.WinterIsUsed = iniFile.IniReadValueBool(AERODYNAMIC, "WinterIsUsed");
                dataContext.WinterOutdoorTemp = iniFile.IniReadValueDouble(CLIMATE, "WinterOutdoorTemp");
                dataContext.WinterOutdoorRH = iniFile.IniReadValueDouble(CLIMATE, "WinterOutdoorRH");
                dataContext.WinterRoomTemp = iniFile.IniReadValueDouble(CLIMATE, "WinterRoomTemp");
                dataContext.WinterRoomRH = iniFile.IniReadValueDouble(CLIMATE, "WinterRoomRH");

                // Specification is always taken from the file, but Region only replaces the
                // current setting when the file holds a non-empty value.
                Properties.Settings.Default.Specification = iniFile.IniReadValueBool("Settings", "Specification");
                if (iniFile.IniReadValueString("Settings", "Region") != "")
                {
                    Properties.Settings.Default.Region = iniFile.IniReadValueString("Settings", "Region");
                }
            }
            else
            {
                // These defaults pass the checks in Forward_Click: winter outdoor -10 is below
                // room 20, and summer outdoor 30 is above room 20.
                dataContext.WinterIsUsed = true;
                dataContext.WinterOutdoorTemp = -10;
                dataContext.WinterOutdoorRH = 80;
                dataContext.WinterRoomTemp = 20;
                dataContext.WinterRoomRH = 40;

                dataContext.SummerIsUsed = true;
                dataContext.SummerSupplyFlow = 500;
                dataContext.SummerOutdoorPress = 20;
                dataContext.SummerSupplyPress = 50;
                dataContext.SummerExhaustFlow = 500;
                dataContext.SummerExtractPress = 20;
                dataContext.SummerExhaustPress = 50;
                dataContext.SummerOutdoorTemp = 30;
                dataContext.SummerOutdoorRH = 50;
                dataContext.SummerRoomTemp = 20;
                dataContext.SummerRoomRH = 50;
            }

            // These options are reset on every initialization, whether or not the INI file exists.
            dataContext.SupplyFilterClass = 0;
            dataContext.ExhaustFilterClass = 0;
            dataContext.RotorWave = 2;

            dataContext.RotorOptions = 0;
            dataContext.CounterflowOptions = 0;
            dataContext.AhuInspSide = AhuInspSide.Right;
        }

        /// <summary>
        /// Builds the read-only accessories summary, one line per selected item, using localized
        /// labels. It does nothing until the main window, accessories and type selection view
        /// models all exist.
        /// </summary>
        private void FillAccessoriesForm(object sender, RoutedEventArgs e)
        {
            if (MainWindow.dataContext?.TypeSelectionViewModel == null || AccessoriesView.dataContext == null || TypeSelectionView.dataContext == null)
            {
                return;
            }

            // Loads the dictionary for the configured language from the AKompakt assembly. Each
            // key looked up below must exist in it, because every result is converted with
            // ToString.
            ResourceDictionary resources = new ResourceDictionary() { Source = new Uri("pack://application:,,,/AKompakt;component/Resources/Languages/" + Properties.Settings.Default.Language + ".xaml") };

            string soundAbsorber = resources["AccessoriesSoundAbsorbers"].ToString() + " ";
            string supply = resources["MainSupplyAirVolume"].ToString() + " ";
            string exhaust = resources["MainExhaustAirVolume"].ToString() + " ";
            string inlet = resources["AccessoriesInlet"].ToString() + " ";
            string outlet = resources["AccessoriesOutlet"].ToString() + " ";
            string ductAirCooler = resources["MainDuctAirCooler"].ToString() + ": ";

            // Cleared first, so each call rebuilds the text from scratch instead of appending to
            // the previous summary.
            dataContext.AccessoriesList = "";

            // For the Otk unit type this also clears both exhaust sound absorber flags in
            // AccessoriesView's view model, not just in the text.
            if (MainWindow.dataContext.TypeSelectionViewModel.AhuTypeValueOtk)
            {
                AccessoriesView.dataContext.SoundAbsorberExhaustInlet = false;
                AccessoriesView.dataContext.SoundAbsorberExhaustOutlet = false;
            }

            if (AccessoriesView.dataContext.SoundAbsorberSupplyInlet)
            {
                // Each line joins the absorber, air side and position labels, each followed by a
                // space, and ends with a newline. A non-empty summary therefore ends with a
                // newline.
                dataContext.AccessoriesList += soundAbsorber + supply + inlet + Environment.NewLine;
            }
            if (AccessoriesView.dataContext.SoundAbsorberSupplyOutlet)
            {
                dataContext.AccessoriesList += soundAbsorber + supply + outlet + Environment.NewLine;
            }
            if (AccessoriesView.dataContext.SoundAbsorberExhaustInlet)
            {
                dataContext.AccessoriesList += soundAbsorber + exhaust + inlet + Environment.NewLine;
            }
            if (AccessoriesView.dataContext.SoundAbsorberExhaustOutlet)
            {
                dataContext.AccessoriesList += soundAbsorber + exhaust + outlet + Environment.NewLine;
            }
            // Valve types other than two-way and three-way add no line.
            switch (AccessoriesView.dataContext.ValveType)
            {
                case AhuValveType.TwoWay:
                    dataContext.AccessoriesList += resources["AccessoriesTwoWay"].ToString() + Environment.NewLine;
                    break;
                case AhuValveType.ThreeWay:
                    dataContext.AccessoriesList += resources["AccessoriesThreeWay"].ToString() + Environment.NewLine;
                    break;
            }
            // None, or any other cooler value, adds no line.
            switch (AccessoriesView.dataContext.DuctAirCoolerType)
            {
                case (int)AhuDuctCooler.Water:
                    dataContext.AccessoriesList += ductAirCooler + resources["TypeSelectWater"].ToString() + Environment.NewLine;
                    break;
                case (int)AhuDuctCooler.RefrigerantBase:
                    dataContext.AccessoriesList += ductAirCooler + resources["HeaterCoolerEvaporationRefrigerant"].ToString() + Environment.NewLine;
                    break;
            }
            // The duct heater line appears only for a water heater with no duct changeover, on
            // units that are neither Rhp nor Otk.
            if (TypeSelectionView.dataContext.HeaterWater && !AccessoriesView.dataContext.DuctChangeover && !TypeSelectionView.dataContext.AhuTypeValueRhp && !TypeSelectionView.dataContext.AhuTypeValueOtk)
            {
                dataContext.AccessoriesList += resources["repDuctAirHeater"].ToString() + " DH" + Environment.NewLine;
            }
            // Since the duct heater line above excludes DuctChangeover, at most one of the DH and
            // DHCW lines is ever added.
            if (AccessoriesView.dataContext.DuctChangeover)
            {
                dataContext.AccessoriesList += resources["AccessoriesDuctChangeover"].ToString() + " DHCW" + Environment.NewLine;
            }
        }

        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            if (DesignerProperties.GetIsInDesignMode(this))
            {
                return;
            }

            if (MainWindow.dataContext != null)
            {
                // Hides every later tab each time this step is shown; Forward_Click or
                // Accessories_Click make the needed one visible again.
                MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = false;
                MainWindow.dataContext.TabControlViewModel.HeaterVisible = false;
                MainWindow.dataContext.TabControlViewModel.HeatPumpVisible = false;
                MainWindow.dataContext.TabControlViewModel.CoolerVisible = false;
                MainWindow.dataContext.TabControlViewModel.AhuListVisible = false;
                MainWindow.dataContext.TabControlViewModel.DataVisible = false;
            }
            // Assigns RotorWave its own value so its setter runs again on every load.
            dataContext.RotorWave = dataContext.RotorWave;

            // Rebuilt on each load, so changes made on the accessories tab show up when the user
            // returns here.
            FillAccessoriesForm(sender, e);
        }

        private void DoubleUpDown_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                WindowsInput.InputSimulator keyboard = new WindowsInput.InputSimulator();
                // Sends a NUMPAD5 key press (down and up) after decimal keys are released.
                keyboard.Keyboard.KeyPress(WindowsInput.Native.VirtualKeyCode.NUMPAD5);
                e.Handled = true;
            }
        }

        /// <summary>
        /// PreviewKeyDown tunnels before the numeric control processes the key, so the culture
        /// separator replaces the pressed key there. Because the key is marked handled, the
        /// control-level KeyDown handler does not act on it again.
        /// </summary>
        private void DoubleUpDown_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.OemComma || e.Key == Key.OemPeriod || e.Key == Key.Decimal)
            {
                WindowsInput.InputSimulator keyboard = new WindowsInput.InputSimulator();
                keyboard.Keyboard.TextEntry(CultureInfo.CurrentCulture.NumberFormat.NumberDecimalSeparator.ToCharArray()[0]);
                e.Handled = true;
            }
        }

        private void Back_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.dataContext.TabControlViewModel.AhuTypeSelectionSelected = true;
        }

        private void Forward_Click(object sender, RoutedEventArgs e)
        {
            // Summer selection needs outdoor air warmer than the room. For example, 25 outdoor
            // with 25 room is refused. Winter needs outdoor colder than the room. The
            // non-short-circuit & evaluates both sides but gives the same result as &&. Returning
            // here leaves the INI file unchanged.
            if (dataContext.SummerOutdoorTemp <= dataContext.SummerRoomTemp & dataContext.SummerIsUsed == true)
            {
                new Dialog() { Tag = Application.Current.FindResource("MainSelectionInSummerModeIsNotPossible").ToString() }.ShowDialog();
                return;
            }
            if (dataContext.WinterOutdoorTemp >= dataContext.WinterRoomTemp & dataContext.WinterIsUsed == true)
            {
                new Dialog() { Tag = Application.Current.FindResource("MainSelectionInWinterModeIsNotPossible").ToString() }.ShowDialog();
                return;
            }

            // Writes the same keys and sections that UserControl_Initialized reads, so the next
            // start restores these values.
            string iniPath = Path.Combine(Path.GetDirectoryName(System.Reflection.Assembly.GetEntryAssembly().Location), Properties.Settings.Default.ConfigIniFileName);
            IniFile iniFile = new IniFile(iniPath);
            iniFile.IniWriteValue(AERODYNAMIC, "SummerIsUsed", dataContext.SummerIsUsed.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerSupplyFlow", dataContext.SummerSupplyFlow.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerOutdoorPress", dataContext.SummerOutdoorPress.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerSupplyPress", dataContext.SummerSupplyPress.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerExhaustFlow", dataContext.SummerExhaustFlow.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerExtractPress", dataContext.SummerExtractPress.ToString());
            iniFile.IniWriteValue(AERODYNAMIC, "SummerExhaustPress", dataContext.SummerExhaustPress.ToString());
            iniFile.IniWriteValue(CLIMATE, "SummerOutdoorTemp", dataContext.SummerOutdoorTemp.ToString());
            iniFile.IniWriteValue(CLIMATE, "SummerOutdoorRH", dataContext.SummerOutdoorRH.ToString());
            iniFile.IniWriteValue(CLIMATE, "SummerRoomTemp", dataContext.SummerRoomTemp.ToString());
            iniFile.IniWriteValue(CLIMATE, "SummerRoomRH", dataContext.SummerRoomRH.ToString());

            iniFile.IniWriteValue(AERODYNAMIC, "WinterIsUsed", dataContext.WinterIsUsed.ToString());
            iniFile.IniWriteValue(CLIMATE, "WinterOutdoorTemp", dataContext.WinterOutdoorTemp.ToString());
            iniFile.IniWriteValue(CLIMATE, "WinterOutdoorRH", dataContext.WinterOutdoorRH.ToString());
            iniFile.IniWriteValue(CLIMATE, "WinterRoomTemp", dataContext.WinterRoomTemp.ToString());
            iniFile.IniWriteValue(CLIMATE, "WinterRoomRH", dataContext.WinterRoomRH.ToString());

            // Region is saved only when non-empty, matching the read side. Specification is read
            // at start but not written here.
            if (Properties.Settings.Default.Region != "")
            {
                iniFile.IniWriteValue("Settings", "Region", Properties.Settings.Default.Region);
            }

            // The cooler's supply air temperature is seeded only while no cooler capacity is set.
            // The heater's summer set point is overwritten on every forward step.
            if (CoolerView.dataContext.CoolerCapacity == 0)
            {
                CoolerView.dataContext.SupplyAirTemperature = dataContext.SummerRoomTemp;
            }
            HeaterView.dataContext.SummerSetPointTemperature = dataContext.SummerRoomTemp;

            // Rhp units go to the heat pump tab. Other units go to the heater when there is no
            // duct air cooler, otherwise to the cooler, which is the routing that
            // HeaterView.Back_Click undoes.
            if (MainWindow.dataContext.TypeSelectionViewModel.AhuTypeValueRhp)
            {
                MainWindow.dataContext.TabControlViewModel.HeatPumpVisible = true;
                MainWindow.dataContext.TabControlViewModel.HeatPumpSelected = true;
            }
            else
            {
                if (MainWindow.dataContext.AccessoriesViewModel.DuctAirCoolerType == (int)AhuDuctCooler.None)
                {
                    MainWindow.dataContext.TabControlViewModel.HeaterVisible = true;
                    MainWindow.dataContext.TabControlViewModel.HeaterSelected = true;
                }
                else
                {
                    MainWindow.dataContext.TabControlViewModel.CoolerVisible = true;
                    MainWindow.dataContext.TabControlViewModel.CoolerSelected = true;
                }
            }
        }

        /// <summary>
        /// The accessories tab stays visible only until this view loads again, which hides it.
        /// </summary>
        private void Accessories_Click(object sender, RoutedEventArgs e)
        {
            MainWindow.dataContext.TabControlViewModel.AccessoriesVisible = true;
            MainWindow.dataContext.TabControlViewModel.AccessoriesSelected = true;
        }
    }
}
