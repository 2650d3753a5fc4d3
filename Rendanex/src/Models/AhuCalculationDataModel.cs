/*
 * Runs the full calculation for one unit ID from the values held in the static data contexts of
 * several views. It first derives the cooler, changeover and set point inputs. It then awaits the
 * shared library task, calls FullCalculate on the thread pool and deserializes the returned string
 * array in order onto ProjectDetailsView.dataContext. It stops at the first unaccepted error code,
 * so the later results keep their earlier values.
 */
using AKompakt;
using AKompakt.Enums;
using AKompakt.Structures;
using Rendanex.Views;
using Newtonsoft.Json;
using System.Threading.Tasks;

namespace Rendanex.Models
{
	public class AhuCalculationDataModel
	{
		/// <summary>
		/// Because of ConfigureAwait(false), the code after each await may run on a thread-pool
		/// thread. That includes the writes to ProjectDetailsView.dataContext.
		/// </summary>
		internal static async Task CalculateAhuAsync(int ahuID)
		{
			double winterSetPointTemperature;
			double summerSetPointTemperature;
			double summerWaterInTemperatureOrCondensation = 0;
			double summerWaterOutTemperatureOrEvaporation = 0;
			double coolerAirOutParameterValue = 0;
			double coolerAirOutParameterValueWinter = 0;
			int fluidTypeCoolerOrRefrigerant = 0;
			int coolerAirOutParameterType = 0; //0-T, 1-Q
			int coolerAirOutParameterTypeWinter = 0; //0-T, 1-Q
			bool oldController = false;

			// A water cooler sends its fluid and water temperatures. A CO2 cooler sends its
			// refrigerant and its condensation and evaporation temperatures in the same slots. Any
			// other type leaves all three at 0.
			switch ((AhuDuctCooler)AccessoriesView.dataContext.DuctAirCoolerType)
			{
				case AhuDuctCooler.Cooler:
					fluidTypeCoolerOrRefrigerant = CoolerView.dataContext.FluidTypeCooler;
					summerWaterInTemperatureOrCondensation = CoolerView.dataContext.SummerWaterInTemperature;
					summerWaterOutTemperatureOrEvaporation = CoolerView.dataContext.SummerWaterOutTemperature;
					break;
				case AhuDuctCooler.CO2:
					fluidTypeCoolerOrRefrigerant = CoolerView.dataContext.RefrigerantType;
					summerWaterInTemperatureOrCondensation = CoolerView.dataContext.SummerCondensationTemperature;
					summerWaterOutTemperatureOrEvaporation = CoolerView.dataContext.SummerEvaporationTemperature;
					break;
			}

			// A supply temperature above 0 is sent as a temperature with type 0. Otherwise the
			// capacity is sent with type 1; for example, temperature 0 and capacity 5 send 5 with
			// type 1.
			if (CoolerView.dataContext.SupplyAirTemperature > 0)
			{
				coolerAirOutParameterValue = CoolerView.dataContext.SupplyAirTemperature;
			}
			else
			{
				coolerAirOutParameterValue = CoolerView.dataContext.CoolerCapacity;
				coolerAirOutParameterType = 1;
			}

			// Changeover overrides the summer cooler target with the heater's summer set point,
			// which goes out as a temperature (type 0) whatever was chosen above.
			if (AccessoriesView.dataContext.DuctChangeover == true)
			{
				coolerAirOutParameterValue = HeaterView.dataContext.SummerSetPointTemperature;
				coolerAirOutParameterType = 0;
			}

			// Winter follows the same temperature-or-capacity rule, and changeover does not affect
			// it.
			if (CoolerView.dataContext.SupplyAirTemperatureWinter > 0)
			{
				coolerAirOutParameterValueWinter = CoolerView.dataContext.SupplyAirTemperatureWinter;
			}
			else
			{
				coolerAirOutParameterValueWinter = CoolerView.dataContext.CoolerCapacityWinter;
				coolerAirOutParameterTypeWinter = 1;
			}

			if (TypeSelectionView.dataContext.AhuTypeValueRhp) //If it's RHP then it is taken from Heat pump view.
			{
				winterSetPointTemperature = HeatPumpView.dataContext.WinterSetPointTemperature;
				summerSetPointTemperature = HeatPumpView.dataContext.SummerSetPointTemperature;
			}
			else
			{
				winterSetPointTemperature = HeaterView.dataContext.WinterSetPointTemperature;
				summerSetPointTemperature = HeaterView.dataContext.SummerSetPointTemperature;
			}


			// Awaits the shared library instance, which may still be initializing.
			var lib = await AhuListModel.GetLibAsync().ConfigureAwait(false);

			// The result is a JSON string array whose items are themselves JSON: selection data,
			// calculation data, report data and search data, read by index below.
			var calculations = JsonConvert.DeserializeObject<string[]>(
				await Task.Run(() => lib.FullCalculate(MainParametersView.dataContext.WinterOutdoorTemp,
					MainParametersView.dataContext.WinterOutdoorRH,
					MainParametersView.dataContext.WinterRoomTemp,
					MainParametersView.dataContext.WinterRoomRH,
					0 ,
					0,
					false,
					false,
					HeaterView.dataContext.WinterWaterInTemperature,
					HeaterView.dataContext.WinterWaterOutTemperature,
					winterSetPointTemperature,
					HeaterView.dataContext.SummerWaterInTemperature,
					HeaterView.dataContext.SummerWaterOutTemperature,
					summerSetPointTemperature,
					MainParametersView.dataContext.SummerOutdoorTemp,
					MainParametersView.dataContext.SummerOutdoorRH,
					MainParametersView.dataContext.SummerRoomTemp,
					MainParametersView.dataContext.SummerRoomRH,
					0,
					0,
					false,
					summerWaterInTemperatureOrCondensation,
					summerWaterOutTemperatureOrEvaporation,
					CoolerView.dataContext.WinterCondensationTemperature,
					CoolerView.dataContext.WinterSubCooling,
					CoolerView.dataContext.SummerSubCooling,
					CoolerView.dataContext.SummerSuperheating,
					coolerAirOutParameterValue,
					coolerAirOutParameterType,
					coolerAirOutParameterValueWinter,
					coolerAirOutParameterTypeWinter,
					AccessoriesView.dataContext.DuctAirCoolerType,
					CoolerView.dataContext.DuctAirCoolerInletTemp,
					CoolerView.dataContext.DuctAirCoolerInletRH,
					HeaterView.dataContext.FluidType,
					fluidTypeCoolerOrRefrigerant,
					HeaterView.dataContext.GlycolRatioWinter,
					HeaterView.dataContext.GlycolRatioSummer,
					CoolerView.dataContext.GlycolRatioSummer,
					AccessoriesView.dataContext.SoundAbsorberSupplyInlet,
					AccessoriesView.dataContext.SoundAbsorberSupplyOutlet,
					AccessoriesView.dataContext.SoundAbsorberExhaustInlet,
					AccessoriesView.dataContext.SoundAbsorberExhaustOutlet,
					(int)AccessoriesView.dataContext.ValveType,
                    AccessoriesView.dataContext.DuctChangeover,
					ahuID,
					oldController,
					30,
                    AhuListView.dataContext.IsCheckedControllerC51,
                    0d,
                    0d,
                    false,
                    false,
					false,
					false)).ConfigureAwait(false));

            ProjectDetailsView.dataContext.SelectUnitData = JsonConvert.DeserializeObject<SelectUnitData>(calculations[0]);

			// Any non-zero selection error ends the method with only SelectUnitData replaced.
			if (ProjectDetailsView.dataContext.SelectUnitData.ErrorCode != 0)
				return;

			ProjectDetailsView.dataContext.CalculationUnitData = JsonConvert.DeserializeObject<CalculationUnitData>(calculations[1]);

			// Calculation error codes 0, 2 and 447 let the report and search data be read. Any
			// other code ends the method here.
			if (ProjectDetailsView.dataContext.CalculationUnitData.ErrorCode != 0 && ProjectDetailsView.dataContext.CalculationUnitData.ErrorCode != 2 && ProjectDetailsView.dataContext.CalculationUnitData.ErrorCode != 447)
				return;

			// The report type depends on the selected class: KompaktSpecificData for the class
			// tested here, and RendanexSpecificData for all others. Both are stored in ReportData.
			if (ProjectDetailsView.dataContext.SelectUnitData.AhuOptionsData.AhuClass == AhuClass.Obrobex)
			{
                ProjectDetailsView.dataContext.ReportData = JsonConvert.DeserializeObject<KompaktSpecificData>(calculations[2]);
			}
			else
			{
                ProjectDetailsView.dataContext.ReportData = JsonConvert.DeserializeObject<RendanexSpecificData>(calculations[2]);
			}

            ProjectDetailsView.dataContext.SearchData = JsonConvert.DeserializeObject<AhuDataFromSearch>(calculations[3]);
		}
	}
}
