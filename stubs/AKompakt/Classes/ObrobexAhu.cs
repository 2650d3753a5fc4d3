// Stand-in for the AKompakt library, which can't be had: one unit of the family and its plain calculation.
using System;
using System.Linq;
using AKompakt.Enums;
using AKompakt.Structures;

namespace AKompakt.Classes
{
	/// <summary>
	/// A unit of the stand-in family. Its ID holds kind (the search's AhuType value), heater, layout and size:
	/// kind·10000 + heater·1000 + layout·100 + size. Size n has the nominal flow 400·1.35^(n−1) m³/h, rounded to 100.
	/// The external pressure falls from 600 Pa at no flow to 0 at 1.3 times the nominal flow.
	/// </summary>
	public class ObrobexAhu
	{
		internal const double ShutOffPressure = 600, FanEfficiency = 0.55;
		static readonly string[] Markers = { "", "R", "P", "S", "CF", "RHP", "CF" };
		static readonly string[] Layouts = { "H", "V", "F" };
		static readonly string[] Heaters = { "W", "N", "E", "W", "DX" };

		readonly int kind, heater, layout, ductCooler, valveType;
		readonly bool ductChangeover;
		FlowPressData winter, summer;

		/// <param name="heater">an AhuHeater search value; 0 takes the heater from the ID</param>
		/// <param name="rotorWave">not needed here, nor are humidifier, bypass and recirculation: every unit of the family has the same rotor and none of those</param>
		public ObrobexAhu(FlowPressData winter, FlowPressData summer, int heater, int ductCooler, RotorWave rotorWave, bool ductChangeover,
			int inspSide, FilterClass supplyFilter, FilterClass exhaustFilter, bool oldController, int ahuId, int valveType,
			bool controllerC51, bool humidifier, bool bypass, bool recirculation)
		{
			bool known = ahuId / 10000 is >= 1 and <= 6 && ahuId / 1000 % 10 <= 4 && ahuId / 100 % 10 <= 2 && ahuId % 100 is >= 1 and <= 14;
			// An unknown ID is calculated as the first unit and reported by the error code.
			Id = ahuId = known ? ahuId : 10001;
			kind = ahuId / 10000;
			this.heater = heater != 0 ? heater : ahuId / 1000 % 10;
			layout = ahuId / 100 % 10;
			Size = ahuId % 100;
			this.ductCooler = ductCooler;
			this.valveType = valveType;
			this.ductChangeover = ductChangeover;
			SetFlowPressData(winter, summer);
			double n = Nominal;
			SelectUnitData = new SelectUnitData
			{
				ErrorCode = known ? 0 : 1,
				AhuGeneralData = new AhuGeneralData
				{
					Color = "RAL 9002",
					Dimensions = $"{Math.Round(600 + n / 5)} x {Math.Round(400 + n / 10)} x {Math.Round(1200 + n / 10)}",
					DuctConnection = $"Ø{Math.Round(Math.Sqrt(4 * (n / 3600 / 4) / Math.PI) * 1000 / 25) * 25}",
					FanId = Size,
					FanManufacturer = oldController ? 0 : 1,
					FilterClassSupply = supplyFilter == 0 ? FilterClass.Class_2 : supplyFilter,
					FilterClassExhaust = exhaustFilter == 0 ? FilterClass.Class_1 : exhaustFilter,
					FilterDimensionsSupply = $"{Math.Round(300 + n / 20)} x {Math.Round(200 + n / 40)}",
					FilterDimensionsExhaust = $"{Math.Round(300 + n / 20)} x {Math.Round(200 + n / 40)}",
					Mass = Math.Round(80 + n / 15),
					MaxCurrent = Math.Round(MaxFanPower * 2 / 0.4 / Math.Sqrt(3) / 0.9, 1),
					PanelThickness = 50,
					Sketch = Markers[kind] + "-" + Layouts[layout],
					SupplyVoltage = n <= 1000 ? "1x 230" : "3x 400",
				},
				AhuOptionsData = new AhuOptionsData
				{
					AhuClass = n <= 1000 ? AhuClass.BI : AhuClass.NRVU,
					AhuController = controllerC51 ? AhuController.VSall_SPA : AhuController.Local,
					AhuHeater = this.heater == (int)AhuHeater.Electric ? AhuHeater.ElectricHeater
						: this.heater == (int)AhuHeater.None ? AhuHeater.None
						: this.heater == (int)AhuHeater.Dx ? AhuHeater.DuctCooler : AhuHeater.WaterHeater,
					AhuInspSide = (AhuInspSide)inspSide,
					AhuMotor = AhuMotor.ECmotor,
					AhuType = new[] { AhuType.Rotor, AhuType.Rotor, AhuType.PlateRecuperator, AhuType.NoneHeatRecovery,
						AhuType.ContraflowRecuperator, AhuType.RotorHeatPump, AhuType.ContraflowRecuperator }[kind],
					AhuVersion = (AhuVersion)layout,
				},
				MagiCadData = new MagiCadData
				{
					CasingPdSupply = Polynomial(7, 0, CasingK),
					CasingPdExhaust = Polynomial(7, 0, CasingK),
					FanDataPM = "",
					FanPerformanceMaxSupply = Polynomial(11, ShutOffPressure + InternalPressure, -(ShutOffPressure + InternalPressure) / Math.Pow(FreeFlow, 2)),
					FanPerformanceMaxExhaust = Polynomial(11, ShutOffPressure + InternalPressure, -(ShutOffPressure + InternalPressure) / Math.Pow(FreeFlow, 2)),
					FilterPdSupply = new[] { 60 / n / n, 0d },
					FilterPdExhaust = new[] { 40 / n / n, 0d },
				},
			};
		}

		public SelectUnitData SelectUnitData { get; }
		public CalculationUnitData CalculationUnitData { get; private set; }

		internal int Id { get; }
		internal int Size { get; }
		internal double Nominal => Math.Round(400 * Math.Pow(1.35, Size - 1) / 100) * 100;
		internal double MaxFlow => 1.3 * Nominal;
		/// <summary>Pressure lost inside the unit at the nominal flow, met by the fan on top of the external pressure.</summary>
		double InternalPressure => 200;
		double FreeFlow => MaxFlow * Math.Sqrt((ShutOffPressure + InternalPressure) / ShutOffPressure);
		double CasingK => 100 / Nominal / Nominal;
		double MaxFanPower => MaxFlow / 3600 * (ShutOffPressure + InternalPressure) / FanEfficiency / 1000;
		/// <summary>Temperature efficiency of the heat recovery, 0 to 1.</summary>
		internal double Efficiency => new[] { 0, 0.8, 0.65, 0, 0.88, 0.8, 0.55 }[kind];

		/// <summary>External pressure at a flow.</summary>
		internal double Pressure(double flow) => ShutOffPressure * (1 - Math.Pow(flow / MaxFlow, 2));

		/// <summary>The unit's code; runaround units carry "-ER".</summary>
		internal static string Code(int ahuId)
		{
			int k = ahuId / 10000, size = ahuId % 100;
			double nominal = Math.Round(400 * Math.Pow(1.35, size - 1) / 100) * 100;
			string controller = nominal <= 1000 ? "C4" : nominal <= 4000 ? "C5" : "C6";
			return $"RENDANEX-{Markers[k]}-{nominal / 10}-{Layouts[ahuId / 100 % 10]}-{controller}-{Heaters[ahuId / 1000 % 10]}{(k == 6 ? "-ER" : "")}";
		}

		/// <summary>Coefficients highest power first: the constant c0 and c2 for the square.</summary>
		static double[] Polynomial(int length, double c0, double c2)
		{
			var c = new double[length];
			c[length - 1] = c0;
			c[length - 3] = c2;
			return c;
		}

		public void SetFlowPressData(FlowPressData winter, FlowPressData summer)
		{
			this.winter = winter;
			this.summer = summer;
		}

		/// <summary>Calculates both seasons; without summer conditions the summer works as the winter.</summary>
		public void AhuCalculate(TempHumidData winterConditions, TempHumidData summerConditions)
		{
			summerConditions ??= winterConditions;
			winterConditions.PPUvalveType = valveType;
			winterConditions.DuctChangeoverDHCW = ductChangeover;
			summerConditions.DuctAirCoolerIsUsed = ductCooler;
			var w = Season(winter, winterConditions, true);
			var s = Season(summer, summerConditions, false);
			CalculationUnitData = new CalculationUnitData
			{
				ErrorCode = w.error || s.error ? 2 : 0,
				UnitOperationData = new UnitOperationData
				{
					WinterFlowPressData = winter,
					SummerFlowPressData = summer,
					WinterTempHumidData = winterConditions,
					SummerTempHumidData = summerConditions,
				},
				WinterVd = w.vd, SummerVd = s.vd,
				WinterHed = w.hed, SummerHed = s.hed,
				WinterHcd = w.hcd, SummerHcd = s.hcd,
				WinterPPU = w.ppu, SummerPPU = s.ppu,
				WinterDX = w.dx, SummerDX = s.dx,
				SummerDCWDCF = ductCooler == (int)AhuDuctCooler.Cooler ? Cooler(summer, s.hcd, summerConditions) : null,
				WinterDuctChangeoverDHCW = ductChangeover ? Changeover(w.hcd) : null,
				SummerDuctChangeoverDHCW = ductChangeover ? Changeover(s.hcd) : null,
				WinterPreHeater = new PreHeater
				{
					MaxPower = Math.Round(Nominal / 3600 * 1.2 * 15, 1),
					UsablePower = Math.Round(winter.SupplyFlow / 3600.0 * 1.2 * Math.Max(0, -5 - winterConditions.OutdoorTemp), 2),
					OutletTemperature = Math.Max(winterConditions.OutdoorTemp, -5),
					OutletRelHumidity = Rh(winterConditions.OutdoorTemp, winterConditions.OutdoorRh, Math.Max(winterConditions.OutdoorTemp, -5)),
				},
			};
		}

		(bool error, Vd vd, Hed hed, Hcd hcd, PPU ppu, DX dx) Season(FlowPressData flows, TempHumidData c, bool heating)
		{
			double qs = flows.SupplyFlow, qe = kind == 3 ? 0 : flows.ExhaustFlow;
			double internalS = InternalPressure * Math.Pow(qs / Nominal, 2), internalE = InternalPressure * Math.Pow(qe / Nominal, 2);
			double powerS = qs / 3600 * (flows.SupplyPress + internalS) / FanEfficiency / 1000;
			double powerE = qe / 3600 * (flows.ExhaustPress + internalE) / FanEfficiency / 1000;
			double[] lw(double q, double p) => Enumerable.Range(0, 8).Select(i => Math.Round(40 + 10 * Math.Log10(Math.Max(q, 1)) + 10 * Math.Log10(Math.Max(p, 1)) - 3 * Math.Abs(i - 2), 1)).ToArray();
			var vd = new Vd
			{
				SupplyFanStaticPress = flows.SupplyPress + internalS, ExhaustFanStaticPress = flows.ExhaustPress + internalE,
				SupplyFanUsablePower = Math.Round(powerS, 3), ExhaustFanUsablePower = Math.Round(powerE, 3),
				SupplyFanRotatingSpeed = Math.Round(3000 * Math.Sqrt((flows.SupplyPress + internalS) / (ShutOffPressure + InternalPressure))),
				ExhaustFanRotatingSpeed = Math.Round(3000 * Math.Sqrt((flows.ExhaustPress + internalE) / (ShutOffPressure + InternalPressure))),
				SupplyFanRunningCurrent = Math.Round(powerS * 1000 / 230, 2), ExhaustFanRunningCurrent = Math.Round(powerE * 1000 / 230, 2),
				SupplyFanSfp = qs > 0 ? Math.Round(powerS / (qs / 3600), 2) : 0, ExhaustFanSfp = qe > 0 ? Math.Round(powerE / (qe / 3600), 2) : 0,
				SupplyFanOverallEfficiency = FanEfficiency * 100, SupplyFanStaticEfficiency = FanEfficiency * 100 * 0.9,
				FilterPdSupply = Math.Round(60 * Math.Pow(qs / Nominal, 2)), FilterPdExhaust = Math.Round(40 * Math.Pow(qe / Nominal, 2)),
				InputPower = Math.Round(powerS + powerE, 3), MaxCurrent = SelectUnitData.AhuGeneralData.MaxCurrent,
				NominalVoltage = SelectUnitData.AhuGeneralData.SupplyVoltage,
				SupplyLw = lw(qs, flows.SupplyPress), OutdoorLw = lw(qs, internalS), ExtractLw = lw(qe, internalE), ExhaustLw = lw(qe, flows.ExhaustPress),
				BypassLw = lw(qs, internalS / 2), CasingLw = lw(qs, internalS / 4),
				CasingLp1M = lw(qs, internalS / 16), CasingLp3M = lw(qs, internalS / 64),
				SilencerTypeSupplyInlet = "", SilencerTypeSupplyOutlet = "", SilencerTypeExhaustInlet = "", SilencerTypeExhaustOutlet = "",
			};

			double outdoor = c.OutdoorTemp, room = c.RoomTemp, eta = Efficiency;
			double afterHrs = outdoor + eta * (room - outdoor), exhaustOut = room - eta * (room - outdoor) * (qe > 0 ? qs / qe : 0);
			double sensible = 1.2 * qs / 3600 * (afterHrs - outdoor);
			var hed = new Hed
			{
				SupplyInletTemperature = outdoor, SupplyInletRelHumidity = c.OutdoorRh,
				SupplyOutletTemperature = Math.Round(afterHrs, 1), SupplyOutletRelHumidity = Rh(outdoor, c.OutdoorRh, afterHrs),
				ExhaustInletTemperature = room, ExhaustInletRelHumidity = c.RoomRh,
				ExhaustOutletTemperature = Math.Round(exhaustOut, 1), ExhaustOutletRelHumidity = Rh(room, c.RoomRh, exhaustOut),
				SupplyPressDrop = Math.Round(internalS / 2), ExhaustPressDrop = Math.Round(internalE / 2),
				SupplyAirFaceVelocity = Math.Round(2.5 * qs / Nominal, 2), ExhaustAirFaceVelocity = Math.Round(2.5 * qe / Nominal, 2),
				SupplyTempEfficiency = eta * 100, SupplyDryTempEfficiency = eta * 100, BalancedEfficiency = eta * 100,
				SupplyHumEfficiency = kind == 1 || kind == 5 ? 60 : 0, SupplyEnergyRecovery = Math.Round(Math.Abs(sensible), 2),
				SensibleHeat = Math.Round(Math.Abs(sensible), 2), LatentHeat = 0, TotalHeat = Math.Round(Math.Abs(sensible), 2),
				OACF = 1,
			};
			if (kind == 5)
			{
				double capacity = 1.2 * qs / 3600 * Math.Abs(c.SetPointTemp - afterHrs);
				hed.CapacityControlRHP = 1;
				hed.CompressorCountRHP = 1;
				hed.CompressorCapacityRHP = hed.TotalCapacityRHP = Math.Round(capacity, 2);
				hed.CopEerRHP = hed.SystemCopEerRHP = 3.5;
				hed.ElectricalPowerRHP = Math.Round(capacity / 3.5, 2);
				hed.CondensationTemperatureRHP = heating ? c.SetPointTemp + 15 : outdoor + 15;
				hed.EvaporationTemperatureRHP = heating ? outdoor - 8 : c.SetPointTemp - 8;
				hed.TemperatureEfficiencyRHP = eta * 100;
				hed.SupplyAirOutTemperatureRHP = c.SetPointTemp;
				hed.SupplyAirOutRelHumidityRHP = Rh(outdoor, c.OutdoorRh, c.SetPointTemp);
				hed.ExhaustAirOutTemperatureRHP = Math.Round(exhaustOut, 1);
				hed.ExhaustAirOutRelHumidityRHP = hed.ExhaustOutletRelHumidity;
				hed.SupplyAirPressureDropRHP = hed.ExhaustAirPressureDropRHP = hed.SupplyPressDrop;
				hed.SupplyAirVelocityRHP = hed.ExhaustAirVelocityRHP = hed.SupplyAirFaceVelocity;
				hed.MaxCurrentRHP = Math.Round(capacity / 3.5 * 1000 / 400 / Math.Sqrt(3), 1);
				hed.VoltageRHP = "3x 400";
				hed.RhpRefrigerant = RefrigerantType.R410A.ToString();
				hed.FreonMassRHP = Math.Round(capacity * 0.3, 1).ToString();
			}

			// The heater brings the air from the heat recovery to the set point; in summer the same coil cools.
			double coilPower = 1.2 * qs / 3600 * (c.SetPointTemp - afterHrs);
			bool electric = heater == (int)AhuHeater.Electric;
			var hcd = new Hcd
			{
				HeaterCoolerType = electric ? AhuHeaterCooler.ElectricalHeater : heating ? AhuHeaterCooler.Heater : AhuHeaterCooler.HotWater,
				AccountingCode = $"HW-{Size:00}",
				CoilData = new CoilData { ProductCode = $"HW{Nominal / 10}-2R", Nomenclature = $"{Nominal / 10}-2R", ConnectionIn = "DN20", ConnectionOut = "DN20" },
				AirPressDrop = Math.Round(30 * Math.Pow(qs / Nominal, 2)), AirVelocity = Math.Round(2.5 * qs / Nominal, 2),
				MaxPower = Math.Round(Nominal / 3600 * 1.2 * 30, 1),
				UsablePower = Math.Round(Math.Max(0, coilPower), 2),
				OutletTemperature = Math.Max(afterHrs, c.SetPointTemp), OutletRelHumidity = Rh(outdoor, c.OutdoorRh, Math.Max(afterHrs, c.SetPointTemp)),
			};
			double waterSpan = Math.Abs(c.CoilTempIn - c.CoilTempOut);
			hcd.WaterFlowRate = waterSpan > 0 && !electric ? Math.Round(hcd.UsablePower / (4.19 * waterSpan) * 3.6, 3) : 0;
			hcd.HydrPressDrop = Math.Round(20000 * hcd.WaterFlowRate * hcd.WaterFlowRate / Nominal * 1000) / 1000;
			// The smallest valve of the series that passes the flow with at most 9 kPa.
			double kvs = new[] { 1, 1.6, 2.5, 4, 6.3, 10 }.FirstOrDefault(k => hcd.WaterFlowRate <= 0.3 * k);
			kvs = kvs > 0 ? kvs : 10;
			double valvePd = 100 * Math.Pow(hcd.WaterFlowRate / kvs, 2); // kPa
			var ppu = new PPU
			{
				PpuCode = $"PPU-{kvs}", PPUBuhKodas = $"PPU{kvs * 10:0}",
				Valve = valveType == (int)AhuValveType.ThreeWay ? $"3W DN15 Kvs {kvs}" : valveType == (int)AhuValveType.TwoWay ? $"2W DN15 Kvs {kvs}" : null,
				ValveBuhKodas = $"V{kvs * 10:0}", Actuator = "24 V 0-10 V", ActuatorBuhKodas = "ACT24",
				PumpType = valveType == (int)AhuValveType.ValveAndPump ? "25-40" : null, PumpFullCode = valveType == (int)AhuValveType.ValveAndPump ? "PUMP 25-40 180" : null,
				Kvs = kvs, FinalValvePD = Math.Round(valvePd, 2), SecCircuitPD = hcd.HydrPressDrop, PrimCircPD = Math.Round(valvePd + hcd.HydrPressDrop, 2),
				Authority = valvePd + hcd.HydrPressDrop > 0 ? Math.Round(valvePd / (valvePd + hcd.HydrPressDrop), 2) : 0,
				SafetyOnPressure = 3, TotalCapacity = hcd.UsablePower, WarningMessage = "",
			};
			var dx = new DX
			{
				CoilData = new CoilData { ProductCode = $"DX{Nominal / 10}", Nomenclature = $"DX{Nominal / 10}-3R", ConnectionIn = "12 mm", ConnectionOut = "16 mm" },
				AirPressDrop = hcd.AirPressDrop, AirVelocity = hcd.AirVelocity, DryAirPressureDrop = Math.Round(hcd.AirPressDrop * 0.8),
				OutletTemperature = c.SetPointTemp, OutletRelHumidity = Rh(outdoor, c.OutdoorRh, c.SetPointTemp),
				SensibleCapacity = Math.Round(Math.Abs(coilPower), 2), UsablePower = Math.Round(Math.Abs(coilPower), 2),
				RefrigerantFlowRate = Math.Round(Math.Abs(coilPower) / 200 * 3600, 1), HydrPressDrop = 15,
			};
			bool error = flows.IsUsed && (qs > MaxFlow || flows.SupplyPress > Pressure(qs));
			return (error, vd, hed, hcd, ppu, dx);
		}

		DCWDCF Cooler(FlowPressData flows, Hcd coil, TempHumidData c) => new DCWDCF
		{
			Model = $"DCW-{Size:00}", AccountingCode = $"DCW{Size:00}", CoilData = coil.CoilData,
			InletTemperature = c.OutdoorTemp, InletRelHumidity = c.OutdoorRh,
			OutletTemperature = c.AirOutParameterType == 0 ? c.AirOutParameterValue : c.OutdoorTemp - c.AirOutParameterValue * 3.6 / 1.2 / Math.Max(flows.SupplyFlow, 1) * 1000,
			AirPressDrop = coil.AirPressDrop, DryAirPressureDrop = Math.Round(coil.AirPressDrop * 0.8), AirVelocity = coil.AirVelocity,
			SensibleCapacity = Math.Round(1.2 * flows.SupplyFlow / 3600 * Math.Abs(c.OutdoorTemp - c.AirOutParameterValue), 2),
			UsablePower = Math.Round(1.2 * flows.SupplyFlow / 3600 * Math.Abs(c.OutdoorTemp - c.AirOutParameterValue), 2),
			WaterFlowRate = coil.WaterFlowRate, HydrPressDrop = coil.HydrPressDrop, OutletRelHumidity = 95,
		};

		static DuctChangeoverDHCW Changeover(Hcd coil) => new DuctChangeoverDHCW
		{
			AccountingCode = "D" + coil.AccountingCode, CoilData = coil.CoilData, AirPressDrop = coil.AirPressDrop, AirVelocity = coil.AirVelocity,
			HydrPressDrop = coil.HydrPressDrop, OutletTemperature = coil.OutletTemperature, OutletRelHumidity = coil.OutletRelHumidity,
			UsablePower = coil.UsablePower, WaterFlowRate = coil.WaterFlowRate,
		};

		/// <summary>Relative humidity after sensible heating or cooling at constant moisture, capped at 100 %.</summary>
		internal static double Rh(double fromTemp, double fromRh, double toTemp) =>
			Math.Round(Math.Min(100, fromRh * Saturation(fromTemp) / Saturation(toTemp)), 1);

		static double Saturation(double t) => 610.94 * Math.Exp(17.625 * t / (t + 243.04));
	}
}
