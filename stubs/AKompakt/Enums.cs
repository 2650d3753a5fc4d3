// Stand-in for the AKompakt library, which can't be had: the enums Rendanex names, with the values its files and casts rely on.
using System.ComponentModel;

namespace AKompakt.Enums
{
	public enum AhuClass { Obrobex, RVU, NRVU, BI, B, CE }

	public enum AhuController
	{
		[Description("Local demand control")] Local,
		[Description("Central demand control")] VSall_SPA,
	}

	/// <summary>
	/// 0 is no duct cooler: Rendanex compares an int holding 0 with None. Water is the water cooler and RefrigerantBase
	/// the refrigerant (DX) one, under the names the accessories list uses.
	/// </summary>
	public enum AhuDuctCooler { None = 0, Cooler = 1, CO2 = 2, Water = Cooler, RefrigerantBase = CO2 }

	public enum AhuFluidType { Water }

	/// <summary>Default to Dx are the search choices; the rest describe the selected unit.</summary>
	public enum AhuHeater { Default, None, Electric, Water, Dx, ElectricHeater, WaterHeater, DuctHeater, DuctCooler }

	public enum AhuHeaterCooler { Heater, HotWater, ElectricalHeater, DuctHeater }

	/// <summary>Stored as numbers in project files and passed to the search.</summary>
	public enum AhuInspSide { None, Left, Right, Any }

	public enum AhuManufacturer { Obrobex = 1 }

	public enum AhuMotor { ECmotor, ACmotor, PMmotor }

	/// <summary>
	/// Project files store 1 to 5 as rotary, recuperator, supply, counterflow and RHP. The names that stand for one kind
	/// of unit share its value, so each caller's test holds for the selected unit.
	/// </summary>
	public enum AhuType
	{
		Rotary = 1, Recuperator, Supply, Counterflow, RHP,
		Runaround, Cooler, Co2Cooler, DuctChangeover,
		Rotor = Rotary, PlateRecuperator = Recuperator, Plate = Recuperator, ContraflowRecuperator = Counterflow,
		NoneHeatRecovery = Supply, Unit = Supply, RotorHeatPump = RHP,
		Free = 10, Cross, AST,
	}

	/// <summary>Stored as numbers in project files and passed to the calculation.</summary>
	public enum AhuValveType { None, TwoWay, ThreeWay, ValveAndPump, Pneumatic, _3point }

	public enum AhuVersion { Horizontal, Vertical, FalseCeil }

	public enum ControlTypology { LocalControl, CentralControl }

	public enum DecimalDisplay { Trimmed, Fixed }

	public enum DriveType
	{
		[Description("Variable speed drive")] Variable,
		[Description("Multi-speed drive")] Multi,
		[Description("Multi-speed drive")] Multispeed,
	}

	public enum FilterClass
	{
		[Description("M5")] Class_1 = 1,
		[Description("F7")] Class_2 = 2,
	}

	/// <summary>The member names are shown as they are.</summary>
	public enum RefrigerantType { R410A, R32, R407C, R134a, R744 }

	public enum RendanexHrsType { None, Recuperative, Regenerative }

	/// <summary>Rotor indexes as the search receives them; none is named.</summary>
	public enum RotorWave { }

	public enum Typology
	{
		[Description("Unidirectional")] Unidirectional,
		[Description("Bidirectional")] Bidirectional,
		/// <summary>The name the EPREL export tests for a bidirectional unit.</summary>
		[Description("Bidirectional")] Recuperative = Bidirectional,
	}

	/// <summary>The type of KompaktSpecificData.KompHrsType.</summary>
	public enum KompHrsType
	{
		[Description("None")] None,
		[Description("Recuperative")] Recuperative,
		[Description("Regenerative")] Regenerative,
	}

	/// <summary>The type of EuroData.SFPv_building_class.</summary>
	public enum SFPv_building_class
	{
		[Description("SFP 1")] SFP1,
		[Description("SFP 2")] SFP2,
		[Description("SFP 3")] SFP3,
		[Description("SFP 4")] SFP4,
		[Description("SFP 5")] SFP5,
	}
}
