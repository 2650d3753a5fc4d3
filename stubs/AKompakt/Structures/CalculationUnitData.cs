// Stand-in for the AKompakt library, which can't be had: the calculated working points of the selected unit.
using AKompakt.Enums;

namespace AKompakt.Structures
{
	/// <summary>
	/// Flows m³/h, pressures Pa, temperatures °C, humidities %, velocities m/s; fan powers W, other powers kW, water
	/// flows dm³/h, water pressure drops kPa.
	/// </summary>
	public class CalculationUnitData
	{
		/// <summary>0 when every part was calculated.</summary>
		public int ErrorCode { get; set; }
		public UnitOperationData UnitOperationData { get; set; }
		public Vd WinterVd { get; set; }
		public Vd SummerVd { get; set; }
		public Hed WinterHed { get; set; }
		public Hed SummerHed { get; set; }
		public Hcd WinterHcd { get; set; }
		public Hcd SummerHcd { get; set; }
		public PPU WinterPPU { get; set; }
		public PPU SummerPPU { get; set; }
		public DX WinterDX { get; set; }
		public DX SummerDX { get; set; }
		public DCWDCF SummerDCWDCF { get; set; }
		public DuctChangeoverDHCW WinterDuctChangeoverDHCW { get; set; }
		public DuctChangeoverDHCW SummerDuctChangeoverDHCW { get; set; }
		public PreHeater WinterPreHeater { get; set; }
	}

	public class UnitOperationData
	{
		public FlowPressData WinterFlowPressData { get; set; }
		public FlowPressData SummerFlowPressData { get; set; }
		public TempHumidData WinterTempHumidData { get; set; }
		public TempHumidData SummerTempHumidData { get; set; }
	}

	/// <summary>
	/// Fans, filters, silencers and sound; sound levels are eight octave bands, 63 Hz to 8 kHz, in dB, then their
	/// A-weighted total in dB(A).
	/// </summary>
	public class Vd
	{
		public double SupplyFanStaticPress { get; set; }
		public double ExhaustFanStaticPress { get; set; }
		/// <summary>W</summary>
		public double SupplyFanUsablePower { get; set; }
		public double ExhaustFanUsablePower { get; set; }
		public double SupplyElectricPowerToMotorPM { get; set; }
		public double ExhaustElectricPowerToMotorPM { get; set; }
		public double SupplyFanRotatingSpeed { get; set; }
		public double ExhaustFanRotatingSpeed { get; set; }
		public double SupplyFanRunningCurrent { get; set; }
		public double ExhaustFanRunningCurrent { get; set; }
		/// <summary>kW/(m³/s)</summary>
		public double SupplyFanSfp { get; set; }
		public double ExhaustFanSfp { get; set; }
		/// <summary>%</summary>
		public double SupplyFanOverallEfficiency { get; set; }
		public double SupplyFanStaticEfficiency { get; set; }
		public double FilterPdSupply { get; set; }
		public double FilterPdExhaust { get; set; }
		/// <summary>W, both fans</summary>
		public double InputPower { get; set; }
		public double MaxCurrent { get; set; }
		public string NominalVoltage { get; set; }
		/// <summary>An empty type means no silencer there.</summary>
		public string SilencerTypeSupplyInlet { get; set; }
		public string SilencerTypeSupplyOutlet { get; set; }
		public string SilencerTypeExhaustInlet { get; set; }
		public string SilencerTypeExhaustOutlet { get; set; }
		public double SilencerSupplyInletPressure { get; set; }
		public double SilencerSupplyOutletPressure { get; set; }
		public double SilencerExhaustInletPressure { get; set; }
		public double SilencerExhaustOutletPressure { get; set; }
		public string SilencerSupplyInletAccountingCode { get; set; }
		public string SilencerSupplyOutletAccountingCode { get; set; }
		public string SilencerExhaustInletAccountingCode { get; set; }
		public string SilencerExhaustOutletAccountingCode { get; set; }
		public double[] SupplyLw { get; set; }
		public double[] OutdoorLw { get; set; }
		public double[] ExtractLw { get; set; }
		public double[] ExhaustLw { get; set; }
		public double[] BypassLw { get; set; }
		public double[] CasingLw { get; set; }
		public double[] CasingLp1M { get; set; }
		public double[] CasingLp3M { get; set; }
	}

	/// <summary>Heat recovery, with the rotor heat pump's values (…RHP).</summary>
	public class Hed
	{
		public double SupplyInletTemperature { get; set; }
		public double SupplyInletRelHumidity { get; set; }
		public double SupplyOutletTemperature { get; set; }
		public double SupplyOutletRelHumidity { get; set; }
		public double ExhaustInletTemperature { get; set; }
		public double ExhaustInletRelHumidity { get; set; }
		public double ExhaustOutletTemperature { get; set; }
		public double ExhaustOutletRelHumidity { get; set; }
		public double SupplyPressDrop { get; set; }
		public double ExhaustPressDrop { get; set; }
		public double SupplyAirFaceVelocity { get; set; }
		public double ExhaustAirFaceVelocity { get; set; }
		/// <summary>%</summary>
		public double SupplyTempEfficiency { get; set; }
		public double SupplyDryTempEfficiency { get; set; }
		public double SupplyHumEfficiency { get; set; }
		public double BalancedEfficiency { get; set; }
		public double SupplyEnergyRecovery { get; set; }
		public double SensibleHeat { get; set; }
		public double LatentHeat { get; set; }
		public double TotalHeat { get; set; }
		/// <summary>kg/h</summary>
		public double SupplyCondensation { get; set; }
		public double ExhaustCondensation { get; set; }
		/// <summary>Outdoor air correction factor.</summary>
		public double OACF { get; set; }
		public int CapacityControlRHP { get; set; }
		public int CompressorCountRHP { get; set; }
		public double CompressorCapacityRHP { get; set; }
		public double TotalCapacityRHP { get; set; }
		public double ElectricalPowerRHP { get; set; }
		public double CopEerRHP { get; set; }
		public double SystemCopEerRHP { get; set; }
		public double CondensationTemperatureRHP { get; set; }
		public double EvaporationTemperatureRHP { get; set; }
		public double TemperatureEfficiencyRHP { get; set; }
		public double SupplyAirOutTemperatureRHP { get; set; }
		public double SupplyAirOutRelHumidityRHP { get; set; }
		public double ExhaustAirOutTemperatureRHP { get; set; }
		public double ExhaustAirOutRelHumidityRHP { get; set; }
		public double SupplyAirPressureDropRHP { get; set; }
		public double ExhaustAirPressureDropRHP { get; set; }
		public double SupplyAirVelocityRHP { get; set; }
		public double ExhaustAirVelocityRHP { get; set; }
		public double MaxCurrentRHP { get; set; }
		public string VoltageRHP { get; set; }
		public string RhpRefrigerant { get; set; }
		public string FreonMassRHP { get; set; }
	}

	/// <summary>What the air coils share.</summary>
	public class Coil
	{
		public string AccountingCode { get; set; }
		public CoilData CoilData { get; set; }
		public double AirPressDrop { get; set; }
		public double AirVelocity { get; set; }
		public double HydrPressDrop { get; set; }
		public double OutletTemperature { get; set; }
		public double OutletRelHumidity { get; set; }
		public double UsablePower { get; set; }
		/// <summary>dm³/h; kg/s of refrigerant in a refrigerant duct cooler</summary>
		public double WaterFlowRate { get; set; }
	}

	/// <summary>The unit's heater or cooler coil.</summary>
	public class Hcd : Coil
	{
		public AhuHeaterCooler HeaterCoolerType { get; set; }
		public double MaxPower { get; set; }
	}

	/// <summary>The duct changeover coil.</summary>
	public class DuctChangeoverDHCW : Coil
	{
	}

	/// <summary>The duct water cooler.</summary>
	public class DCWDCF : Coil
	{
		public string Model { get; set; }
		public double InletTemperature { get; set; }
		public double InletRelHumidity { get; set; }
		public double DryAirPressureDrop { get; set; }
		public double SensibleCapacity { get; set; }
		public double LatentCapacity { get; set; }
		/// <summary>kg/h</summary>
		public double CondensateFlowRate { get; set; }
	}

	/// <summary>The direct-expansion coil.</summary>
	public class DX : Coil
	{
		public double DryAirPressureDrop { get; set; }
		public double SensibleCapacity { get; set; }
		public double LatentCapacity { get; set; }
		public double Condensation { get; set; }
		/// <summary>kg/s</summary>
		public double RefrigerantFlowRate { get; set; }
	}

	/// <summary>Water connections in inches; a refrigerant coil's outlet in mm.</summary>
	public class CoilData
	{
		public string ProductCode { get; set; }
		public string Nomenclature { get; set; }
		public string ConnectionIn { get; set; }
		public string ConnectionOut { get; set; }
	}

	/// <summary>The water mixing point: valve, actuator and pump.</summary>
	public class PPU
	{
		public string PpuCode { get; set; }
		public string PPUBuhKodas { get; set; }
		public string Valve { get; set; }
		public string ValveBuhKodas { get; set; }
		public string Actuator { get; set; }
		public string ActuatorBuhKodas { get; set; }
		public string PumpType { get; set; }
		public string PumpFullCode { get; set; }
		public double Kvs { get; set; }
		public double Authority { get; set; }
		public double FinalValvePD { get; set; }
		public double PrimCircPD { get; set; }
		public double SecCircuitPD { get; set; }
		public double SafetyOnPressure { get; set; }
		public double TotalCapacity { get; set; }
		public string WarningMessage { get; set; }
	}

	public class PreHeater
	{
		public double MaxPower { get; set; }
		public double UsablePower { get; set; }
		public double OutletTemperature { get; set; }
		public double OutletRelHumidity { get; set; }
	}
}
