/*
 * Keeps a visibility flag and a selection flag for each tab (AHU list, data, main parameters,
 * accessories, heater, heat pump, cooler), plus a selection flag for AHU type selection, which has
 * no visibility flag. Each setter stores the value and raises PropertyChanged without comparing it
 * to the old one, so assigning the same value still notifies bound tabs. No setter touches another
 * flag; only MainParametersVisible reaches out, into the main window's MainParametersViewModel.
 */
using AKompakt;
using AKompakt.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Rendanex.ViewModels
{
    public class TabControlViewModel : INotifyPropertyChanged
    {
        bool _ahuListVisible;
        public bool AhuListVisible
        {
            get { return _ahuListVisible; }
            set
            {
                _ahuListVisible = value;
                OnPropertyChanged("AhuListVisible");
            }
        }

        bool _dataVisible;
        public bool DataVisible
        {
            get { return _dataVisible; }
            set
            {
                _dataVisible = value;
                OnPropertyChanged("DataVisible");
            }
        }

        bool _ahuTypeSelectionSelected;
        public bool AhuTypeSelectionSelected
        {
            get { return _ahuTypeSelectionSelected; }
            set
            {
                _ahuTypeSelectionSelected = value;
                OnPropertyChanged("AhuTypeSelectionSelected");
            }
        }

        bool _mainParametersVisible;
        public bool MainParametersVisible
        {
            get { return _mainParametersVisible; }
            set
            {
                // The flag is stored and announced before the side effect, so a PropertyChanged
                // handler still sees the old SupplyFilterClass.
                _mainParametersVisible = value;
                OnPropertyChanged("MainParametersVisible");

                // Each time the tab is shown, including when true is assigned again, the supply
                // filter class is reset to 1 on MainWindow.dataContext.MainParametersViewModel,
                // which must already exist; hiding the tab leaves it unchanged.
                if (value)
                    MainWindow.dataContext.MainParametersViewModel.SupplyFilterClass = 1;
            }
        }

        /// <summary>
        /// Selection is stored apart from visibility; neither setter changes the other.
        /// </summary>
        bool _mainParametersSelected;
        public bool MainParametersSelected
        {
            get { return _mainParametersSelected; }
            set
            {
                _mainParametersSelected = value;
                OnPropertyChanged("MainParametersSelected");
            }
        }

        bool _accessoriesVisible;
        public bool AccessoriesVisible
        {
            get { return _accessoriesVisible; }
            set
            {
                _accessoriesVisible = value;
                OnPropertyChanged("AccessoriesVisible");
            }
        }

        bool _accessoriesSelected;
        public bool AccessoriesSelected
        {
            get { return _accessoriesSelected; }
            set
            {
                _accessoriesSelected = value;
                OnPropertyChanged("AccessoriesSelected");
            }
        }

        /// <summary>
        /// Heater, heat pump and cooler each have their own pair of flags, and none of these
        /// setters checks the others, so selecting one tab does not clear another.
        /// </summary>
        bool _heaterVisible;
        public bool HeaterVisible
        {
            get { return _heaterVisible; }
            set
            {
                _heaterVisible = value;
                OnPropertyChanged("HeaterVisible");
            }
        }

        bool _heaterSelected;
        public bool HeaterSelected
        {
            get { return _heaterSelected; }
            set
            {
                _heaterSelected = value;
                OnPropertyChanged("HeaterSelected");
            }
        }

        bool _heatPumpVisible;
        public bool HeatPumpVisible
        {
            get { return _heatPumpVisible; }
            set
            {
                _heatPumpVisible = value;
                OnPropertyChanged("HeatPumpVisible");
            }
        }

        bool _heatPumpSelected;
        public bool HeatPumpSelected
        {
            get { return _heatPumpSelected; }
            set
            {
                _heatPumpSelected = value;
                OnPropertyChanged("HeatPumpSelected");
            }
        }

        bool _coolerVisible;
        public bool CoolerVisible
        {
            get { return _coolerVisible; }
            set
            {
                _coolerVisible = value;
                OnPropertyChanged("CoolerVisible");
            }
        }

        bool _coolerSelected;
        public bool CoolerSelected
        {
            get { return _coolerSelected; }
            set
            {
                _coolerSelected = value;
                OnPropertyChanged("CoolerSelected");
            }
        }

        bool _ahuListSelected;
        public bool AhuListSelected
        {
            get { return _ahuListSelected; }
            set
            {
                _ahuListSelected = value;
                OnPropertyChanged("AhuListSelected");
            }
        }

        bool _dataSelected;
        public bool DataSelected
        {
            get { return _dataSelected; }
            set
            {
                _dataSelected = value;
                OnPropertyChanged("DataSelected");
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Names are passed as literals, so if a property is renamed its literal must change
            // with it, or bindings stop updating.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
