/*
 * Holds the heater section's water temperatures, set points, fluid type and glycol ratios for
 * binding. The water temperature setters accept a value only inside a fixed range, and only if it
 * keeps the required gap to its paired inlet or outlet field; anything else is ignored without a
 * notification. Because all fields start at 0, the winter inlet has to be set before the winter
 * outlet, whereas the summer pair treats a 0 outlet as unset. Selecting fluid type 0 zeroes both
 * glycol ratios.
 */
using System.ComponentModel;
using System.Runtime.CompilerServices;

namespace Rendanex.ViewModels
{
    public class HeaterViewModel : INotifyPropertyChanged
    {
        private bool _isFocused;
        private double _winterWaterInTemperature;

        private double _winterWaterOutTemperature;

        private double _summerWaterInTemperature;

        private double _summerWaterOutTemperature;

        private double _winterSetPointTemperature;
        private double _summerSetPointTemperature;
        private int _fluidType;
        private double _glycolRatioWinter;
        private double _glycolRatioSummer;
        private bool _isSearching;


        //property for searching
        public bool IsFocused
        {
            get { return _isFocused; }
            set { _isFocused = value; OnPropertyChanged(); }
        }

        public double WinterWaterInTemperature
        {
            get { return _winterWaterInTemperature; }
            set
            {
                // The inlet must be 35–130 and at least 5 above the stored outlet; with outlet 50
                // it accepts 55–130, so lowering it to 52 is rejected.
                if (value >= 35 && value <= 130 && value >= _winterWaterOutTemperature + 5)
                {
                    _winterWaterInTemperature = value;
                    OnPropertyChanged();
                }
            }
        }

        public double WinterWaterOutTemperature
        {
            get { return _winterWaterOutTemperature; }
            set
            {
                // The outlet must be 25–90 and at least 5 below the stored inlet; while the inlet
                // is still 0 the limit is -5, so every outlet is rejected until an inlet is set.
                // With inlet 70 the outlet accepts 25–65.
                if (value >= 25 && value <= 90 && value <= _winterWaterInTemperature - 5)
                {
                    _winterWaterOutTemperature = value;
                    OnPropertyChanged();
                }
            }
        }

        public double WinterSetPointTemperature
        {
            get { return _winterSetPointTemperature; }
            set
            {
                // Set points above 40 are dropped; there is no lower bound.
                if (value <= 40) 
                { 
                    _winterSetPointTemperature = value; 
                    OnPropertyChanged();
                }
            }
        }

        public int FluidType
        {
            get { return _fluidType; }
            set
            {
                _fluidType = value;
                OnPropertyChanged();
                // The resets run through the ratio setters, so each one raises its own
                // notification.
                if (value == 0) { GlycolRatioSummer = 0; GlycolRatioWinter = 0; }
            }
        }
        public double GlycolRatioWinter { get { return _glycolRatioWinter; } set { _glycolRatioWinter = value; OnPropertyChanged(); } }

        public bool IsSearching
        {
            get { return _isSearching; }
            set { _isSearching = value; OnPropertyChanged(); }
        }

        public double SummerWaterInTemperature 
        { 
            get { return _summerWaterInTemperature; }
            set 
            {
                // A 0 outlet counts as unset and is replaced by 100, leaving only the 5–15 range;
                // with outlet 12 the inlet may be at most 9.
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
                // The outlet needs 10–21 and at least 3 above the inlet; inlet 7 allows 10–21,
                // while inlet 15 allows only 18–21.
                if (value >= 10 && value <= 21 && value >= _summerWaterInTemperature + 3)
                {
                    _summerWaterOutTemperature = value; OnPropertyChanged();
                }
            }
        }
        public double SummerSetPointTemperature { get { return _summerSetPointTemperature; } set { _summerSetPointTemperature = value; OnPropertyChanged(); } }

        public double GlycolRatioSummer { get { return _glycolRatioSummer; } set { _glycolRatioSummer = value; OnPropertyChanged(); } }

        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
