/*
 * Holds accessory selections for a bindable view and raises PropertyChanged after each accepted
 * change. The sound absorber flags take any value, while valve type and duct air cooler type are
 * checked against state read from the static TypeSelectionView.dataContext and
 * MainWindow.dataContext. When a needed context is null, only Pneumatic or cooler type 0 is
 * accepted.
 */
using AKompakt.Enums;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using Rendanex.Views;

namespace Rendanex.ViewModels;

public class AccessoriesViewModel : INotifyPropertyChanged
{
	private bool _soundAbsorberSupplyInlet;
	private bool _soundAbsorberSupplyOutlet;
	private bool _soundAbsorberExhaustInlet;
	private bool _soundAbsorberExhaustOutlet;
	private AhuValveType _valveType;
	private int _ductAirCoolerType;
	private bool _ductChangeover;

	public bool SoundAbsorberSupplyInlet
	{
		get => _soundAbsorberSupplyInlet;
		set
		{
			_soundAbsorberSupplyInlet = value;
			OnPropertyChanged();
		}
			
	}

	public bool SoundAbsorberSupplyOutlet
	{
		get => _soundAbsorberSupplyOutlet;
		set
		{
			_soundAbsorberSupplyOutlet = value;
			OnPropertyChanged();
		}
	}
	public bool SoundAbsorberExhaustInlet
	{
		get => _soundAbsorberExhaustInlet;
		set
		{
			_soundAbsorberExhaustInlet = value;
			OnPropertyChanged();
		}
	}
	public bool SoundAbsorberExhaustOutlet
	{
		get => _soundAbsorberExhaustOutlet;
		set
		{
			_soundAbsorberExhaustOutlet = value;
			OnPropertyChanged();
		}
	}

	public AhuValveType ValveType
	{
		get => _valveType;
		set
		{
			var tView = TypeSelectionView.dataContext;

			if (tView == null)
			{
				if (value is AhuValveType.Pneumatic)
				{
					_valveType = value;
					OnPropertyChanged();
				}

				return;
			}

			// A non-Pneumatic value needs HeaterWater and is still refused when AhuTypeValueRhp is
			// set; a refused value leaves the field unchanged and raises no notification.
			if (tView.HeaterWater || !tView.HeaterWater && value is AhuValveType.Pneumatic)
			{
				if (tView.AhuTypeValueRhp && value is not AhuValveType.Pneumatic)
					return;

				_valveType = value;
				OnPropertyChanged();
			}
		}

	}

	public int DuctAirCoolerType
	{
		get => _ductAirCoolerType;
		set
		{
			var mView = MainWindow.dataContext?.MainParametersViewModel;
			var tView = TypeSelectionView.dataContext;

			if (mView == null || tView == null)
			{
				if (value == 0)
				{
					_ductAirCoolerType = value;
					OnPropertyChanged();
				}

				return;
			}

			// Nonzero types need SummerIsUsed and are refused under AhuTypeValueRhp or while
			// DuctChangeover is on, so 0 always succeeds.
			if (mView.SummerIsUsed || !mView.SummerIsUsed && value == 0)
			{
				if (tView.AhuTypeValueRhp && value != 0)
					return;

				if (DuctChangeover && value != 0)
					return;

				_ductAirCoolerType = value;
				OnPropertyChanged();
			}
		}
	}

	public bool DuctChangeover
	{
		get => _ductChangeover;
		set
		{
			_ductChangeover = value;
			OnPropertyChanged();

			// Runs after the changeover notification, so listeners see DuctChangeover change first
			// and then DuctAirCoolerType reset to 0.
			if (value) DuctAirCoolerType = 0;
		}
	}

	public event PropertyChangedEventHandler? PropertyChanged;

	private void OnPropertyChanged([CallerMemberName] string? propertyName = null)
	{
		PropertyChanged?.Invoke(this, new PropertyChangedEventArgs(propertyName));
	}
}
