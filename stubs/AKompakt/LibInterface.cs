// Stand-in for the AKompakt library, which can't be had: the search and the full calculation Rendanex calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using AKompakt.Classes;
using AKompakt.Enums;
using AKompakt.Structures;
using Newtonsoft.Json;

namespace AKompakt
{
	/// <summary>
	/// Searches the stand-in unit family (see <see cref="ObrobexAhu"/>) and calculates one unit. The full calculation
	/// works at the flows, pressures, inspection side and filters of the last search.
	/// </summary>
	public class LibInterface
	{
		const int Sizes = 14;
		static readonly string[] KindNames = { "", "Rotary heat exchanger", "Plate heat exchanger", "Supply only", "Counterflow heat exchanger", "Rotor heat pump", "Run-around coil" };

		FlowPressData winter, summer;
		int inspSide;
		FilterClass supplyFilter = FilterClass.Class_2, exhaustFilter = FilterClass.Class_1;

		/// <summary>
		/// Units of the wanted type and heater, in every layout and size, whose flow range holds the duty flow and whose
		/// pressure at it reaches the duty pressure less the reserve (percent, may be negative). Status 4 marks those that
		/// meet it only with the reserve. With an overflow (percent) above 0, units whose nominal flow exceeds the duty
		/// flow by more are left out. Returns the JSON array of two JSON arrays: "ID_Code" names and their data.
		/// </summary>
		/// <param name="ahuType">an AhuType search value, or 0 for rotary, plate and counterflow together</param>
		/// <param name="ahuTypeSecret">not needed here, nor are the other parameters the body does not name</param>
		public string Search(int ahuTypeSecret, int ahuType, int heaterDefault, int heater, int inspSide, int manufacturer, int size,
			int ductCooler, int rotorIndex, bool frostProtection, double compressorTypeRhp, int supplyFilter, int exhaustFilter,
			int winterSupplyFlow, int winterSupplyPress, int winterExhaustFlow, int winterExhaustPress, bool winterIsUsed,
			int summerSupplyFlow, int summerSupplyPress, int summerExhaustFlow, int summerExhaustPress, bool summerIsUsed,
			int reserve, int overflow, bool alwaysCalculate, bool onlyFirst, int month, int year, int fan, bool magiCad)
		{
			winter = new FlowPressData(winterSupplyFlow, winterSupplyPress, winterExhaustFlow, winterExhaustPress, winterIsUsed);
			summer = new FlowPressData(summerSupplyFlow, summerSupplyPress, summerExhaustFlow, summerExhaustPress, summerIsUsed);
			this.inspSide = inspSide;
			this.supplyFilter = (FilterClass)supplyFilter;
			this.exhaustFilter = (FilterClass)exhaustFilter;
			var seasons = new[] { winter, summer }.Where(s => s.IsUsed).DefaultIfEmpty(summer).ToArray();
			int[] kinds = ahuType == 0 ? new[] { (int)AhuType.Rotary, (int)AhuType.Recuperator, (int)AhuType.Counterflow } : new[] { ahuType };
			return List(kinds, heater, seasons, reserve, overflow);
		}

		/// <summary>
		/// Rotary units in every layout for a flow and pressure; the other parameters are not needed here. Returns the
		/// JSON array of two JSON arrays: "ID_Code" names and their data.
		/// </summary>
		public string Search(int manufacturer, int size, int month, int year, int frostProtection, int heater, int cooler, int rotorWave,
			int fan, int sameAirflows, int supplyMinAirflow, int supplyMinPressure, int supplyMaxAirflow, int supplyMaxPressure,
			bool alwaysCalculate, int supplyMinCapacity, int supplyMinCapacityStep, int supplyMaxCapacity, int supplyMaxCapacityStep) =>
			List(new[] { (int)AhuType.Rotary }, heater, new[] { new FlowPressData(supplyMinAirflow, supplyMinPressure, supplyMinAirflow, supplyMinPressure, true) }, 0, 0);

		string List(int[] kinds, int heater, FlowPressData[] seasons, int reserve, int overflow)
		{
			double flow = seasons.Max(s => Math.Max(s.SupplyFlow, s.ExhaustFlow));
			double press = seasons.Max(s => Math.Max(s.SupplyPress, s.ExhaustPress));
			var names = new List<string>();
			var data = new List<string>();
			foreach (int kind in kinds)
			{
				for (int size = 1; size <= Sizes; size++)
				{
					for (int layout = 0; layout < 3; layout++)
					{
						int id = kind * 10000 + heater * 1000 + layout * 100 + size;
						var ahu = new ObrobexAhu(null, null, 0, 0, 0, false, 0, 0, 0, false, id, 0, false, false, false, false);
						double available = ahu.Pressure(flow);
						if (flow < ahu.Nominal / 4 || flow > ahu.MaxFlow || available < press * (1 + reserve / 100.0)
							|| overflow > 0 && ahu.Nominal > flow * (1 + overflow / 100.0))
						{
							continue;
						}
						var (name, entry) = Entry(ahu, id, flow, available >= press ? 0 : 4);
						names.Add(name);
						data.Add(entry);
					}
				}
			}
			return JsonConvert.SerializeObject(new[] { JsonConvert.SerializeObject(names), JsonConvert.SerializeObject(data) });
		}

		/// <summary>The name and data strings that AhuDataFromSearch reads.</summary>
		static (string name, string data) Entry(ObrobexAhu ahu, int id, double flow, int status)
		{
			var c = CultureInfo.InvariantCulture;
			bool rotor = id / 10000 == (int)AhuType.Rotary || id / 10000 == (int)AhuType.RHP;
			double diameter = rotor ? Math.Sqrt(4 * ahu.Nominal / 3600 / 2.5 / Math.PI) : 0;
			// The first three fields are read back here invariantly; MagicCadCharts parses the rest in the current culture.
			string coefficients = string.Join("_", ObrobexAhu.ShutOffPressure, 0, (-ObrobexAhu.ShutOffPressure / ahu.MaxFlow / ahu.MaxFlow).ToString("R", c),
				(40 / ahu.Nominal / ahu.Nominal).ToString("R"), rotor ? "0;30;5" : "0;0;0", diameter.ToString("0.###") + (rotor ? ";1" : ";0"));
			string code = ObrobexAhu.Code(id);
			string description = string.Format(c, "{0}, {1} m³/h nominal, {2:0} Pa at {3:0} m³/h", KindNames[id / 10000], ahu.Nominal, ahu.Pressure(flow), flow);
			return ($"{id}_{code}", string.Join("^", coefficients, status, Math.Round(ahu.MaxFlow), description, Math.Round(ahu.MaxFlow),
				Math.Round(ahu.Nominal / 4), ObrobexAhu.ShutOffPressure + 100, code));
		}

		/// <summary>
		/// Calculates unit ahuId at the last search's duty (at its nominal flow and 200 Pa without a search) and returns the
		/// JSON array of four JSON strings: select data, calculation data, report data and the unit as the search gives it.
		/// An unknown ahuId gives select data with ErrorCode 1.
		/// </summary>
		/// <param name="winterPreheaterTemp">not needed here, nor are the other parameters the body does not name</param>
		public string FullCalculate(double winterOutdoorTemp, double winterOutdoorRh, double winterRoomTemp, double winterRoomRh,
			double winterPreheaterTemp, double winterPreheaterRh, bool winterPreheaterIsUsed, bool winterRecirculation,
			double winterWaterInTemperature, double winterWaterOutTemperature, double winterSetPointTemperature,
			double summerWaterInTemperature, double summerWaterOutTemperature, double summerSetPointTemperature,
			double summerOutdoorTemp, double summerOutdoorRh, double summerRoomTemp, double summerRoomRh,
			double summerPreheaterTemp, double summerPreheaterRh, bool summerRecirculation,
			double summerWaterInTemperatureOrCondensation, double summerWaterOutTemperatureOrEvaporation,
			double winterCondensationTemperature, double winterSubCooling, double summerSubCooling, double summerSuperheating,
			double coolerAirOutParameterValue, int coolerAirOutParameterType,
			double coolerAirOutParameterValueWinter, int coolerAirOutParameterTypeWinter,
			int ductAirCoolerType, double ductAirCoolerInletTemp, double ductAirCoolerInletRh,
			int fluidType, int fluidTypeCoolerOrRefrigerant, double glycolRatioWinter, double glycolRatioSummer, double glycolRatioCooler,
			bool soundAbsorberSupplyInlet, bool soundAbsorberSupplyOutlet, bool soundAbsorberExhaustInlet, bool soundAbsorberExhaustOutlet,
			int valveType, bool ductChangeover, int ahuId, bool oldController, int frostLimit, bool controllerC51,
			double supplyLeakage, double exhaustLeakage, bool bypass, bool recirculation, bool humidifier, bool sameFilters)
		{
			var ahu = new ObrobexAhu(winter, summer, 0, ductAirCoolerType, 0, ductChangeover, inspSide, supplyFilter, exhaustFilter,
				oldController, ahuId, valveType, controllerC51, humidifier, bypass, recirculation);
			int nominal = (int)ahu.Nominal;
			var w = winter ?? new FlowPressData(nominal, 200, nominal, 200, true);
			var s = summer ?? new FlowPressData(nominal, 200, nominal, 200, true);
			ahu.SetFlowPressData(w, s);
			ahu.AhuCalculate(
				new TempHumidData(winterOutdoorTemp, winterOutdoorRh, winterRoomTemp, winterRoomRh, winterPreheaterTemp, winterPreheaterRh,
					winterPreheaterIsUsed, ductChangeover, winterWaterInTemperature, winterWaterOutTemperature, winterSetPointTemperature,
					summerWaterInTemperature, summerWaterOutTemperature, summerSetPointTemperature, winterSetPointTemperature,
					winterCondensationTemperature, winterSubCooling, 0, glycolRatioWinter, glycolRatioSummer, ductAirCoolerInletTemp,
					ductAirCoolerInletRh, soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet,
					fluidType, oldController, 0, 0, coolerAirOutParameterTypeWinter, frostLimit, fluidTypeCoolerOrRefrigerant, valveType),
				new TempHumidData(summerOutdoorTemp, summerOutdoorRh, summerRoomTemp, summerRoomRh, summerPreheaterTemp, summerPreheaterRh,
					false, ductChangeover, summerWaterInTemperatureOrCondensation, summerWaterOutTemperatureOrEvaporation, summerSetPointTemperature,
					summerWaterInTemperature, summerWaterOutTemperature, summerSetPointTemperature, coolerAirOutParameterValue,
					winterCondensationTemperature, summerSubCooling, summerSuperheating, glycolRatioCooler, glycolRatioSummer, ductAirCoolerInletTemp,
					ductAirCoolerInletRh, soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet,
					fluidType, oldController, 0, 0, coolerAirOutParameterType, frostLimit, fluidTypeCoolerOrRefrigerant, valveType));
			Silencers(ahu.CalculationUnitData, soundAbsorberSupplyInlet, soundAbsorberSupplyOutlet, soundAbsorberExhaustInlet, soundAbsorberExhaustOutlet);
			var (name, data) = Entry(ahu, ahu.Id, Math.Max(w.SupplyFlow, w.ExhaustFlow), 0);
			return JsonConvert.SerializeObject(new[]
			{
				JsonConvert.SerializeObject(ahu.SelectUnitData),
				JsonConvert.SerializeObject(ahu.CalculationUnitData),
				JsonConvert.SerializeObject(EcoDesign.Report(ahu, controllerC51)),
				JsonConvert.SerializeObject(new { name, data }),
			});
		}

		/// <summary>Each chosen silencer: its type, a pressure drop growing with the flow, and its accounting code.</summary>
		static void Silencers(CalculationUnitData result, bool supplyInlet, bool supplyOutlet, bool exhaustInlet, bool exhaustOutlet)
		{
			foreach (var (vd, flows) in new[] { (result.WinterVd, result.UnitOperationData.WinterFlowPressData), (result.SummerVd, result.UnitOperationData.SummerFlowPressData) })
			{
				string type(bool used, string position) => used ? "SLU-" + position : "";
				double drop(bool used, double flow) => used ? Math.Round(10 * Math.Pow(flow / 1000, 2), 1) : 0;
				vd.SilencerTypeSupplyInlet = type(supplyInlet, "SI");
				vd.SilencerTypeSupplyOutlet = type(supplyOutlet, "SO");
				vd.SilencerTypeExhaustInlet = type(exhaustInlet, "EI");
				vd.SilencerTypeExhaustOutlet = type(exhaustOutlet, "EO");
				vd.SilencerSupplyInletPressure = drop(supplyInlet, flows.SupplyFlow);
				vd.SilencerSupplyOutletPressure = drop(supplyOutlet, flows.SupplyFlow);
				vd.SilencerExhaustInletPressure = drop(exhaustInlet, flows.ExhaustFlow);
				vd.SilencerExhaustOutletPressure = drop(exhaustOutlet, flows.ExhaustFlow);
				vd.SilencerSupplyInletAccountingCode = supplyInlet ? "SLU01" : "";
				vd.SilencerSupplyOutletAccountingCode = supplyOutlet ? "SLU02" : "";
				vd.SilencerExhaustInletAccountingCode = exhaustInlet ? "SLU03" : "";
				vd.SilencerExhaustOutletAccountingCode = exhaustOutlet ? "SLU04" : "";
			}
		}
	}
}
