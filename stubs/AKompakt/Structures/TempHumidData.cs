// Stand-in for the AKompakt library, which can't be had: the working points of one season.
namespace AKompakt.Structures
{
	/// <summary>Flows in m³/h, external pressures in Pa.</summary>
	public class FlowPressData
	{
		public FlowPressData(int supplyFlow, int supplyPress, int exhaustFlow, int exhaustPress, bool isUsed)
		{
			SupplyFlow = supplyFlow;
			SupplyPress = supplyPress;
			ExhaustFlow = exhaustFlow;
			ExhaustPress = exhaustPress;
			IsUsed = isUsed;
		}

		public int SupplyFlow { get; set; }
		public int SupplyPress { get; set; }
		public int ExhaustFlow { get; set; }
		public int ExhaustPress { get; set; }
		public bool IsUsed { get; set; }
	}

	/// <summary>
	/// Air and coil conditions of one season (°C, %). The parameters that share a property's name fill it;
	/// the deserialiser calls the same constructor.
	/// </summary>
	public class TempHumidData
	{
		public TempHumidData(double outdoorTemp, double outdoorRh, double roomTemp, double roomRh,
			double preheaterTemp, double preheaterRh, bool preheaterIsUsed, bool ductChangeoverDHCW,
			double coilTempIn, double coilTempOut, double setPointTemp,
			double summerWaterInTemperatureChangeOver, double summerWaterOutTemperatureChangeOver, double summerSetPointTemp,
			double airOutParameterValue, double winterCondensationTemperature, double subCooling, double superheating,
			double glycolRatio, double glycolRatioSummerChangeOver, double ductAirCoolerInletTemp, double ductAirCoolerInletRh,
			bool soundAbsorberSupplyInlet, bool soundAbsorberSupplyOutlet, bool soundAbsorberExhaustInlet, bool soundAbsorberExhaustOutlet,
			int fluidType, bool oldController, double maxFluidTemperature, double minFluidTemperature,
			double airOutParameterType, double frostLimit, double fluidTypeCoolerOrRefrigerant, double ppuValveType)
		{
			OutdoorTemp = outdoorTemp;
			OutdoorRh = outdoorRh;
			RoomTemp = roomTemp;
			RoomRh = roomRh;
			PreheaterIsUsed = preheaterIsUsed;
			DuctChangeoverDHCW = ductChangeoverDHCW;
			CoilTempIn = coilTempIn;
			CoilTempOut = coilTempOut;
			SetPointTemp = setPointTemp;
			SummerWaterInTemperatureChangeOver = summerWaterInTemperatureChangeOver;
			SummerWaterOutTemperatureChangeOver = summerWaterOutTemperatureChangeOver;
			AirOutParameterValue = airOutParameterValue;
			WinterCondensationTemperature = winterCondensationTemperature;
			SubCooling = subCooling;
			Superheating = superheating;
			GlycolRatio = glycolRatio;
			GlycolRatioSummerChangeOver = glycolRatioSummerChangeOver;
			DuctAirCoolerInletTemp = ductAirCoolerInletTemp;
			DuctAirCoolerInletRh = ductAirCoolerInletRh;
			FluidType = fluidType;
			AirOutParameterType = (int)airOutParameterType;
			FluidTypeCoolerOrRefrigerant = (int)fluidTypeCoolerOrRefrigerant;
			PPUvalveType = (int)ppuValveType;
		}

		public double OutdoorTemp { get; set; }
		public double OutdoorRh { get; set; }
		public double RoomTemp { get; set; }
		public double RoomRh { get; set; }
		/// <summary>Whether the electric frost preheater is fitted.</summary>
		public bool PreheaterIsUsed { get; set; }
		public bool DuctChangeoverDHCW { get; set; }
		public double CoilTempIn { get; set; }
		public double CoilTempOut { get; set; }
		/// <summary>Supply air temperature wanted after the heater or cooler.</summary>
		public double SetPointTemp { get; set; }
		public double SummerWaterInTemperatureChangeOver { get; set; }
		public double SummerWaterOutTemperatureChangeOver { get; set; }
		/// <summary>Cooler outlet: a temperature (type 0) or a capacity in kW (type 1).</summary>
		public double AirOutParameterValue { get; set; }
		public int AirOutParameterType { get; set; }
		public double WinterCondensationTemperature { get; set; }
		public double SubCooling { get; set; }
		public double Superheating { get; set; }
		public double GlycolRatio { get; set; }
		public double GlycolRatioSummerChangeOver { get; set; }
		/// <summary>Air entering the duct cooler.</summary>
		public double DuctAirCoolerInletTemp { get; set; }
		public double DuctAirCoolerInletRh { get; set; }
		public int FluidType { get; set; }
		public int FluidTypeCoolerOrRefrigerant { get; set; }
		public int PPUvalveType { get; set; }
		/// <summary>The AhuDuctCooler value; 0 is none.</summary>
		public int DuctAirCoolerIsUsed { get; set; }
	}
}
