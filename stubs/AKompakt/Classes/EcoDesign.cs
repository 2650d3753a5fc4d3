// Stand-in for the AKompakt library, which can't be had: the eco-design figures of a calculated unit.
using System;
using System.Linq;
using AKompakt.Enums;
using AKompakt.Structures;

namespace AKompakt.Classes
{
	/// <summary>Plain EU 1253/2014 and 1254/2014 figures from the unit's working points.</summary>
	internal static class EcoDesign
	{
		internal static RendanexSpecificData Report(ObrobexAhu ahu, bool centralControl)
		{
			var result = ahu.CalculationUnitData;
			var options = ahu.SelectUnitData.AhuOptionsData;
			var flows = result.UnitOperationData;
			string code = ObrobexAhu.Code(ahu.Id);
			double efficiency = ahu.Efficiency * 100;
			bool supplyOnly = options.AhuType == AhuType.Supply;
			double Spi(Vd vd, FlowPressData f) => f.SupplyFlow > 0 ? Math.Round(vd.InputPower / f.SupplyFlow, 3) : 0;
			double Internal(Vd vd, FlowPressData f) => vd.SupplyFanStaticPress - f.SupplyPress;
			double SfpInt(Vd vd, FlowPressData f) => Math.Round((Internal(vd, f) + vd.ExhaustFanStaticPress - f.ExhaustPress) / ObrobexAhu.FanEfficiency);
			double spi = Spi(result.WinterVd, flows.WinterFlowPressData);
			double sfpv = Math.Round(spi * 3.6, 2);
			double limit = 1100 - 300 * Math.Min(ahu.Nominal / 3600, 2) / 2;
			double control = centralControl ? 0.85 : 0.65;
			double reference = Math.Round(0.7 * ahu.MaxFlow);
			double[] climate(double[] values) => values.Select(v => Math.Round(v, 1)).ToArray();
			double minimumFan = Math.Round(6.2 * Math.Log(Math.Max(result.WinterVd.SupplyFanUsablePower / 1000, 0.125)) + 42, 1);
			// A supply-only unit is judged on its fan, the others on their heat recovery and internal fan power.
			bool complies(Vd vd, FlowPressData f) => supplyOnly ? vd.SupplyFanStaticEfficiency >= minimumFan : efficiency >= 73 && SfpInt(vd, f) <= limit;
			var hrs = options.AhuType == AhuType.NoneHeatRecovery ? KompHrsType.None
				: options.AhuType == AhuType.Rotor || options.AhuType == AhuType.RotorHeatPump ? KompHrsType.Regenerative : KompHrsType.Recuperative;
			double filterPd = result.WinterVd.FilterPdSupply;
			return new RendanexSpecificData
			{
				AhuCode = code,
				AhuShortCode = string.Join("-", code.Split('-').Take(4)),
				Trademark = "Rendanex",
				InternetAddress = "https://www.obrobex.example/",
				Typology = supplyOnly ? Typology.Unidirectional : Typology.Bidirectional,
				DriveType = DriveType.Variable,
				MaxExternalLeakage = 2,
				MaxInternalLeakage = options.AhuType == AhuType.Rotor || options.AhuType == AhuType.RotorHeatPump ? 5 : 1,
				SFPv = sfpv,
				SFPv_building = spi,
				SFPv_building_class = (SFPv_building_class)new[] { 0.5, 0.75, 1.25, 2 }.Count(t => sfpv >= t),
				MinimumEfficiencyHRSWinter2018 = 73,
				MinimumEfficiencyHRSSummer2018 = 73,
				MinimumFanEfficiencyWinter2018 = minimumFan,
				MinimumFanEfficiencySummer2018 = minimumFan,
				RendanexHrsType = (RendanexHrsType)hrs,
				KompHrsType = hrs,
				ControlTypology = centralControl ? ControlTypology.CentralControl : ControlTypology.LocalControl,
				ControlFactor = control,
				// Cold, average and warm climates: heating saved less fan energy, per m² of a 100 m² home.
				Sec = climate(new[] { -95.0, -45, -20 }.Select(h => h * ahu.Efficiency + spi * control * 8.76 * reference / 100).ToArray()),
				Aec = climate(new[] { 1.0, 1, 1 }.Select(f => spi * control * reference * 8.76 * f).ToArray()),
				Ahs = climate(new[] { 8000.0, 4500, 2000 }.Select(h => h * ahu.Efficiency * reference / 150).ToArray()),
				CasingLwa = result.WinterVd.CasingLw[8],
				CasingLwaWinter = result.WinterVd.CasingLw[8],
				CasingLwaSummer = result.SummerVd.CasingLw[8],
				MaxFlowRate = Math.Round(ahu.MaxFlow),
				PowerMaxFlowRate = Math.Round(2 * ahu.MaxFlow / 3600 * (ObrobexAhu.ShutOffPressure + 200) / ObrobexAhu.FanEfficiency),
				ReferFlowRate = Math.Round(reference / 3600, 3),
				ReferPressDiff = 50,
				ThermalEfficiency = efficiency,
				ThermalEfficiencyWinter = result.WinterHed.SupplyTempEfficiency,
				ThermalEfficiencySummer = result.SummerHed.SupplyTempEfficiency,
				Spi = spi,
				SpiChart = spi,
				RecairWarning = flows.WinterFlowPressData.SupplyFlow != flows.WinterFlowPressData.ExhaustFlow,
				ComplainsWinter2018 = complies(result.WinterVd, flows.WinterFlowPressData),
				ComplainsSummer2018 = complies(result.SummerVd, flows.SummerFlowPressData),
				EffectElPowerInputWinter = Math.Round(result.WinterVd.InputPower / 1000, 3),
				EffectElPowerInputSummer = Math.Round(result.SummerVd.InputPower / 1000, 3),
				SfPintWinter = SfpInt(result.WinterVd, flows.WinterFlowPressData),
				SfPintSummer = SfpInt(result.SummerVd, flows.SummerFlowPressData),
				SfPintlimitWinter2018 = limit,
				SfPintlimitSummer2018 = limit,
				FaceVelocityWinter = result.WinterHed.SupplyAirFaceVelocity,
				FaceVelocitySummer = result.SummerHed.SupplyAirFaceVelocity,
				FansStaticEfficiencyWinterSupply = result.WinterVd.SupplyFanStaticEfficiency,
				FansStaticEfficiencyWinterExhaust = supplyOnly ? 0 : result.WinterVd.SupplyFanStaticEfficiency,
				FansStaticEfficiencySummerSupply = result.SummerVd.SupplyFanStaticEfficiency,
				FansStaticEfficiencySummerExhaust = supplyOnly ? 0 : result.SummerVd.SupplyFanStaticEfficiency,
				NominalExtPressWinterSupply = flows.WinterFlowPressData.SupplyPress,
				NominalExtPressWinterExhaust = flows.WinterFlowPressData.ExhaustPress,
				NominalExtPressSummerSupply = flows.SummerFlowPressData.SupplyPress,
				NominalExtPressSummerExhaust = flows.SummerFlowPressData.ExhaustPress,
				NominalFlowRateWinterSupply = Math.Round(flows.WinterFlowPressData.SupplyFlow / 3600.0, 3),
				NominalFlowRateWinterExhaust = Math.Round(flows.WinterFlowPressData.ExhaustFlow / 3600.0, 3),
				NominalFlowRateSummerSupply = Math.Round(flows.SummerFlowPressData.SupplyFlow / 3600.0, 3),
				NominalFlowRateSummerExhaust = Math.Round(flows.SummerFlowPressData.ExhaustFlow / 3600.0, 3),
				VentComponentPdWinterSupply = Internal(result.WinterVd, flows.WinterFlowPressData),
				VentComponentPdWinterExhaust = result.WinterVd.ExhaustFanStaticPress - flows.WinterFlowPressData.ExhaustPress,
				VentComponentPdSummerSupply = Internal(result.SummerVd, flows.SummerFlowPressData),
				VentComponentPdSummerExhaust = result.SummerVd.ExhaustFanStaticPress - flows.SummerFlowPressData.ExhaustPress,
				NonVentComponentPdWinterSupply = result.WinterHcd.AirPressDrop,
				NonVentComponentPdSummerSupply = result.SummerHcd.AirPressDrop,
				IntPressureDropNonVentilationComponents = result.WinterHcd.AirPressDrop,
				// Filter energy class from the clean supply filter's drop.
				FilterEnergy = filterPd <= 40 ? "A" : filterPd <= 60 ? "B" : "C",
			};
		}
	}
}
