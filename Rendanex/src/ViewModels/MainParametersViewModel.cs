/*
 * Holds the main air-handling unit inputs for binding: winter and summer outdoor and room
 * conditions, airflows and pressures, inspection side, rotor and counterflow options, filter
 * classes and accessory flags. Out-of-range temperatures and humidities are clamped by calling the
 * same setter again with the limit. Several of these clamps, and low winter temperatures, open a
 * modal Dialog whose text comes from application resources. Supply flow and pressures are copied
 * into their exhaust and extract counterparts, and each accepted flow or pressure is pushed to the
 * aerodynamic plot in the AHU list view model. The rotor type setter recalculates which accessory
 * options are enabled and resets incompatible rotor options.
 */
using System.Windows;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Rendanex.Properties;
using Rendanex.Views;
using AKompakt.Enums;

namespace Rendanex.ViewModels
{
    public class MainParametersViewModel : INotifyPropertyChanged
    {
        private bool _isFocused;
        //winter
        private bool _winterIsUsed;
        private double _winterOutdoorTemp;
        private double _winterOutdoorRH;
        private double _winterRoomTemp;
        private double _winterRoomRH;

        //summer
        private bool _summerIsUsed;
        private int _summerSupplyFlow;
        private int _summerOutdoorPress;
        private int _summerSupplyPress;
        private int _summerExhaustFlow;
        private int _summerExtractPress;
        private int _summerExhaustPress;
        private double _summerOutdoorTemp;
        private double _summerOutdoorRH;
        private double _summerRoomTemp;
        private double _summerRoomRH;
        /// <summary>
        /// This is the shared upper bound for supply and exhaust airflow; both setters also require
        /// at least 50.
        /// </summary>
        private const int MAX_SUPPLY_EXHAUST_FLOW = 9000;

        //additional
        private AhuInspSide _ahuInspSide;

        //467 hex rotor
        private int _rotorWave;
        private int _rotorOptions;
        private int _counterflowOptions;

        //filters
        private int _supplyFilterClass;
        private int _exhaustFilterClass;
        private bool _ahEnabled;
        private bool _azEnabled;
        private bool _azmEnabled;
        private string _accessoriesList;

        //property for searching
        public bool IsFocused { get { return _isFocused; } set { _isFocused = value; OnPropertyChanged(); } }


        //--------------------------------- Winter ---------------------------------//
        public bool WinterIsUsed
        {
            get => _winterIsUsed;
            set
            {
                // false is accepted only while summer is in use, so once either season flag is
                // true the two can never both become false; true is always accepted.
                if (value || _summerIsUsed == true)
                {
                    _winterIsUsed = value;
                    OnPropertyChanged();
                }
            }
        }
        public double WinterOutdoorTemp
        {
            get => _winterOutdoorTemp;
            set
            {
                // Values from -40 up are stored first, then checked against the unit type selected
                // in TypeSelectionView: below -20 a warning is chosen when Cf or Recu is selected,
                // and below -30 when Rego is selected without either. The two conditions exclude
                // each other, so at most one warning is chosen.
                if (value >= -40)
                {
                    _winterOutdoorTemp = value;
                    OnPropertyChanged();
                    string dialogWarning = string.Empty;
                    if (value < -20 && (TypeSelectionView.dataContext.AhuTypeValueCf || TypeSelectionView.dataContext.AhuTypeValueRecu)) 
                        dialogWarning = Application.Current.FindResource("outdoorTemperatureWarning20").ToString();

                    if (value < -30 && TypeSelectionView.dataContext.AhuTypeValueRego &&
                        !TypeSelectionView.dataContext.AhuTypeValueCf && !TypeSelectionView.dataContext.AhuTypeValueRecu)
                        dialogWarning = Application.Current.FindResource("outdoorTemperatureWarning30").ToString();

                    if (dialogWarning != string.Empty)
                    {
                        Dialog dialog = new Dialog { Tag = dialogWarning };
                        // The dialog is shown only once the main window's data context has a
                        // MainParametersViewModel.
                        if (MainWindow.dataContext.MainParametersViewModel != null) dialog.ShowDialog();
                    }
                }
                else if (value < -40)
                {
                    // Re-entering the setter with -40 stores it, and that call may already show
                    // the -20 or -30 warning; the out-of-range warning follows, so entering -45
                    // can produce two dialogs.
                    WinterOutdoorTemp = -40;
                    Dialog dialog = new Dialog { Tag = Application.Current.FindResource("WrongOutdoorTemperatureWinterWarning").ToString() }; 
                    if (MainWindow.dataContext.MainParametersViewModel != null) dialog.ShowDialog();
                }
            }
        }

        public double WinterOutdoorRH
        {
            get => _winterOutdoorRH;
            set
            {
                if (value >= 1 && value <= 100)
                {
                    _winterOutdoorRH = value;
                    OnPropertyChanged();
                }
                else if (value < 1)
                {
                    // Clamping through the setter stores the limit and raises the change; humidity
                    // clamps show no dialog.
                    WinterOutdoorRH = 1;
                }
                else if (value > 100)
                {
                    WinterOutdoorRH = 100;
                }
            }
        }

        public double WinterRoomTemp
        {
            get => _winterRoomTemp;
            set
            {
                if (value >= 10 && value <= 40)
                {
                    _winterRoomTemp = value;
                    OnPropertyChanged();
                }
                else
                {
                    // The clamped value is stored through the setter, then the indoor-temperature
                    // warning is shown without the null check used for the outdoor temperature.
                    if (value < 10) WinterRoomTemp = 10;
                    if (value > 40) WinterRoomTemp = 40;
                    new Dialog { Tag = Application.Current.FindResource("WrongIndoorTemperaturesWarning").ToString() }.ShowDialog();
                }

            }
        }
        public double WinterRoomRH
        {
            get => _winterRoomRH;
            set
            {
                if (value >= 1 && value <= 80)
                {
                    _winterRoomRH = value;
                    OnPropertyChanged();
                }
                else if (value < 1)
                {
                    WinterRoomRH = 1;
                }
                else if (value > 80)
                {
                    WinterRoomRH = 80;
                }
            }
        }

        //--------------------------------- Summer ---------------------------------//

        public bool SummerIsUsed
        {
            get => _summerIsUsed;
            set
            {
                if (value || _winterIsUsed == true)
                {
                    _summerIsUsed = value;
                    OnPropertyChanged();
                    // Turning summer off also sets DuctAirCoolerType to 0 on the accessories view
                    // model in the main window's data context.
                    if (value == false) MainWindow.dataContext.AccessoriesViewModel.DuctAirCoolerType = 0;
                }
            }
        }
        public int SummerSupplyFlow
        {
            get => _summerSupplyFlow;
            set
            {
                // Flows outside 50–9000 are ignored. An accepted supply flow is copied into
                // SummerExhaustFlow, which refreshes plot series 1, and then refreshes series 0
                // with the same value on the x axis.
                if (value >= 50 && value <= MAX_SUPPLY_EXHAUST_FLOW)
                {
                    _summerSupplyFlow = value;
                    SummerExhaustFlow = value;
                    OnPropertyChanged();
                    AeroPlotRefresh(0, 'x', value);
                }
            }
        }

        public int SummerOutdoorPress
        {
            get => _summerOutdoorPress;
            set
            {
                // Outdoor pressure is mirrored into SummerExtractPress; series 0's y value is
                // outdoor plus supply pressure, e.g. 200 + 150 = 350.
                if (value >= 0 && value <= 500)
                {
                    _summerOutdoorPress = value;
                    SummerExtractPress = value;
                    OnPropertyChanged();
                    AeroPlotRefresh(0, 'y', value + SummerSupplyPress);
                }

            }
        }

        public int SummerSupplyPress
        {
            get => _summerSupplyPress;
            set
            {
                if (value >= 0 && value <= 500)
                {
                    _summerSupplyPress = value;
                    // The value is copied into SummerExhaustPress, which refreshes series 1 with
                    // exhaust plus extract pressure.
                    SummerExhaustPress = value;
                    OnPropertyChanged();
                    AeroPlotRefresh(0, 'y', value + SummerOutdoorPress);
                }
            }
        }

        public int SummerExhaustFlow
        {
            get => _summerExhaustFlow;
            set
            {
                // Set on its own, the exhaust flow moves only series 1 and leaves the supply flow
                // as it is.
                if (value >= 50 && value <= MAX_SUPPLY_EXHAUST_FLOW)
                {
                    _summerExhaustFlow = value;
                    OnPropertyChanged(); 
                    AeroPlotRefresh(1, 'x', value);
                }
            }
        }

        public int SummerExtractPress
        {
            get => _summerExtractPress;
            set
            {
                if (value >= 0 && value <= 500)
                {
                    _summerExtractPress = value;
                    OnPropertyChanged();
                    // Series 1's y value is extract plus exhaust pressure, mirroring the supply
                    // side.
                    AeroPlotRefresh(1, 'y', value + SummerExhaustPress);
                }
            }
        }
        public int SummerExhaustPress
        {
            get => _summerExhaustPress;
            set
            {
                if (value >= 0 && value <= 500)
                {
                    _summerExhaustPress = value;
                    OnPropertyChanged();
                    AeroPlotRefresh(1, 'y', value + SummerExtractPress);
                }
            }
        }

        public double SummerOutdoorTemp
        {
            get => _summerOutdoorTemp;
            set
            {
                // Only an upper limit applies; above 40 the setter stores 40 and shows the summer
                // outdoor warning.
                if (value <= 40)
                {
                    _summerOutdoorTemp = value;
                    OnPropertyChanged();
                }
                else if (value > 40)
                {
                    SummerOutdoorTemp = 40;
                    new Dialog { Tag = Application.Current.FindResource("WrongOutdoorTemperatureSummerWarning").ToString() }.ShowDialog();
                }
            }
        }

        public double SummerOutdoorRH
        {
            get => _summerOutdoorRH;
            set
            {
                // Values from 20 to 90 are stored; below 20 the setter re-enters with 20.
                if (value >= 20 && value <= 90)
                {
                    _summerOutdoorRH = value;
                    OnPropertyChanged();
                }
                else if (value < 20)
                {
                    SummerOutdoorRH = 20;
                }
                else if (value > 80)
                {
                    SummerOutdoorRH = 90;
                }
            }
        }

        public double SummerRoomTemp
        {
            get => _summerRoomTemp;
            set
            {
                if (value >= 10 && value <= 40)
                {
                    _summerRoomTemp = value;
                    OnPropertyChanged();
                }
                else
                {
                    // Uses the same clamping and warning dialog as WinterRoomTemp.
                    if (value < 10) SummerRoomTemp = 10;
                    if (value > 40) SummerRoomTemp = 40;
                    new Dialog { Tag = Application.Current.FindResource("WrongIndoorTemperaturesWarning").ToString() }.ShowDialog();
                }

            }
        }
        public double SummerRoomRH
        {
            get => _summerRoomRH;
            set
            {
                if (value >= 1 && value <= 80)
                {
                    _summerRoomRH = value;
                    OnPropertyChanged();
                }
                else if (value < 1)
                {
                    SummerRoomRH = 1;
                }
                else if (value > 80)
                {
                    SummerRoomRH = 80;
                }
            }
        }

        public AhuInspSide AhuInspSide
        {
            get => _ahuInspSide;
            set
            {
                _ahuInspSide = value;
                OnPropertyChanged();
            }
        }
        public int RotorWave
        {
            get { return _rotorWave; }
            set
            {
                _rotorWave = value;
                // Every rotor type change first disables Ah; Az and Azm are then set per type, and
                // the RotorWave notification is raised only after all dependent flags have
                // changed.
                AhEnabled = false;
                switch (_rotorWave)
                {
                    case 0:
                    case 1:
                        // Types 0 and 1 enable Az only when Settings.Default.slaptas is set and
                        // the Rhp unit type is selected, always disable Azm, and reset
                        // RotorOptions 2 or 3 to 0.
                        AzEnabled = Properties.Settings.Default.slaptas && TypeSelectionView.dataContext.AhuTypeValueRhp ? true : false;
                        AzmEnabled = false;
                        if (RotorOptions == 2 || RotorOptions == 3)
                        {
                            RotorOptions = 0;
                        }
                        break;

                    case 2:
                        // Type 2 always enables Az, and enables Azm only with slaptas and Rego;
                        // RotorOptions is kept.
                        AzEnabled = true;
                        AzmEnabled = Properties.Settings.Default.slaptas && TypeSelectionView.dataContext.AhuTypeValueRego ? true : false;

                        break;

                    case 3:
                        // Type 3 ties Az to slaptas and Rego and leaves AzmEnabled at its previous
                        // value.
                        AzEnabled = Properties.Settings.Default.slaptas && TypeSelectionView.dataContext.AhuTypeValueRego ? true : false;
                        break;

                    default:
                        // Any other type disables both and resets RotorOptions 1, 2 or 3 to 0.
                        AzEnabled = false;
                        AzmEnabled = false;
                        if (RotorOptions == 1 || RotorOptions == 2 || RotorOptions == 3)
                        {
                            RotorOptions = 0;
                        }
                        break;
                }
                OnPropertyChanged();

            }
        }

        public int RotorOptions
        {
            get => _rotorOptions;
            set
            {
                _rotorOptions = value;
                OnPropertyChanged();
            }
        }

        public int CounterflowOptions
        {
            get => _counterflowOptions;
            set
            {
                _counterflowOptions = value;
                OnPropertyChanged();
            }
        }
        public int SupplyFilterClass
        {
            get { return _supplyFilterClass; }
            set
            {
                _supplyFilterClass = value;
                OnPropertyChanged();
            }
        }

        public int ExhaustFilterClass
        {
            get { return _exhaustFilterClass; }
            set
            {
                _exhaustFilterClass = value;
                OnPropertyChanged();
            }
        }

        public bool AhEnabled
        {
            get { return _ahEnabled; }
            set
            {
                _ahEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool AzEnabled
        {
            get { return _azEnabled; }
            set
            {
                _azEnabled = value;
                OnPropertyChanged();
            }
        }

        public bool AzmEnabled
        {
            get { return _azmEnabled; }
            set
            {
                _azmEnabled = value;
                OnPropertyChanged();
            }
        }

        public string AccessoriesList
        {
            get { return _accessoriesList; }
            set 
            {
                _accessoriesList = value;
                OnPropertyChanged();
            }
        }
        private void AeroPlotRefresh(int seriesNo, char xOrY, double value)
        {
            // Does nothing unless AhuListView's data context is an AhuListViewModel. The callers
            // use series 0 for supply values and series 1 for exhaust values, with xOrY selecting
            // the flow ('x') or pressure ('y') coordinate.
            if (AhuListView.dataContext is not AhuListViewModel ahuListDataContext) return;
            ahuListDataContext.LoadAeroData(seriesNo, xOrY, value);
        }
        
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
