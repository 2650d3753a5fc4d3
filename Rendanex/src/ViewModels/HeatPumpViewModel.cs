/*
 * Holds heat pump selection inputs for binding: the compressor choice, the list of available
 * compressor values and its count, an auto-calculation flag, set-point temperatures and a
 * searching flag. Every setter that stores a value raises PropertyChanged. Only the winter set
 * point is validated; the others store whatever they are given.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Rendanex.ViewModels
{
    public class HeatPumpViewModel : INotifyPropertyChanged
    {
        private double _compressorType;
        private int _compressorTypesNumber;
        private List<double> _compressorTypesList;
        private bool _autoCalculationSelected;
        private double _winterSetPointTemperature;
        private double _summerSetPointTemperature;
        private bool _isSearching;

        public double CompressorType { get { return _compressorType; } set { _compressorType = value; OnPropertyChanged(); } }
        public int CompressorTypesNumber { get { return _compressorTypesNumber; } set { _compressorTypesNumber = value; OnPropertyChanged(); } }
        /// <summary>
        /// Only replacing the list raises a change; adding to or removing from the same List
        /// instance notifies nothing, since List&lt;T&gt; has no change events.
        /// </summary>
        public List<Double> CompressorTypesList { get { return _compressorTypesList; } set { _compressorTypesList = value; OnPropertyChanged(); } }
        public bool AutoCalculationSelected { get { return _autoCalculationSelected; } set { _autoCalculationSelected = value; OnPropertyChanged(); } }
        public double WinterSetPointTemperature
        {
            get { return _winterSetPointTemperature; }
            set
            {
                // Values above 40 are dropped without a notification; there is no lower bound, so
                // negative set points are accepted.
                if (value <= 40) 
                { 
                    _winterSetPointTemperature = value; 
                    OnPropertyChanged();
                }

            }
        }
        public double SummerSetPointTemperature { get { return _summerSetPointTemperature; } set { _summerSetPointTemperature = value; OnPropertyChanged(); } }
        public bool IsSearching
        {
            get { return _isSearching; }
            set { _isSearching = value; OnPropertyChanged(); } 
        }
        public event PropertyChangedEventHandler? PropertyChanged;
        protected void OnPropertyChanged([CallerMemberName] string? propertyName = null)
        {
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
