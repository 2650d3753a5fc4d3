/*
 * Computes the performance of one rotary enthalpy wheel for one season from that season's supply
 * and extract conditions and the unit's database record. The constructor does all the work in a
 * fixed order. It maps the two streams onto the H and C sides and derives the inlet psychrometrics
 * and face velocities. It estimates the H-side temperature and humidity efficiencies empirically.
 * It then gets the C-side outlet state from energy and moisture balances and back-calculates the
 * C-side efficiencies from that state. The private helpers read and write the same properties, so
 * each one relies on the steps before it, and any helper that rejects a value throws and aborts
 * the whole calculation.
 */
using System;
using AlreTra.Models.Support;
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.Efficiency;
using AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.CharacteristicsHE;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy
{
    public class Calculations
    {
        /// <summary>
        /// Database record of the selected unit; supplies the rotor diameter and every empirical
        /// coefficient used below.
        /// </summary>
        private heat_exchangers_rotary_enthalpy Technical { get; set; }
        private Season Input { get; set; }

        public HC StandardAirflow { get; set; }
        public HC InputTemperature { get; set; }
        public HC InputRelativeHumidity { get; set; }
        /// <summary>
        /// Properties created with new HC() are filled one side at a time, while the others are
        /// replaced by whole new objects in the constructor.
        /// </summary>
        public HC OutputTemperature { get; set; } = new HC();
        public HC OutputRelativeHumidity { get; set; } = new HC();
        public HC InputAirflow { get; set; }
        public HC OutputAirflow { get; set; } = new HC();
        public HC InputAbsoluteHumidity { get; set; }
        public HC OutputAbsoluteHumidity { get; set; } = new HC();
        public HC InputEnthalpy { get; set; }
        public HC OutputEnthalpy { get; set; } = new HC();
        public HC InputWetBulbTemperature { get; set; }
        public HC OutputWetBulbTemperature { get; set; } = new HC();
        public HC MassFlow { get; set; }
        public HC FaceAirVelocity { get; set; }
        public HC RecoveryOfMoisture { get; set; } = new HC();
        public HC TemperatureEfficiency { get; set; } = new HC();
        public HC HumidityEfficiency { get; set; } = new HC();
        public HC AirPressureDrop { get; set; }
        public HC HeatRecovery { get; set; } = new HC();
        public double RotorDiameter { get; private set; }
        /// <summary>
        /// These six values are set only when CalculateHumidityEfficiencyHeating runs, so they stay
        /// 0 when both inlet humidities fall below the dryness threshold.
        /// </summary>
        public double MinHumidityEfficiencyForHeatingProcess { get; private set; }
        public double MaxHumidityEfficiencyForHeatingProcess { get; private set; }
        public double AbsoluteHumidityMaxH { get; private set; }
        public double RelativeHumidityBoundZeroC { get; private set; }
        public double RelativeHumidityBoundFirstC { get; private set; }
        public double RelativeHumidityBoundSecondC { get; private set; }

        public Calculations(Input input, heat_exchangers_rotary_enthalpy tech, string season)
        {
            Technical = tech;

            // In winter H takes the supply values and C the extract values; summer swaps them, so
            // everything below works on H and C regardless of season.
            if (season == "winter")
            {
                Input = input.Seasons.Winter;
                StandardAirflow = new HC(Input.Supply.StandardAirflow, Input.Extract.StandardAirflow);
                InputTemperature = new HC(Input.Supply.Temperature, Input.Extract.Temperature);
                InputRelativeHumidity = new HC(Input.Supply.RelativeHumidity, Input.Extract.RelativeHumidity);
            }
            else if (season == "summer")
            {
                Input = input.Seasons.Summer;
                StandardAirflow = new HC(Input.Extract.StandardAirflow, Input.Supply.StandardAirflow);
                InputTemperature = new HC(Input.Extract.Temperature, Input.Supply.Temperature);
                InputRelativeHumidity = new HC(Input.Extract.RelativeHumidity,Input.Supply.RelativeHumidity);
            }

            RotorDiameter = tech.rotor_diameter;

            // HEATING PROCESS
            InputAirflow = new HC(AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, InputTemperature.H), AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, InputTemperature.C));

            InputAbsoluteHumidity = new HC(Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.H, InputTemperature.H), Physics.CalculateAbsoluteHumidity(InputRelativeHumidity.C, InputTemperature.C));

            InputEnthalpy = new HC(Physics.CalculateEnthalpyByRH(InputRelativeHumidity.H, InputTemperature.H), Physics.CalculateEnthalpyByRH(InputRelativeHumidity.C, InputTemperature.C));
            InputWetBulbTemperature = new HC(Physics.CalculateWetBulbTemperature(InputEnthalpy.H, InputTemperature.H), Physics.CalculateWetBulbTemperature(InputEnthalpy.C, InputTemperature.C));
            // Mass flow comes from the standard airflow, not the temperature-corrected one, and
            // its H/C ratio drives the empirical formulas and both balances.
            MassFlow = new HC(Physics.CalculateMassAirflow(StandardAirflow.H), Physics.CalculateMassAirflow(StandardAirflow.C));
            // Uses the temperature-corrected airflow; the helper throws when the velocity leaves
            // the 0.49 to 5.01 range, before any efficiency is computed.
            FaceAirVelocity = new HC(FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.H, Technical.rotor_diameter), FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.C, Technical.rotor_diameter));
            // Only the H efficiency is estimated empirically; the C efficiency is back-calculated
            // from the C outlet temperature further down.
            TemperatureEfficiency.H = TemperatureEfficiencyCalculation.CalculateEmpiricallyTemperatureEfficiency(Technical.reference_point_of_temperature_efficiency, Technical.velocity_coefficient_of_temperature_efficiency, Technical.mass_flow_coefficient_of_temperature_efficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C);

            // The empirical value already lies between 0 and 100, and here it is further capped at
            // the unit's own maximum.
            if (TemperatureEfficiency.H > tech.maximum_temperature_efficiency)
            {
                TemperatureEfficiency.H = tech.maximum_temperature_efficiency;
            }

            // Example: efficiency 75, H inlet -10, C inlet 20 gives 0.75 * 30 - 10 = 12.5.
            OutputTemperature.H = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiency.H, InputTemperature.H, InputTemperature.C);

            // When both inlet relative humidities are practically zero, no moisture can move, so
            // the humidity curve is skipped and both efficiencies are set to 0.
            if (InputRelativeHumidity.H < 0.001 && InputRelativeHumidity.C < 0.001)
            {
                HumidityEfficiency.H = 0;
                HumidityEfficiency.C = 0;
            }
            else
            {
                CalculateHumidityEfficiencyHeating();
            }

            OutputAirflow.H = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, OutputTemperature.H);
            OutputEnthalpy.H = Physics.CalculateEnthalpyByRH(OutputRelativeHumidity.H, OutputTemperature.H);
            OutputWetBulbTemperature.H = Physics.CalculateWetBulbTemperature(OutputEnthalpy.H, OutputTemperature.H);
            // Dividing by 3600 turns the per-hour mass flow into a per-second rate; for example,
            // 1200 * 15 / 3600 = 5. The C side gets the exact negative.
            HeatRecovery.H = MassFlow.H * (OutputEnthalpy.H - InputEnthalpy.H) / 3600;
            HeatRecovery.C = -HeatRecovery.H;

            // Energy balance: with MassFlow.H 1200, MassFlow.C 1000 and an H enthalpy rise of 10,
            // the C enthalpy falls by 12. This must run before
            // CalculateCoolingProcessCharacteristics, which reads OutputEnthalpy.C.
            OutputEnthalpy.C = InputEnthalpy.C - (MassFlow.H / MassFlow.C) * (OutputEnthalpy.H - InputEnthalpy.H);

            // Removes the water share from the total mass flow; for example, 1200 / (5 / 1000 + 1)
            // ≈ 1194.03.
            double massAirflowDryH = MassFlow.H / (InputAbsoluteHumidity.H / 1000 + 1);

            RecoveryOfMoisture.H = (OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H) / 1000 * massAirflowDryH;

            //================================================================
            // COOLING PROCESS

            // process calculation
            CalculateCoolingProcessCharacteristics();

            //output characteristics
            OutputAirflow.C = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, OutputTemperature.C);
            OutputWetBulbTemperature.C = Physics.CalculateWetBulbTemperature(OutputEnthalpy.C, OutputTemperature.C);

            // Back-calculated from the balanced C outlet temperature; this call throws only if the
            // result is negative.
            TemperatureEfficiency.C = TemperatureEfficiencyCalculation.CalculateTemperatureEfficiency(InputTemperature.C, InputTemperature.H, OutputTemperature.C);
            
            // Back-calculated from the balanced C outlet humidity; it throws outside 0 to 100.
            HumidityEfficiency.C = HumidityEfficiencyCalculation.CalculateHumidityEfficiency(InputAbsoluteHumidity.C, InputAbsoluteHumidity.H, OutputAbsoluteHumidity.C);

            //================================================================
            // COMMON CHARACTERISTICS

            // aerodynamic pressure drop
            AirPressureDrop = AirPressureDropCalculation.CalculateAirPressureDrop(Technical, FaceAirVelocity);
        }

        /// <summary>
        /// Sets the H humidity efficiency from a piecewise curve in the C inlet relative humidity,
        /// between an empirical minimum and maximum. It then derives the H outlet humidity and
        /// clamps it at saturation. It needs FaceAirVelocity, MassFlow, the inlet humidities and
        /// OutputTemperature.H to be set already.
        /// </summary>
        private void CalculateHumidityEfficiencyHeating()
        {
            // The minimum and maximum use separate coefficient sets with the same formula, and
            // each throws outside 0 to 100.
            MinHumidityEfficiencyForHeatingProcess = HumidityEfficiencyCalculation.CalculateEmpiricallyHumidityEfficiency(Technical.reference_point_of_humidity_efficiency, Technical.velocity_coefficient_of_humidity_efficiency, Technical.mass_flow_coefficient_of_humidity_efficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C);
            MaxHumidityEfficiencyForHeatingProcess = HumidityEfficiencyCalculation.CalculateEmpiricallyHumidityEfficiency(Technical.max_reference_point_of_humidity_efficiency, Technical.max_velocity_coefficient_of_humidity_efficiency, Technical.max_mass_flow_coefficient_of_humidity_efficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C);

            AbsoluteHumidityMaxH = Physics.CalculateAbsoluteHumidity(100, InputTemperature.H);

            // Bound zero is the relative humidity that the H side's saturated absolute humidity
            // would have at the C inlet temperature.
            RelativeHumidityBoundZeroC = Physics.CalculateRelativeHumidity(AbsoluteHumidityMaxH, InputTemperature.C);

            // The span above bound zero is split 4/15, 7/15 and 4/15; for example, bound zero 30
            // gives bounds of about 48.67 and 81.33.
            RelativeHumidityBoundFirstC = RelativeHumidityBoundZeroC + (100 - RelativeHumidityBoundZeroC) * 4.0 / 15;
            RelativeHumidityBoundSecondC = RelativeHumidityBoundFirstC + (100 - RelativeHumidityBoundZeroC) * 7.0 / 15;

            //  1---2 Irregular Area
            //curved lines1
            if (InputRelativeHumidity.C < RelativeHumidityBoundZeroC)
            {
                HumidityEfficiency.H = MinHumidityEfficiencyForHeatingProcess;
            }

            // 2---3 with quadratic dependency
            //curved lines2
            else if (InputRelativeHumidity.C < RelativeHumidityBoundFirstC)
            {
                double firstMiddleValue = (MinHumidityEfficiencyForHeatingProcess + MaxHumidityEfficiencyForHeatingProcess) / 2;
                // The coefficient is built from the segment width and the rise from the minimum to
                // the midpoint value, and it is applied to the squared distance from bound zero.
                QuadraticFunction parametersFirst = new QuadraticFunction(RelativeHumidityBoundFirstC - RelativeHumidityBoundZeroC, firstMiddleValue - MinHumidityEfficiencyForHeatingProcess);

                HumidityEfficiency.H = MinHumidityEfficiencyForHeatingProcess + parametersFirst.CoefficientQuadraticFunction * (InputRelativeHumidity.C - RelativeHumidityBoundZeroC) * (InputRelativeHumidity.C - RelativeHumidityBoundZeroC);
            }

            // 3---4 with tangential dependency
            //curved lines3
            else if (InputRelativeHumidity.C < RelativeHumidityBoundSecondC)
            {
                double secondMiddleValue = (MinHumidityEfficiencyForHeatingProcess + MaxHumidityEfficiencyForHeatingProcess) / 2;

                double currentQuadraticValue = InputRelativeHumidity.C - RelativeHumidityBoundFirstC;
                double maxQuadraticValue = RelativeHumidityBoundSecondC - RelativeHumidityBoundFirstC;

                // The argument runs from 0 at the first bound to 3 at the second.
                double argument = 3 * currentQuadraticValue / maxQuadraticValue;

                // The exponential ratio is tanh(argument), so the efficiency rises from the
                // midpoint at 0 to about 99.5% of the way to the maximum at 3.
                HumidityEfficiency.H = secondMiddleValue + (MaxHumidityEfficiencyForHeatingProcess - secondMiddleValue) * (Math.Exp(argument) - Math.Exp(-argument)) / (Math.Exp(argument) + Math.Exp(-argument));

                // Keeps the result from going above the maximum.
                if (HumidityEfficiency.H > MaxHumidityEfficiencyForHeatingProcess)
                {
                    HumidityEfficiency.H = MaxHumidityEfficiencyForHeatingProcess;
                }
            }

            // 4--- Constant Dependency
            // curved lines4
            else
            {
                HumidityEfficiency.H = MaxHumidityEfficiencyForHeatingProcess;
            }

            OutputAbsoluteHumidity.H = HumidityEfficiencyCalculation.CalculateOutputAbsoluteHumidity(HumidityEfficiency.H, InputAbsoluteHumidity.H, InputAbsoluteHumidity.C);

            double saturatedAbsoluteHumidityH = Physics.CalculateAbsoluteHumidity(100, OutputTemperature.H);

            // If the mixed outlet humidity exceeds saturation at the outlet temperature, it is
            // clamped to saturation. The efficiency is then recomputed so that it matches the
            // moisture actually moved.
            if (OutputAbsoluteHumidity.H > saturatedAbsoluteHumidityH)
            {
                OutputAbsoluteHumidity.H = saturatedAbsoluteHumidityH;
                OutputRelativeHumidity.H = 100;
                HumidityEfficiency.H = HumidityEfficiencyCalculation.CalculateHumidityEfficiency(InputAbsoluteHumidity.H, InputAbsoluteHumidity.C, OutputAbsoluteHumidity.H);
            }
            else
            {
                OutputRelativeHumidity.H = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H , OutputTemperature.H);
            }
        }

        /// <summary>
        /// Derives the C outlet state from moisture and energy balances; it must run after
        /// OutputEnthalpy.C and OutputAbsoluteHumidity.H are set.
        /// </summary>
        private void CalculateCoolingProcessCharacteristics()
        {
            // Moisture balance with the same mass-flow ratio as the enthalpy balance.
            OutputAbsoluteHumidity.C = InputAbsoluteHumidity.C - (MassFlow.H / MassFlow.C) * (OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H);
            OutputTemperature.C = Physics.CalculateTemperatureByEnthalpyAndAbsoluteHumidity(OutputEnthalpy.C, OutputAbsoluteHumidity.C);

            // Above the outlet humidity, saturation at the computed temperature means the air is
            // unsaturated, so only the relative humidity is derived.
            if (Physics.CalculateAbsoluteHumidity(100, OutputTemperature.C) > OutputAbsoluteHumidity.C)
            {
                OutputRelativeHumidity.C = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.C , OutputTemperature.C);
            }
            else
            {
                OutputRelativeHumidity.C = 100;
                // Otherwise the outlet point moves along its enthalpy to the saturation curve,
                // found by bisection between the two inlet temperatures; the temperature is then
                // recomputed from that point.
                OutputAbsoluteHumidity.C = IntersectionPoint.IPEnthalpyAndRelativeHumidity100.CalculateAbsoluteHumidityOfIntersectionPoint(InputTemperature.H, InputTemperature.C, OutputEnthalpy.C);
            
                OutputTemperature.C = Physics.CalculateTemperatureByEnthalpyAndAbsoluteHumidity(OutputEnthalpy.C, OutputAbsoluteHumidity.C);
            }

            // Same dry-air correction as on the H side, here for the C mass flow.
            double massAirflowDryC = MassFlow.C / (InputAbsoluteHumidity.C / 1000 + 1);

            RecoveryOfMoisture.C = (OutputAbsoluteHumidity.C - InputAbsoluteHumidity.C) / 1000 * massAirflowDryC;
        }
    }
}
