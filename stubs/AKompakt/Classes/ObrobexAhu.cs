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
					DuctConnection = $"Ø {Math.Round(Math.Sqrt(4 * (n / 3600 / 4) / Math.PI) * 1000 / 25) * 25}",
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
						: this.heater == (int)AhuHeater.Dx ? AhuHeater.DuctHeater : AhuHeater.WaterHeater,
					// The search's Any leaves the side open; the unit is then made with the right one.
					AhuInspSide = inspSide == (int)AhuInspSide.Any ? AhuInspSide.Right : (AhuInspSide)inspSide,
					AhuMotor = AhuMotor.ECmotor,
					AhuType = kind == (int)AhuType.Runaround ? AhuType.Counterflow : (AhuType)kind,
					AhuVersion = (AhuVersion)layout,
				},
				MagiCadData = new MagiCadData
				{
					CasingPdSupply = Polynomial(7, 0, CasingK),
					CasingPdExhaust = Polynomial(7, 0, CasingK),
					FanDataPM = "",
					// The fans' top curves less the casing, filter and (supply) water coil drops give the unit's
					// external pressure curve, less the rotor's drop.
					FanPerformanceMaxSupply = Polynomial(11, ShutOffPressure, -ShutOffPressure / MaxFlow / MaxFlow + CasingK + (60 + 40) / n / n),
					FanPerformanceMaxExhaust = Polynomial(11, ShutOffPressure, -ShutOffPressure / MaxFlow / MaxFlow + CasingK + 40 / n / n),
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
		double CasingK => 100 / Nominal / Nominal;
		double MaxFanPower => MaxFlow / 3600 * (ShutOffPressure + InternalPressure) / FanEfficiency / 1000;
		/// <summary>Temperature efficiency of the heat recovery, 0 to 1.</summary>
		internal double Efficiency => new[] { 0, 0.8, 0.65, 0, 0.88, 0.8, 0.55 }[kind];

		/// <summary>External pressure at a flow.</summary>
		internal double Pressure(double flow) => ShutOffPressure * (1 - Math.Pow(flow / MaxFlow, 2));

		/// <summary>The unit's code; runaround units carry "-ER", and RHP units start with their marker.</summary>
		internal static string Code(int ahuId)
		{
			int kind = ahuId / 10000, size = ahuId % 100;
			double nominal = Math.Round(400 * Math.Pow(1.35, size - 1) / 100) * 100;
			string controller = nominal <= 1000 ? "C4" : nominal <= 4000 ? "C5" : "C6";
			return $"{(kind == (int)AhuType.RHP ? "" : "RENDANEX-")}{Markers[kind]}-{nominal / 10}-{Layouts[ahuId / 100 % 10]}-{controller}-{Heaters[ahuId / 1000 % 10]}{(kind == (int)AhuType.Runaround ? "-ER" : "")}";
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
				SummerDCWDCF = ductCooler != (int)AhuDuctCooler.None ? Cooler(summer, summerConditions) : null,
				WinterDuctChangeoverDHCW = w.changeover,
				SummerDuctChangeoverDHCW = s.changeover,
				WinterPreHeater = winterConditions.PreheaterIsUsed ? new PreHeater
				{
					MaxPower = Math.Round(Nominal / 3600 * 1.2 * 15, 1),
					UsablePower = Math.Round(winter.SupplyFlow / 3600.0 * 1.2 * Math.Max(0, -5 - winterConditions.OutdoorTemp), 2),
					OutletTemperature = Math.Max(winterConditions.OutdoorTemp, -5),
					OutletRelHumidity = Rh(winterConditions.OutdoorTemp, winterConditions.OutdoorRh, Math.Max(winterConditions.OutdoorTemp, -5)),
				} : null,
			};
		}

		(bool error, Vd vd, Hed hed, Hcd hcd, PPU ppu, DX dx, DuctChangeoverDHCW changeover) Season(FlowPressData flows, TempHumidData c, bool heating)
		{
			double qs = flows.SupplyFlow, qe = kind == (int)AhuType.Supply ? 0 : flows.ExhaustFlow;
			double internalS = InternalPressure * Math.Pow(qs / Nominal, 2), internalE = InternalPressure * Math.Pow(qe / Nominal, 2);
			double powerS = qs / 3600 * (flows.SupplyPress + internalS) / FanEfficiency;
			double powerE = qe / 3600 * (flows.ExhaustPress + internalE) / FanEfficiency;
			var vd = new Vd
			{
				SupplyFanStaticPress = flows.SupplyPress + internalS, ExhaustFanStaticPress = flows.ExhaustPress + internalE,
				SupplyFanUsablePower = Math.Round(powerS), ExhaustFanUsablePower = Math.Round(powerE),
				SupplyFanRotatingSpeed = Math.Round(3000 * Math.Sqrt((flows.SupplyPress + internalS) / (ShutOffPressure + InternalPressure))),
				ExhaustFanRotatingSpeed = Math.Round(3000 * Math.Sqrt((flows.ExhaustPress + internalE) / (ShutOffPressure + InternalPressure))),
				SupplyFanRunningCurrent = Math.Round(powerS / 230, 2), ExhaustFanRunningCurrent = Math.Round(powerE / 230, 2),
				SupplyFanSfp = qs > 0 ? Math.Round(powerS / 1000 / (qs / 3600), 2) : 0, ExhaustFanSfp = qe > 0 ? Math.Round(powerE / 1000 / (qe / 3600), 2) : 0,
				SupplyFanOverallEfficiency = FanEfficiency * 100, SupplyFanStaticEfficiency = FanEfficiency * 100 * 0.9,
				FilterPdSupply = Math.Round(60 * Math.Pow(qs / Nominal, 2)), FilterPdExhaust = Math.Round(40 * Math.Pow(qe / Nominal, 2)),
				InputPower = Math.Round(powerS + powerE, 1), MaxCurrent = SelectUnitData.AhuGeneralData.MaxCurrent,
				NominalVoltage = SelectUnitData.AhuGeneralData.SupplyVoltage,
				SupplyLw = Sound(qs, flows.SupplyPress), OutdoorLw = Sound(qs, internalS), ExtractLw = Sound(qe, internalE), ExhaustLw = Sound(qe, flows.ExhaustPress),
				BypassLw = Sound(qs, internalS / 2), CasingLw = Sound(qs, internalS / 4),
				CasingLp1M = Sound(qs, internalS / 16), CasingLp3M = Sound(qs, internalS / 64),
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
				SupplyHumEfficiency = kind == (int)AhuType.Rotary || kind == (int)AhuType.RHP ? 60 : 0, SupplyEnergyRecovery = Math.Round(Math.Abs(sensible), 2),
				SensibleHeat = Math.Round(Math.Abs(sensible), 2), LatentHeat = 0, TotalHeat = Math.Round(Math.Abs(sensible), 2),
				OACF = 1,
			};
			double air = 1.2 * qs / 3600, coilInlet = afterHrs;
			if (kind == (int)AhuType.RHP)
			{
				// The heat pump brings the air from the rotor towards the set point, up to a 15 K lift at the nominal flow.
				double capacity = Math.Min(air * Math.Abs(c.SetPointTemp - afterHrs), 1.2 * Nominal / 3600 * 15);
				coilInlet = air > 0 ? afterHrs + Math.Sign(c.SetPointTemp - afterHrs) * capacity / air : afterHrs;
				hed.CapacityControlRHP = 1;
				hed.CompressorCountRHP = 1;
				hed.CompressorCapacityRHP = hed.TotalCapacityRHP = Math.Round(capacity, 2);
				hed.CopEerRHP = hed.SystemCopEerRHP = 3.5;
				hed.ElectricalPowerRHP = Math.Round(capacity / 3.5, 2);
				hed.CondensationTemperatureRHP = heating ? c.SetPointTemp + 15 : outdoor + 15;
				hed.EvaporationTemperatureRHP = heating ? outdoor - 8 : c.SetPointTemp - 8;
				hed.TemperatureEfficiencyRHP = eta * 100;
				hed.SupplyAirOutTemperatureRHP = Math.Round(coilInlet, 1);
				hed.SupplyAirOutRelHumidityRHP = Rh(outdoor, c.OutdoorRh, coilInlet);
				hed.ExhaustAirOutTemperatureRHP = Math.Round(exhaustOut, 1);
				hed.ExhaustAirOutRelHumidityRHP = hed.ExhaustOutletRelHumidity;
				hed.SupplyAirPressureDropRHP = hed.ExhaustAirPressureDropRHP = hed.SupplyPressDrop;
				hed.SupplyAirVelocityRHP = hed.ExhaustAirVelocityRHP = hed.SupplyAirFaceVelocity;
				hed.MaxCurrentRHP = Math.Round(capacity / 3.5 * 1000 / 400 / Math.Sqrt(3), 1);
				hed.VoltageRHP = "3x 400";
				hed.RhpRefrigerant = RefrigerantType.R410A.ToString();
				hed.FreonMassRHP = Math.Round(capacity * 0.3, 1).ToString();
			}

			// The changeover coil heats in winter and cools in summer to the season's set point, with its own water.
			DuctChangeoverDHCW changeover = null;
			if (ductChangeover)
			{
				double change = heating ? Math.Max(0, c.AirOutParameterValue - coilInlet) : Math.Min(0, c.AirOutParameterValue - coilInlet);
				var (flow, drop) = Water(air * change, heating ? c.CoilTempIn : c.SummerWaterInTemperatureChangeOver, heating ? c.CoilTempOut : c.SummerWaterOutTemperatureChangeOver);
				changeover = new DuctChangeoverDHCW
				{
					AccountingCode = $"DHCW-{Size:00}",
					CoilData = new CoilData { ProductCode = $"DHCW{Nominal / 10}-4R", Nomenclature = $"{Nominal / 10}-4R", ConnectionIn = Pipe, ConnectionOut = Pipe },
					AirPressDrop = Math.Round(40 * Math.Pow(qs / Nominal, 2)), AirVelocity = Math.Round(2.5 * qs / Nominal, 2),
					OutletTemperature = Math.Round(coilInlet + change, 1), OutletRelHumidity = Rh(outdoor, c.OutdoorRh, coilInlet + change),
					UsablePower = Math.Round(Math.Abs(air * change), 2), WaterFlowRate = flow, HydrPressDrop = drop,
				};
				coilInlet += change;
			}

			// The heater brings the air from the heat recovery (and heat pump) to the set point; it never cools. A unit with
			// no heater, and one whose heater is the DX coil, has no coil here.
			double coilPower = Math.Max(0, air * (c.SetPointTemp - coilInlet));
			bool electric = heater == (int)AhuHeater.Electric, coil = heater != (int)AhuHeater.None && heater != (int)AhuHeater.Dx;
			bool water = coil && !electric;
			double coilOut = coil && air > 0 ? coilInlet + coilPower / air : coilInlet;
			var hcd = new Hcd
			{
				HeaterCoolerType = electric ? AhuHeaterCooler.ElectricalHeater : !heating && water && coilPower > 0 ? AhuHeaterCooler.HotWater : AhuHeaterCooler.Heater,
				AccountingCode = coil ? $"HW-{Size:00}" : null,
				CoilData = coil ? new CoilData { ProductCode = $"HW{Nominal / 10}-2R", Nomenclature = $"{Nominal / 10}-2R", ConnectionIn = Pipe, ConnectionOut = Pipe } : new CoilData(),
				AirPressDrop = coil ? Math.Round(30 * Math.Pow(qs / Nominal, 2)) : 0, AirVelocity = Math.Round(2.5 * qs / Nominal, 2),
				MaxPower = coil ? Math.Round(Nominal / 3600 * 1.2 * 30, 1) : 0,
				UsablePower = coil ? Math.Round(coilPower, 2) : 0,
				OutletTemperature = Math.Round(coilOut, 1), OutletRelHumidity = Rh(outdoor, c.OutdoorRh, coilOut),
			};
			if (water)
			{
				(hcd.WaterFlowRate, hcd.HydrPressDrop) = Water(hcd.UsablePower, heating ? c.CoilTempIn : c.SummerWaterInTemperatureChangeOver,
					heating ? c.CoilTempOut : c.SummerWaterOutTemperatureChangeOver);
			}
			// The smallest valve of the series that passes the flow (m³/h) with at most 9 kPa. A three-way valve is given
			// as the valve, every other type as a mixing point with a pump.
			double kvs = new[] { 1, 1.6, 2.5, 4, 6.3, 10 }.FirstOrDefault(k => hcd.WaterFlowRate / 1000 <= 0.3 * k);
			kvs = kvs > 0 ? kvs : 10;
			double valvePd = 100 * Math.Pow(hcd.WaterFlowRate / 1000 / kvs, 2); // kPa
			bool threeWay = valveType == (int)AhuValveType.ThreeWay, pump = water && !threeWay && valveType != (int)AhuValveType.None;
			var ppu = new PPU
			{
				PpuCode = $"PPU-{kvs}", PPUBuhKodas = $"PPU{kvs * 10:0}",
				Valve = water && threeWay ? $"3W DN15 Kvs {kvs}" : null,
				ValveBuhKodas = $"V{kvs * 10:0}", Actuator = "24 V 0-10 V", ActuatorBuhKodas = "ACT24",
				PumpType = pump ? "25-40" : null, PumpFullCode = pump ? "PUMP 25-40 180" : null,
				Kvs = kvs, FinalValvePD = Math.Round(valvePd, 2), SecCircuitPD = hcd.HydrPressDrop, PrimCircPD = Math.Round(valvePd + hcd.HydrPressDrop, 2),
				Authority = valvePd + hcd.HydrPressDrop > 0 ? Math.Round(valvePd / (valvePd + hcd.HydrPressDrop), 2) : 0,
				SafetyOnPressure = 3, TotalCapacity = hcd.UsablePower,
			};
			// The DX coil heats or cools the air from the heat recovery to the set point.
			double dxPower = air * (c.SetPointTemp - coilInlet);
			var dx = new DX
			{
				CoilData = new CoilData { ProductCode = $"DX{Nominal / 10}", Nomenclature = $"DX{Nominal / 10}-3R", ConnectionIn = "1/2", ConnectionOut = "16" },
				AirPressDrop = Math.Round(30 * Math.Pow(qs / Nominal, 2)), AirVelocity = Math.Round(2.5 * qs / Nominal, 2), DryAirPressureDrop = Math.Round(24 * Math.Pow(qs / Nominal, 2)),
				OutletTemperature = c.SetPointTemp, OutletRelHumidity = Rh(outdoor, c.OutdoorRh, c.SetPointTemp),
				SensibleCapacity = Math.Round(Math.Abs(dxPower), 2), UsablePower = Math.Round(Math.Abs(dxPower), 2),
				RefrigerantFlowRate = Math.Round(Math.Abs(dxPower) / 200, 3), HydrPressDrop = 15,
			};
			bool error = flows.IsUsed && (qs > MaxFlow || flows.SupplyPress > Pressure(qs));
			return (error, vd, hed, hcd, ppu, dx, changeover);
		}

		/// <summary>Water pipe connections, in inches.</summary>
		string Pipe => Nominal <= 2000 ? "3/4" : "1 1/4";

		/// <summary>
		/// The duct cooler after the unit: it cools the air the caller names to the wanted temperature (type 0) or by the
		/// wanted capacity in kW (type 1); a water cooler with its own water, a refrigerant one at 200 kJ/kg.
		/// </summary>
		DCWDCF Cooler(FlowPressData flows, TempHumidData c)
		{
			bool refrigerant = ductCooler == (int)AhuDuctCooler.RefrigerantBase;
			double air = 1.2 * flows.SupplyFlow / 3600, inlet = c.DuctAirCoolerInletTemp;
			double capacity = c.AirOutParameterType == 0 ? air * (inlet - c.AirOutParameterValue) : c.AirOutParameterValue;
			double outlet = c.AirOutParameterType == 0 ? c.AirOutParameterValue : air > 0 ? inlet - capacity / air : inlet;
			var (water, drop) = Water(capacity, c.CoilTempIn, c.CoilTempOut);
			string model = (refrigerant ? "DCF-" : "DCW-") + $"{Size:00}";
			return new DCWDCF
			{
				Model = model, AccountingCode = model.Replace("-", ""),
				CoilData = new CoilData { ProductCode = model + "-4R", Nomenclature = $"{Nominal / 10}-4R", ConnectionIn = refrigerant ? "1/2" : Pipe, ConnectionOut = refrigerant ? "16" : Pipe },
				InletTemperature = inlet, InletRelHumidity = c.DuctAirCoolerInletRh,
				OutletTemperature = Math.Round(outlet, 1), OutletRelHumidity = Rh(inlet, c.DuctAirCoolerInletRh, outlet),
				AirPressDrop = Math.Round(40 * Math.Pow(flows.SupplyFlow / Nominal, 2)), DryAirPressureDrop = Math.Round(32 * Math.Pow(flows.SupplyFlow / Nominal, 2)),
				AirVelocity = Math.Round(2.5 * flows.SupplyFlow / Nominal, 2),
				SensibleCapacity = Math.Round(capacity, 2), UsablePower = Math.Round(capacity, 2),
				WaterFlowRate = refrigerant ? Math.Round(Math.Abs(capacity) / 200, 3) : water, HydrPressDrop = refrigerant ? 15 : drop,
			};
		}

		/// <summary>The water flow (dm³/h) that carries a capacity (kW) between two water temperatures, and its drop in the coil (kPa).</summary>
		(double flow, double drop) Water(double capacity, double waterIn, double waterOut)
		{
			double span = Math.Abs(waterIn - waterOut);
			double flow = span > 0 ? Math.Round(Math.Abs(capacity) / (4.19 * span) * 3600) : 0;
			return (flow, Math.Round(20 * Math.Pow(flow / (Nominal / 2), 2), 1));
		}

		/// <summary>Eight octave bands, 63 Hz to 8 kHz, from a flow and a pressure, then their A-weighted total.</summary>
		static double[] Sound(double q, double p)
		{
			double[] bands = Enumerable.Range(0, 8).Select(i => Math.Round(40 + 10 * Math.Log10(Math.Max(q, 1)) + 10 * Math.Log10(Math.Max(p, 1)) - 3 * Math.Abs(i - 2), 1)).ToArray();
			double total = 10 * Math.Log10(bands.Select((l, i) => Math.Pow(10, (l + AWeighting[i]) / 10)).Sum());
			return bands.Concat(new[] { Math.Round(total, 1) }).ToArray();
		}

		static readonly double[] AWeighting = { -26.2, -16.1, -8.6, -3.2, 0, 1.2, 1, -1.1 };

		/// <summary>Relative humidity after sensible heating or cooling at constant moisture, capped at 100 %.</summary>
		internal static double Rh(double fromTemp, double fromRh, double toTemp) =>
			Math.Round(Math.Min(100, fromRh * Saturation(fromTemp) / Saturation(toTemp)), 1);

		static double Saturation(double t) => 610.94 * Math.Exp(17.625 * t / (t + 243.04));
	}
}
