/*
 * Holds the cooler section's inputs for binding and raises PropertyChanged for each accepted
 * change. The water and refrigerant temperature setters check each new value against a fixed range
 * and against the current value of its partner field. Out-of-bounds values are dropped silently,
 * so the order in which pairs are set matters. Supply air temperatures and cooler capacities are
 * kept mutually exclusive: a nonzero value on one side zeroes both fields on the other side.
 * Choosing fluid type 0 resets the summer glycol ratio.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rendanex.ViewModels
{
    public class CoolerViewModel : INotifyPropertyChanged
    {
        private bool _isFocused;
        private double _ductAirCoolerInletTemp;
        private double _ductAirCoolerInletRH;
        /// <summary>
        /// Zero in these fields counts as "not yet set" for the temperature setters below, which
        /// relax their cross-checks while the partner value is 0.
        /// </summary>
        private double _summerWaterInTemperature = 0;
        private double _summerWaterOutTemperature = 0;
        private double _summerCondensationTemperature = 0;
        private double _summerEvaporationTemperature = 0;
        private double _winterCondensationTemperature = 0;
        private double _winterSubCooling;
        private double _summerSuperheating;
        private double _summerSubCooling;
        private double _supplyAirTemperature = 0;
        private double _supplyAirTemperatureWinter = 0;
        private double _coolerCapacity = 0;
        private double _coolerCapacityWinter = 0;
        private int _fluidTypeCooler;
        private int _refrigerantType;
        private double _glycolRatioSummer;

        //property for searching
        public bool IsFocused { get { return _isFocused; } set { _isFocused = value; OnPropertyChanged(); } }
        public double DuctAirCoolerInletTemp { get { return _ductAirCoolerInletTemp; } set { _ductAirCoolerInletTemp = value; OnPropertyChanged(); } }
        public double DuctAirCoolerInletRH { get { return _ductAirCoolerInletRH; } set { _ductAirCoolerInletRH = value; OnPropertyChanged(); } }
        public double SummerWaterInTemperature
        {
            get { return _summerWaterInTemperature; }
            set
            {
                // While the outlet is still 0 it is treated as 100, so only the 5–15 range
                // applies; once the outlet is, say, 12, the inlet may be at most 9.
                double waterOutTemperature = _summerWaterOutTemperature == 0 ? 100 : _summerWaterOutTemperature;
                if (value >= 5 && value <= 15 && value <= waterOutTemperature - 3)
                {
                    _summerWaterInTemperature = value; OnPropertyChanged();
                }
            }
        }

        public double SummerWaterOutTemperature
        {
            get { return _summerWaterOutTemperature; }
            set
            {
                // The outlet must stay at least 3 above the inlet; with inlet 7 the outlet accepts
                // 10–21 and 9 is rejected, and with inlet still 0 only the 10–21 range applies.
                if (value >= 10 && value <= 21 && value >= _summerWaterInTemperature + 3)
                {
                    _summerWaterOutTemperature = value; OnPropertyChanged();
                }
            }
        }
        public double SummerCondensationTemperature
        {
            get { return _summerCondensationTemperature; }
            set
            {
                // The minimum condensation depends on evaporation: effectively none (-100) while
                // evaporation is 0, 20 for evaporation up to 15, otherwise evaporation plus 5;
                // e.g. evaporation 18 gives a minimum of 23, so 22 is dropped.
                double condensationMin = (_summerEvaporationTemperature == 0 ? -100 :
                    (_summerEvaporationTemperature <= 15 ? 20 : _summerEvaporationTemperature + 5));
                if (value >= condensationMin && value <= 65)
                {
                    _summerCondensationTemperature = value; OnPropertyChanged();
                }
            }
        }

        public double SummerEvaporationTemperature
        {
            get { return _summerEvaporationTemperature; }
            set
            {
                // Evaporation is accepted only if the stored condensation already meets the same
                // minimum, so condensation must be set first; with condensation still 0 every
                // evaporation value fails, because the minimum is at least 20.
                double condensationMin = value <= 15 ? 20 : value + 5;
                if (value >= -20 && value <= 20 && _summerCondensationTemperature >= condensationMin)
                {
                    _summerEvaporationTemperature = value; OnPropertyChanged();
                }
            }
        }

        public double WinterCondensationTemperature
        {
            get { return _winterCondensationTemperature; }
            set
            {
                // Uses the same lower bound as SummerCondensationTemperature, derived from the
                // summer evaporation value.
                double condensationMin = (_summerEvaporationTemperature == 0 ? -100 :
                    (_summerEvaporationTemperature <= 15 ? 20 : _summerEvaporationTemperature + 5));
                if (value >= condensationMin && value <= 65)
                {
                    _winterCondensationTemperature = value; OnPropertyChanged();
                }
            }
        }
        public double WinterSubCooling
        { get { return _winterSubCooling; } set { _winterSubCooling = value; OnPropertyChanged(); } }
        public double SummerSuperheating
        { get { return _summerSuperheating; } set { _summerSuperheating = value; OnPropertyChanged(); } }
        public double SummerSubCooling
        { get { return _summerSubCooling; } set { _summerSubCooling = value; OnPropertyChanged(); } }
        public double SupplyAirTemperature
        { 
            get { return _supplyAirTemperature; }
            set { _supplyAirTemperature = value; OnPropertyChanged();
                // Only a nonzero value clears the capacities; setting 0 leaves them as they are.
                // The cleared fields are notified by explicit name, because CallerMemberName would
                // supply this property's name instead.
                if (value != 0)
                {
                    _coolerCapacity = 0; OnPropertyChanged("CoolerCapacity");
                    _coolerCapacityWinter = 0; OnPropertyChanged("CoolerCapacityWinter");
                }
            }
        }
        public double SupplyAirTemperatureWinter
        {
            get { return _supplyAirTemperatureWinter; }
            set { _supplyAirTemperatureWinter = value; OnPropertyChanged();
                if (value != 0)
                {
                    _coolerCapacityWinter = 0; OnPropertyChanged("CoolerCapacityWinter");
                    _coolerCapacity = 0; OnPropertyChanged("CoolerCapacity");
                }
            }
        }
        public double CoolerCapacity
        {
            get { return _coolerCapacity; }
            set { _coolerCapacity = value; OnPropertyChanged();
                // Capacity and supply air temperature are alternative inputs: a nonzero capacity,
                // summer or winter, zeroes both supply air temperatures.
                if (value != 0)
                {
                    _supplyAirTemperature = 0; OnPropertyChanged("SupplyAirTemperature");
                    _supplyAirTemperatureWinter = 0; OnPropertyChanged("SupplyAirTemperatureWinter");
                }
            }

        }
        public double CoolerCapacityWinter
        {
            get { return _coolerCapacityWinter; }
            set { _coolerCapacityWinter = value; OnPropertyChanged();
                if (value != 0)
                {
                    _supplyAirTemperatureWinter = 0; OnPropertyChanged("SupplyAirTemperatureWinter");
                    _supplyAirTemperature = 0; OnPropertyChanged("SupplyAirTemperature");
                }
            }
        }
        public int FluidTypeCooler { get { return _fluidTypeCooler; } set { _fluidTypeCooler = value; OnPropertyChanged();
                // Resetting through the GlycolRatioSummer setter rather than the field makes the
                // reset raise its own notification.
                if (value == 0) GlycolRatioSummer = 0;
            }
        }
        public int RefrigerantType { get { return _refrigerantType; } set { _refrigerantType = value; OnPropertyChanged(); } }
        public double GlycolRatioSummer { get { return _glycolRatioSummer; } set { _glycolRatioSummer = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        /// <summary>
        /// CallerMemberName fills in the calling property's name; setters that update other fields
        /// pass those names as strings.
        /// </summary>
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
