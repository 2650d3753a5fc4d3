/*
 * Keeps the unit-type, mounting and heater choices and the rules that tie them together. The
 * setters call one another: each stores its own field and raises PropertyChanged before clearing
 * or setting the others, so those nested calls pass their at-least-one guard. Choosing Recu, Otk
 * or Rhp also fixes the mounting, and Rhp also fixes the heater. Otk, Rhp and the water heater
 * write into the accessories and main-parameters view models reached through
 * MainWindow.dataContext, which must already exist when those branches run.
 */
using AKompakt.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Windows;

namespace Rendanex.ViewModels
{
    /// <summary>
    /// Radio-like groups built from booleans: each setter refuses to clear its flag when no other
    /// flag in the group is set, so at least one unit type, one mounting and one heater always stay
    /// chosen.
    /// Choosing a heater clears the other three, so exactly one heater is chosen.
    /// </summary>
    public class TypeSelectionViewModel : INotifyPropertyChanged
    {
        bool _ahuTypeValueRego;
        public bool AhuTypeValueRego
        {
            get { return _ahuTypeValueRego; }
            set
            {
                // Refused only when clearing the last set type. For example, with Rego alone set,
                // assigning false changes nothing and raises no PropertyChanged, so a bound
                // control is not told to re-read the value.
                if (AhuTypeValueRecu | AhuTypeValueOtk | AhuTypeValueCf | AhuTypeValueRhp | value)
                {
                    _ahuTypeValueRego = value;
                    OnPropertyChanged("AhuTypeValueRego");

                    // Rego may stay combined with Recu and Cf; only Otk and Rhp are cleared.
                    if (value)
                    {
                        AhuTypeValueOtk = false;
                        AhuTypeValueRhp = false;
                    }
                }
            }
        }

        bool _ahuTypeValueRecu;
        public bool AhuTypeValueRecu
        {
            get { return _ahuTypeValueRecu; }
            set
            {
                if (AhuTypeValueRego | AhuTypeValueOtk | AhuTypeValueCf | AhuTypeValueRhp | value)
                {
                    _ahuTypeValueRecu = value;
                    OnPropertyChanged("AhuTypeValueRecu");

                    if (value)
                    {
                        AhuTypeValueOtk = false;
                        AhuTypeValueRhp = false;
                        // Horizontal is set before FalseCeiling is cleared, so the FalseCeiling
                        // guard sees another mounting and accepts false.
                        AhuHorizontal = true;

                        // With the slaptas setting on, a false ceiling chosen earlier stays set
                        // next to horizontal.
                        if(!Rendanex.Properties.Settings.Default.slaptas)
                            AhuFalseCeiling = false;
                    }
                }
            }
        }

        bool _ahuTypeValueOtk;
        public bool AhuTypeValueOtk
        {
            get { return _ahuTypeValueOtk; }
            set
            {
                if (AhuTypeValueRego | AhuTypeValueRecu | AhuTypeValueCf | AhuTypeValueRhp | value)
                {
                    _ahuTypeValueOtk = value;
                    OnPropertyChanged("AhuTypeValueOtk");

                    // Otk is exclusive: the four other types are cleared and the mounting becomes
                    // false ceiling alone. FalseCeiling is set first, so clearing Horizontal and
                    // Vertical passes their guards.
                    if (value)
                    {
                        AhuTypeValueRego = false;
                        AhuTypeValueRecu = false;
                        AhuTypeValueCf = false;
                        AhuTypeValueRhp = false;
                        AhuFalseCeiling = true;
                        AhuHorizontal = false;
                        AhuVertical = false;
                        // Needs MainWindow.dataContext and its AccessoriesViewModel to be
                        // non-null.
                        MainWindow.dataContext.AccessoriesViewModel.DuctChangeover = false;
                    }
                }
            }
        }

        bool _ahuTypeValueCf;
        public bool AhuTypeValueCf
        {
            get { return _ahuTypeValueCf; }
            set
            {
                if (AhuTypeValueRego | AhuTypeValueRecu | AhuTypeValueOtk | AhuTypeValueRhp | value)
                {
                    _ahuTypeValueCf = value;
                    OnPropertyChanged("AhuTypeValueCf");

                    // Like Rego, Cf can share the selection with Rego and Recu.
                    if (value)
                    {
                        AhuTypeValueOtk = false;
                        AhuTypeValueRhp = false;
                    }
                }
            }
        }

        bool _ahuTypeValueRhp;
        public bool AhuTypeValueRhp
        {
            get { return _ahuTypeValueRhp; }
            set
            {
                if (AhuTypeValueRego | AhuTypeValueRecu | AhuTypeValueOtk | AhuTypeValueCf | value)
                {
                    _ahuTypeValueRhp = value;
                    OnPropertyChanged("AhuTypeValueRhp");

                    // Order matters here: Horizontal is set before FalseCeiling is cleared, and
                    // HeaterElectric before HeaterWater is cleared, so each clearing passes its
                    // guard. Clearing HeaterWater sets the 3-point valve through its own setter,
                    // so ValveType is written twice. Vertical is not touched, so an earlier
                    // vertical choice stays set next to horizontal.
                    if (value)
                    {
                        AhuTypeValueRego = false;
                        AhuTypeValueRecu = false;
                        AhuTypeValueCf = false;
                        AhuTypeValueOtk = false;
                        AhuHorizontal = true;
                        HeaterElectric = true;
                        AhuFalseCeiling = false;
                        HeaterWater = false;
                        MainWindow.dataContext.AccessoriesViewModel.ValveType = AhuValveType._3point;
                        MainWindow.dataContext.AccessoriesViewModel.DuctAirCoolerType = 0;
                        MainWindow.dataContext.AccessoriesViewModel.DuctChangeover = false;
                        MainWindow.dataContext.MainParametersViewModel.RotorOptions = 1;
                    }
                }
            }
        }

        bool _ahuHorizontal;
        public bool AhuHorizontal
        {
            get { return _ahuHorizontal; }
            set
            {
                // Mountings are not exclusive: the guard only stops the last chosen one from being
                // cleared, so horizontal, vertical and false ceiling can all be set together.
                if (AhuVertical | AhuFalseCeiling | value)
                {
                    _ahuHorizontal = value;
                    OnPropertyChanged("AhuHorizontal");
                }
            }
        }

        bool _ahuVertical;
        public bool AhuVertical
        {
            get { return _ahuVertical; }
            set
            {
                if (AhuHorizontal | AhuFalseCeiling | value)
                {
                    _ahuVertical = value;
                    OnPropertyChanged("AhuVertical");
                }
            }
        }

        bool _ahuFalseCeiling;
        public bool AhuFalseCeiling
        {
            get { return _ahuFalseCeiling; }
            set
            {
                if (AhuVertical | AhuHorizontal | value)
                {
                    _ahuFalseCeiling = value;
                    OnPropertyChanged("AhuFalseCeiling");
                }
                else if (AhuTypeValueRecu |AhuTypeValueRhp )
                {
                    // Unlike Horizontal and Vertical, clearing the last mounting under Recu or Rhp
                    // is not simply refused. For example, with Recu and false ceiling alone
                    // (possible with slaptas on), assigning false fails the guard; this branch
                    // then sets Horizontal and calls the setter again, which now passes and clears
                    // the flag.
                    AhuHorizontal = true;
                    AhuFalseCeiling = false;
                }
            }
        }

        bool _heaterElectric;
        public bool HeaterElectric
        {
            get { return _heaterElectric; }
            set
            {
                // With no heater chosen, as at start-up, assigning true always passes, since value
                // alone satisfies the guard.
                if (HeaterWater | HeaterNone | HeaterDx | value)
                {
                    _heaterElectric = value;
                    OnPropertyChanged("HeaterElectric");

                    // Water is cleared only when set: clearing it resets the valve type, and at
                    // start-up the accessories view model does not exist yet.
                    if (value)
                    {
                        if (HeaterWater)
                            HeaterWater = false;
                        HeaterNone = false;
                        HeaterDx = false;
                    }
                }
            }
        }

        bool _heaterWater;
        public bool HeaterWater
        {
            get { return _heaterWater; }
            set
            {
                if (HeaterElectric | HeaterNone | HeaterDx | value)
                {
                    _heaterWater = value;
                    OnPropertyChanged("HeaterWater");

                    // Clearing water, or any accepted change while Rhp is chosen, resets the valve
                    // type to 3-point; setting water under Rhp is allowed but keeps the 3-point
                    // valve.
                    if (!value | AhuTypeValueRhp)
                        MainWindow.dataContext.AccessoriesViewModel.ValveType = AhuValveType._3point;

                    if (value)
                    {
                        HeaterElectric = false;
                        HeaterNone = false;
                        HeaterDx = false;
                    }
                }
                else if(AhuTypeValueRhp)
                {
                    // Under Rhp, clearing water as the last heater falls back to electric;
                    // HeaterElectric is set first so the repeated call passes the guard. Without
                    // Rhp the assignment is refused.
                    HeaterElectric = true;
                    HeaterWater = false;
                }
            }
        }

        bool _heaterNone;
        public bool HeaterNone
        {
            get { return _heaterNone; }
            set
            {
                if (HeaterElectric | HeaterWater | HeaterDx | value)
                {
                    _heaterNone = value;
                    OnPropertyChanged("HeaterNone");

                    // Water only when set, as in HeaterElectric.
                    if (value)
                    {
                        if (HeaterWater)
                            HeaterWater = false;
                        HeaterElectric = false;
                        HeaterDx = false;
                    }
                }
            }
        }

        bool _heaterDx;
        public bool HeaterDx
        {
            get { return _heaterDx; }
            set
            {
                if (HeaterElectric | HeaterNone | HeaterWater | value)
                {
                    _heaterDx = value;
                    OnPropertyChanged("HeaterDx");

                    // Water only when set, as in HeaterElectric.
                    if (value)
                    {
                        if (HeaterWater)
                            HeaterWater = false;
                        HeaterElectric = false;
                        HeaterNone = false;
                    }
                }
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;
        private void OnPropertyChanged([CallerMemberName]string propertyName = null)
        {
            // Raised only from accepted assignments; nested setter calls raise one event each, so
            // choosing Rhp fires a burst of notifications.
            PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
