// Stand-in for the AKompakt library, which can't be had: the selected unit's fixed data.
using AKompakt.Enums;

namespace AKompakt.Structures
{
	public class SelectUnitData
	{
		public int ErrorCode { get; set; }
		public AhuGeneralData AhuGeneralData { get; set; }
		public AhuOptionsData AhuOptionsData { get; set; }
		public MagiCadData MagiCadData { get; set; }
	}

	public class AhuGeneralData
	{
		public string Color { get; set; }
		public string Dimensions { get; set; }
		public string DuctConnection { get; set; }
		public int FanId { get; set; }
		public int FanManufacturer { get; set; }
		public FilterClass FilterClassSupply { get; set; }
		public FilterClass FilterClassExhaust { get; set; }
		public string FilterDimensionsSupply { get; set; }
		public string FilterDimensionsExhaust { get; set; }
		/// <summary>kg</summary>
		public double Mass { get; set; }
		/// <summary>A</summary>
		public double MaxCurrent { get; set; }
		/// <summary>mm</summary>
		public int PanelThickness { get; set; }
		/// <summary>The sketch's resource name.</summary>
		public string Sketch { get; set; }
		/// <summary>Phases and volts, such as "3x 400".</summary>
		public string SupplyVoltage { get; set; }
	}

	public class AhuOptionsData
	{
		public AhuClass AhuClass { get; set; }
		public AhuController AhuController { get; set; }
		public AhuHeater AhuHeater { get; set; }
		public AhuInspSide AhuInspSide { get; set; }
		public AhuMotor AhuMotor { get; set; }
		public AhuType AhuType { get; set; }
		public AhuVersion AhuVersion { get; set; }
	}

	/// <summary>Polynomials in the flow (m³/h), highest power first.</summary>
	public class MagiCadData
	{
		public double[] CasingPdSupply { get; set; }
		public double[] CasingPdExhaust { get; set; }
		/// <summary>Fan data of a PM motor; empty for EC fans.</summary>
		public string FanDataPM { get; set; }
		/// <summary>Fan pressure at top speed; element 10 is the top speed's flow at zero pressure.</summary>
		public double[] FanPerformanceMaxSupply { get; set; }
		public double[] FanPerformanceMaxExhaust { get; set; }
		/// <summary>The a and b of the filter drop a·q² + b·q.</summary>
		public double[] FilterPdSupply { get; set; }
		public double[] FilterPdExhaust { get; set; }
	}
}
