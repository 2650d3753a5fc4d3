/*
 * Bundles heater, duct air cooler, set-point, fluid and glycol inputs into one bindable object.
 * Every property is a plain pass-through: the setter stores the value and raises PropertyChanged
 * with its own name, even when the value is unchanged. Unlike the matching properties in
 * HeaterViewModel and CoolerViewModel, none of these setters checks ranges or compares inlet with
 * outlet temperatures. None of them resets glycol ratios when a fluid type changes either, so
 * values reach consumers unchecked.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rendanex.ViewModels
{
    public class HeaterCoolerViewModel : INotifyPropertyChanged
    {
        private bool _isFocused;
        private double _winterWaterInTemperature;
        private double _winterWaterOutTemperature;
        private int _ductAirCoolerType;
        private double _ductAirCoolerInletTemp;
        private double _ductAirCoolerInletRH;
        private double _summerWaterInTemperature;
        private double _summerWaterOutTemperature;
        private double _summerCondensingTemperature;
        private double _summerEvaporativeTemperature;
        private double _winterSetPointTemperature;
        private double _summerSetPointTemperature;
        private int _fluidType;
        private int _fluidTypeCooler;
        private int _refrigerantType;
        private double _glycolRatioWinter;
        private double _glycolRatioSummer;
        private bool _isSearching;


        //property for searching
        public bool IsFocused { get { return _isFocused; } set { _isFocused = value; OnPropertyChanged(); } }


        //heater
        public double WinterWaterInTemperature { get { return _winterWaterInTemperature; } set { _winterWaterInTemperature = value; OnPropertyChanged(); } }
        /// <summary>
        /// There is no check that the outlet stays below WinterWaterInTemperature; both accept any
        /// value in any order.
        /// </summary>
        public double WinterWaterOutTemperature { get { return _winterWaterOutTemperature; } set { _winterWaterOutTemperature = value; OnPropertyChanged(); } }


        //ductAirCoolerType
        public int DuctAirCoolerType { get { return _ductAirCoolerType; } set { _ductAirCoolerType = value; OnPropertyChanged(); } }
        public double DuctAirCoolerInletTemp { get { return _ductAirCoolerInletTemp; } set { _ductAirCoolerInletTemp = value; OnPropertyChanged(); } }
        public double DuctAirCoolerInletRH { get { return _ductAirCoolerInletRH; } set { _ductAirCoolerInletRH = value; OnPropertyChanged(); } }


        //cooler
        public double SummerWaterInTemperature { get { return _summerWaterInTemperature; } set { _summerWaterInTemperature = value; OnPropertyChanged(); } }
        /// <summary>
        /// Inlet and outlet are stored independently; the 3-degree gap enforced in CoolerViewModel
        /// does not apply here.
        /// </summary>
        public double SummerWaterOutTemperature { get { return _summerWaterOutTemperature; } set { _summerWaterOutTemperature = value; OnPropertyChanged(); } }
        public double SummerCondensingTemperature { get { return _summerCondensingTemperature; } set { _summerCondensingTemperature = value; OnPropertyChanged(); } }
        public double SummerEvaporativeTemperature { get { return _summerEvaporativeTemperature; } set { _summerEvaporativeTemperature = value; OnPropertyChanged(); } }


        //setPointTemperature
        public double WinterSetPointTemperature { get { return _winterSetPointTemperature; } set { _winterSetPointTemperature = value; OnPropertyChanged(); } }
        public double SummerSetPointTemperature { get { return _summerSetPointTemperature; } set { _summerSetPointTemperature = value; OnPropertyChanged(); } }


        //fluidType
        public int FluidType { get { return _fluidType; } set { _fluidType = value; OnPropertyChanged(); } }
        public int FluidTypeCooler { get { return _fluidTypeCooler; } set { _fluidTypeCooler = value; OnPropertyChanged(); } }
        public int RefrigerantType { get { return _refrigerantType; } set { _refrigerantType = value; OnPropertyChanged(); } }
        public double GlycolRatioWinter { get { return _glycolRatioWinter; } set { _glycolRatioWinter = value; OnPropertyChanged(); } }
        public double GlycolRatioSummer { get { return _glycolRatioSummer; } set { _glycolRatioSummer = value; OnPropertyChanged(); } }
        public bool IsSearching { get { return _isSearching; } set { _isSearching = value; OnPropertyChanged(); } }
        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// Raises with the caller's name via CallerMemberName; nothing is raised if no handler is
        /// attached.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
