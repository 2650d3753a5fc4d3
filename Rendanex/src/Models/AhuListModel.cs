/*
 * Searches the unit catalogue through a library instance that is created lazily, and publishes the
 * filtered results to AhuListView.dataContext. GetLibAsync starts the construction on first use,
 * and later callers get the same task, which AhuCalculationDataModel also awaits. SearchAsync
 * turns the current view choices and settings into search arguments. It keeps only names whose
 * orientation and type markers match. It then keeps the current selection if it is still listed,
 * or moves to the first result.
 */
using AKompakt;
using AKompakt.Enums;
using AKompakt.Structures;
using Rendanex.Helpers;
using Rendanex.Views;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Rendanex.Models
{
	public class AhuListModel
	{
		/// <summary>
		/// Cached for the life of the process. If construction throws, the faulted task stays
		/// cached and every await rethrows the error.
		/// </summary>
		internal static Task<LibInterface> LibTask { get; private set; }

		internal static void StartLibInit()
		{
			if (LibTask == null)
			{
				LibTask = Task.Run(() => new LibInterface());
			}
		}

		internal static Task<LibInterface> GetLibAsync()
		{
            StartLibInit();

			return LibTask;
		}

		/// <summary>
		/// True when any enabled orientation finds one of its markers in the name, for example
		/// horizontal with X-UH-1. With no orientation enabled, no name passes.
		/// </summary>
		private static bool CheckAhuVersion(bool horizontal, bool vertical, bool falseCeiling, string name)
		{
			if (horizontal)
			{
				if (name.Contains("-H-") || name.Contains("-UH-"))
				{
					return true;
				}
			}

			if (vertical)
			{
				if (name.Contains("-V-") || name.Contains("-UV-") || name.Contains("-VSO-"))
				{
					return true;
				}
			}

			if (falseCeiling)
			{
				if (name.Contains("-F-") || name.Contains("-FS-") || name.Contains("-FSA-"))
				{
					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Supply-only or heat-pump choices accept every name. Otherwise a name passes when any
		/// checked type finds its marker. Counterflow names pass only with option 0 and no -ER in
		/// the name, or with option 1 and -ER; any other option rejects them.
		/// </summary>
		private static bool CheckAhuType(string name)
		{
			if (TypeSelectionView.dataContext.AhuTypeValueOtk || TypeSelectionView.dataContext.AhuTypeValueRhp)
			{
				return true;
			}
			if (TypeSelectionView.dataContext.AhuTypeValueRego && name.Contains("-R-"))
			{
				return true;
			}
			if (TypeSelectionView.dataContext.AhuTypeValueRecu)
			{
				if (name.Contains("-P-") || name.Contains("-PP-"))
				{
					return true;
				}
			}
			if (TypeSelectionView.dataContext.AhuTypeValueCf && name.Contains("-CF-"))
			{
				if (MainParametersView.dataContext.CounterflowOptions == 0 && !name.Contains("-ER"))
				{
					return true;
				}
				else if (MainParametersView.dataContext.CounterflowOptions == 1 && name.Contains("-ER"))
				{
					return true;
				}
			}

			return false;
		}

		internal static async Task SearchAsync()
		{
			var lib = await GetLibAsync().ConfigureAwait(false);

			double compressorTypeRHP = 0;

			int ahuInspSide = (int)MainParametersView.dataContext.AhuInspSide;
			// 0 when the slaptas setting or the heat-pump type is on, otherwise 2.
			int ahutypesecret = Properties.Settings.Default.slaptas || TypeSelectionView.dataContext.AhuTypeValueRhp ? 0 : 2;
			int reserve = Properties.Settings.Default.Reserve;
			int overflow = Properties.Settings.Default.Overflow;

			// An overflow setting of exactly 100 is sent as 0.
			if (overflow == 100)
				overflow = 0;

			int rotorIndex = RotorWaveHelper.GetRotorWave(MainParametersView.dataContext.RotorWave, MainParametersView.dataContext.RotorOptions);

			// The first checked heater wins, in the order electric, water, none, DX. With none
			// checked, Default is sent.
			int heater = TypeSelectionView.dataContext.HeaterElectric ?
				(int)AhuHeater.Electric :
				TypeSelectionView.dataContext.HeaterWater ?
					(int)AhuHeater.Water :
					TypeSelectionView.dataContext.HeaterNone ?
						(int)AhuHeater.None :
						TypeSelectionView.dataContext.HeaterDx ?
							(int)AhuHeater.Dx :
							(int)AhuHeater.Default;

			int ahuType = 0;

			// Supply-only forces the inspection side to Right. Heat pump sends a compressor type
			// only when automatic calculation is off. Two or more of rotary, recuperator and
			// counterflow give type 0, and a single one maps to its own type.
			if (TypeSelectionView.dataContext.AhuTypeValueOtk)
			{
				ahuType = (int)AhuType.Supply;
				ahuInspSide = (int)AhuInspSide.Right;
			}
			else if (TypeSelectionView.dataContext.AhuTypeValueRhp)
			{
				ahuType = (int)AhuType.RHP;
				if (!HeatPumpView.dataContext.AutoCalculationSelected)
				{
					compressorTypeRHP = HeatPumpView.dataContext.CompressorType;
				}
			}
			//If multiple checked - Eco
			else if ((TypeSelectionView.dataContext.AhuTypeValueRego & TypeSelectionView.dataContext.AhuTypeValueRecu) ||
				(TypeSelectionView.dataContext.AhuTypeValueRego & TypeSelectionView.dataContext.AhuTypeValueCf) ||
				(TypeSelectionView.dataContext.AhuTypeValueRecu & TypeSelectionView.dataContext.AhuTypeValueCf))
			{
				ahuType = 0;
			}
			else if (TypeSelectionView.dataContext.AhuTypeValueRego)
			{
				ahuType = (int)AhuType.Rotary;
			}
			else if (TypeSelectionView.dataContext.AhuTypeValueRecu)
			{
				ahuType = (int)AhuType.Recuperator;
			}
			else if (TypeSelectionView.dataContext.AhuTypeValueCf)
			{
				if (MainParametersView.dataContext.CounterflowOptions == 0)
				{
					ahuType = (int)AhuType.Counterflow;
				}
				else
				{
					ahuType = (int)AhuType.Runaround;
				}
			}

			int ductCooler = 0;

			// Cooler and CO2 take precedence over changeover, which is used only when no duct
			// cooler type matches.
			if (AccessoriesView.dataContext.DuctAirCoolerType == (int)AhuDuctCooler.Cooler)
			{
				ductCooler = (int)AhuType.Cooler;
			}
			else if (AccessoriesView.dataContext.DuctAirCoolerType == (int)AhuDuctCooler.CO2)
			{
				ductCooler = (int)AhuType.Co2Cooler;
			}
			else if (AccessoriesView.dataContext.DuctChangeover)
			{
				ductCooler = (int)AhuType.DuctChangeover;
			}

			// Filter indexes are sent one higher. Each pressure is the sum of two view values; for
			// example, supply 200 plus outdoor 50 sends 250.
			var searchResult = JsonConvert.DeserializeObject<string[]>(
				await Task.Run(() => lib.Search(ahutypesecret,
					ahuType,
					(int)AhuHeater.Default,
					heater,
					ahuInspSide,
					(int)AhuManufacturer.Obrobex,
					0,
					ductCooler,
					rotorIndex,
					false,
					compressorTypeRHP,
					MainParametersView.dataContext.SupplyFilterClass + 1,
					MainParametersView.dataContext.ExhaustFilterClass + 1,
					MainParametersView.dataContext.SummerSupplyFlow,
					MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress,
					MainParametersView.dataContext.SummerExhaustFlow,
					MainParametersView.dataContext.SummerExhaustPress + MainParametersView.dataContext.SummerExtractPress,
					MainParametersView.dataContext.WinterIsUsed,
					MainParametersView.dataContext.SummerSupplyFlow,
					MainParametersView.dataContext.SummerSupplyPress + MainParametersView.dataContext.SummerOutdoorPress,
					MainParametersView.dataContext.SummerExhaustFlow,
					MainParametersView.dataContext.SummerExhaustPress + MainParametersView.dataContext.SummerExtractPress,
					MainParametersView.dataContext.SummerIsUsed,
					reserve,
					overflow,
					true,
					false,
					0,
					0,
					0,
					false))
				.ConfigureAwait(false));

			var goodAhus = new List<AhuDataFromSearch>();

			if (searchResult != null)
			{
				// Names and data are parallel arrays matched by index.
				var AhuNames = JsonConvert.DeserializeObject<string[]>(searchResult[0]);
				var AhuData = JsonConvert.DeserializeObject<string[]>(searchResult[1]);

				for (int i = 0; i < AhuNames.Length; i++)
				{
					if (CheckAhuVersion(TypeSelectionView.dataContext.AhuHorizontal,
						TypeSelectionView.dataContext.AhuVertical,
						TypeSelectionView.dataContext.AhuFalseCeiling,
						AhuNames[i]) &&
						CheckAhuType(AhuNames[i]))
					{
						goodAhus.Add(new AhuDataFromSearch(AhuNames[i], AhuData[i], 0, false));
					}
				}
			}

			// Both properties receive the same list instance.
			AhuListView.dataContext.GoodAhus = goodAhus;
			AhuListView.dataContext.GoodAhusSmallList = goodAhus;

			// The selection stays only if the new list contains it. Otherwise it becomes the first
			// match, or null when no name passed.
			if (!AhuListView.dataContext.GoodAhus.Contains(AhuListView.dataContext.SelectedAhu))
			{
				AhuListView.dataContext.SelectedAhu = AhuListView.dataContext.GoodAhus.FirstOrDefault();
			}
		}
	}
}
