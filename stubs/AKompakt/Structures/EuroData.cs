// Stand-in for the AKompakt library, which can't be had: the eco-design data of the selected unit.
using AKompakt.Enums;

namespace AKompakt.Structures
{
	/// <summary>What both unit families report for EU 1253/2014.</summary>
	public class EuroData
	{
		public string AhuCode { get; set; }
		public string AhuShortCode { get; set; }
		public string Trademark { get; set; }
		public string InternetAddress { get; set; }
		public Typology Typology { get; set; }
		public DriveType DriveType { get; set; }
		/// <summary>%</summary>
		public double MaxExternalLeakage { get; set; }
		public double MaxInternalLeakage { get; set; }
		/// <summary>kW/(m³/s)</summary>
		public double SFPv { get; set; }
		/// <summary>W·h/m³</summary>
		public double SFPv_building { get; set; }
		public SFPv_building_class SFPv_building_class { get; set; }
		public double MinimumEfficiencyHRSWinter2018 { get; set; }
		public double MinimumEfficiencyHRSSummer2018 { get; set; }
		public double MinimumFanEfficiencyWinter2018 { get; set; }
		public double MinimumFanEfficiencySummer2018 { get; set; }
		/// <summary>kW</summary>
		public double EffectElPowerInputWinter { get; set; }
		public double EffectElPowerInputSummer { get; set; }
		public double SfPintWinter { get; set; }
		public double SfPintSummer { get; set; }
		public double SfPintlimitWinter2018 { get; set; }
		public double SfPintlimitSummer2018 { get; set; }
		public double VentComponentPdWinterSupply { get; set; }
		public double VentComponentPdWinterExhaust { get; set; }
		public double VentComponentPdSummerSupply { get; set; }
		public double VentComponentPdSummerExhaust { get; set; }
	}

	/// <summary>
	/// Seasonal values for the unit's own family; W, Pa, m³/h, %. It carries the compact units' values too, which the
	/// report reads for NRVU units.
	/// </summary>
	public class RendanexSpecificData : KompaktSpecificData
	{
		public RendanexHrsType RendanexHrsType { get; set; }
		public ControlTypology ControlTypology { get; set; }
		public double ControlFactor { get; set; }
		/// <summary>kWh/(m²·a) for the cold, average and warm climates.</summary>
		public double[] Sec { get; set; }
		/// <summary>kWh/a, cold, average and warm.</summary>
		public double[] Aec { get; set; }
		public double[] Ahs { get; set; }
		/// <summary>dB(A)</summary>
		public double CasingLwa { get; set; }
		public double MaxFlowRate { get; set; }
		public double PowerMaxFlowRate { get; set; }
		/// <summary>m³/s</summary>
		public double ReferFlowRate { get; set; }
		public double ReferPressDiff { get; set; }
		public double ThermalEfficiency { get; set; }
		/// <summary>W/(m³/h)</summary>
		public double Spi { get; set; }
		/// <summary>Spi at the working point, for the SPI chart.</summary>
		public double SpiChart { get; set; }
		public bool RecairWarning { get; set; }
		public bool ComplainsWinter2018 { get; set; }
		public bool ComplainsSummer2018 { get; set; }
		public double IntPressureDropNonVentilationComponents { get; set; }
	}

	/// <summary>Seasonal values of the maker's compact units (class Obrobex).</summary>
	public class KompaktSpecificData : EuroData
	{
		public KompHrsType KompHrsType { get; set; }
		public string FilterEnergy { get; set; }
		public double CasingLwaWinter { get; set; }
		public double CasingLwaSummer { get; set; }
		public double FaceVelocityWinter { get; set; }
		public double FaceVelocitySummer { get; set; }
		/// <summary>%</summary>
		public double FansStaticEfficiencyWinterSupply { get; set; }
		public double FansStaticEfficiencyWinterExhaust { get; set; }
		public double FansStaticEfficiencySummerSupply { get; set; }
		public double FansStaticEfficiencySummerExhaust { get; set; }
		public double NominalExtPressWinterSupply { get; set; }
		public double NominalExtPressWinterExhaust { get; set; }
		public double NominalExtPressSummerSupply { get; set; }
		public double NominalExtPressSummerExhaust { get; set; }
		/// <summary>m³/s</summary>
		public double NominalFlowRateWinterSupply { get; set; }
		public double NominalFlowRateWinterExhaust { get; set; }
		public double NominalFlowRateSummerSupply { get; set; }
		public double NominalFlowRateSummerExhaust { get; set; }
		public double NonVentComponentPdWinterSupply { get; set; }
		public double NonVentComponentPdWinterExhaust { get; set; }
		public double NonVentComponentPdSummerSupply { get; set; }
		public double NonVentComponentPdSummerExhaust { get; set; }
		public double ThermalEfficiencyWinter { get; set; }
		public double ThermalEfficiencySummer { get; set; }
	}
}
