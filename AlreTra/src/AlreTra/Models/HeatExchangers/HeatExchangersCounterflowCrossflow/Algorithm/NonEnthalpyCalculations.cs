/*
 * Computes the outlet state of both air streams, held as H and C values, entirely inside the
 * constructor, keeping the H stream's absolute humidity fixed. It takes face velocities from the
 * input flows and an empirical dry temperature efficiency for H, derives C's efficiency from the
 * mass-flow ratio, then tests whether the C stream cools below saturation. Without condensation
 * both streams change temperature at constant absolute humidity. With condensation it finds two
 * critical relative humidities of the C inlet, raises the H enthalpy gain by up to 11.5 %, and
 * balances enthalpy to get C's outlet and the condensate. Pressure drop and strict efficiency
 * checks close the run.
 */
using System;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.CharacteristicsHE;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Efficiency;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.IntersectionPoint;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm
{
    public class NonEnthalpyCalculations : Calculations
    {
        /// <summary>
        /// Lowest whole-number C inlet relative humidity, from 1 to 100, at which the C inlet holds
        /// more water than saturated air at its dry-case outlet temperature. It is set only on the
        /// condensation path and left unchanged if no value qualifies.
        /// </summary>
        public double FirstCriticalPointRelativeHumidity { get; private set; }
        /// <summary>
        /// Whole-number C inlet relative humidity, searched upward from the first critical point,
        /// at which the matching C state reaches above 99.8 % relative humidity. That state lies on
        /// the line from saturated air at the H inlet temperature to the C inlet state. At or above
        /// it, the C outlet is treated as saturated.
        /// </summary>
        public double SecondCriticalPointRelativeHumidity { get; private set; }

        /// <summary>
        /// Dry values assume nothing condenses; wet values are the final ones and equal the dry
        /// ones when nothing condenses.
        /// </summary>
        HC temperatureEfficiencyDry = new HC();
        public HC TemperatureEfficiencyDry
        {get{return temperatureEfficiencyDry;} set{ temperatureEfficiencyDry = value;}}

        HC temperatureEfficiencyWet = new HC();
        public HC TemperatureEfficiencyWet
        {get{return temperatureEfficiencyWet;} set{ temperatureEfficiencyWet = value;}}

        HC heatRecoveryDry = new HC();
        public HC HeatRecoveryDry
        {get{return heatRecoveryDry;} set{ heatRecoveryDry = value;}}
        
        HC heatRecoveryWet = new HC();
        public HC HeatRecoveryWet
        {get{return heatRecoveryWet;} set{ heatRecoveryWet = value;}}
        
        /// <summary>
        /// Stored so the private steps can read MaximumTemperatureEfficiency.
        /// </summary>
        DTO.HeatExchanger HeatExchanger { get; set; }
        
        public NonEnthalpyCalculations(Input input, DTO.HeatExchanger heatExchanger, bool isWinter) : base(input, isWinter, false)
        {
            // Must be set before the helper methods run, since
            // CalculateTemperatureParametersOfHeatingProcess reads it.
            HeatExchanger = heatExchanger;

            // Throws if either stream's face velocity is outside 0.5 to 5.
            FaceAirVelocity = new HC(
                FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.H, heatExchanger.EdgeDimension, input.Width),
                FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.C, heatExchanger.EdgeDimension, input.Width)
            );

            OutputAbsoluteHumidity.H = InputAbsoluteHumidity.H; // Humidity of one flow should not change in this type of heat exchangers

            TemperatureEfficiencyDry.H = TemperatureEfficiencyCalculation.CalculateEmpiricallyTemperatureEfficiency(
                heatExchanger.ReferencePointOfTemperatureEfficiency, heatExchanger.VelocityCoefficientOfTemperatureEfficiency,
                heatExchanger.MassFlowCoefficientOfTemperatureEfficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C
            );
            // Scaling by the mass-flow ratio makes ε_C·m_C equal ε_H·m_H; e.g. 70 % on H with
            // flows 1.2 and 1.0 gives 84 % on C, which a maximum of 80 clips to 80.
            TemperatureEfficiencyDry.C = TemperatureEfficiencyDry.H * MassFlow.H / MassFlow.C;

            if (TemperatureEfficiencyDry.C > HeatExchanger.MaximumTemperatureEfficiency)
            {
                TemperatureEfficiencyDry.C = HeatExchanger.MaximumTemperatureEfficiency;
            }

            // Needs OutputAbsoluteHumidity.H and TemperatureEfficiencyDry.H, both set above.
            CalculateHeatRecoveryDry();

            // Condensation is tested on the C stream only, at its dry-case outlet temperature.
            if(IsProcessWithCondensation())
            {
                // Function IsProcessWithCondensation ensures that FirstCriticalPointRelativeHumidity and SecondCriticalPointRelativeHumidity will be calculated correctly
                CalculateFirstCriticalPointRelativeHumidity();
                CalculateSecondCriticalPointRelativeHumidity();
                // Runs after both critical points are known; it sets the H outlet state,
                // TemperatureEfficiencyWet.H and HeatRecoveryWet, and the next line reads
                // OutputEnthalpy.H.
                CalculateTemperatureParametersOfHeatingProcess();

                // Enthalpy balance: what H gains, scaled by the mass-flow ratio, leaves C; e.g.
                // flows 1.2 and 1.0 with H rising from 0 to 20 lower C from 50 to 26.
                OutputEnthalpy.C = InputEnthalpy.C - (MassFlow.H / MassFlow.C) * (OutputEnthalpy.H - InputEnthalpy.H);

                // Below the second critical point the C outlet is unsaturated and lies where the
                // target enthalpy crosses the line from saturated air at the H inlet temperature
                // to the C inlet state.
                if(InputRelativeHumidity.C < SecondCriticalPointRelativeHumidity)
                {
                    double absoluteHumidityOfSaturatedAir = Physics.CalculateAbsoluteHumidity(100, InputTemperature.H);
                    LineEquation2D line = new LineEquation2D(InputTemperature.H, absoluteHumidityOfSaturatedAir, InputTemperature.C, InputAbsoluteHumidity.C);
                    OutputAbsoluteHumidity.C = IPEnthalpyAndLine.CalculateAbsoluteHumidityOfIntersectionPoint(OutputEnthalpy.C, line);
                    OutputTemperature.C = EnthalpyCalculation.CalculateTemperature(OutputAbsoluteHumidity.C, OutputEnthalpy.C);
                    OutputRelativeHumidity.C = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.C, OutputTemperature.C);
                }
                else
                {
                    // At or above it the C outlet is saturated, so it is searched on the 100 %
                    // curve between the two inlet temperatures.
                    OutputRelativeHumidity.C = 100;
                    OutputAbsoluteHumidity.C = IPEnthalpyAndRelativeHumidity100.CalculateAbsoluteHumidityOfIntersectionPoint(InputTemperature.H, InputTemperature.C, OutputEnthalpy.C); 
                    OutputTemperature.C = EnthalpyCalculation.CalculateTemperature(OutputAbsoluteHumidity.C, OutputEnthalpy.C);
                }

                // Measured here without the upper limit; the final check still rejects anything
                // above 100.
                TemperatureEfficiencyWet.C = TemperatureEfficiencyCalculation.CalculateTemperatureEfficiency(InputTemperature.C, InputTemperature.H, OutputTemperature.C);
                OutputWetBulbTemperature.C = Environment.WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.C, OutputTemperature.C);
                OutputAirflow.C = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, OutputTemperature.C);

                // Treats MassFlow.C as including its water and divides by 1 + x/1000 to get the
                // dry part; e.g. 1200 at x = 10 gives about 1188.1, and a drop from 10 to 8
                // condenses 0.002 × 1188.1 ≈ 2.38.
                double condensationMassFlow = MassFlow.C / (InputAbsoluteHumidity.C/1000 + 1);
                Condensation.C = ((InputAbsoluteHumidity.C - OutputAbsoluteHumidity.C) / 1000) * condensationMassFlow;
            } 
            else
            {
                // With no condensation no moisture moves, the wet results copy the dry ones, and
                // both outlets follow from the efficiencies at unchanged absolute humidity.
                Condensation.C = 0;
                
                TemperatureEfficiencyWet.H = TemperatureEfficiencyDry.H;
                TemperatureEfficiencyWet.C = TemperatureEfficiencyDry.C;

                OutputTemperature.H = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiencyWet.H, InputTemperature.H, InputTemperature.C);
                // C moves from its own inlet toward the H inlet, mirroring the H line above.
                OutputTemperature.C = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiencyWet.C, InputTemperature.C, InputTemperature.H);

                OutputAirflow.H = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, OutputTemperature.H);
                OutputAirflow.C = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, OutputTemperature.C);

                OutputAbsoluteHumidity.C = InputAbsoluteHumidity.C;

                OutputEnthalpy.H = Physics.CalculateEnthalpyByAH(OutputAbsoluteHumidity.H, OutputTemperature.H);
                OutputEnthalpy.C = Physics.CalculateEnthalpyByAH(OutputAbsoluteHumidity.C, OutputTemperature.C);

                OutputRelativeHumidity.H = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H, OutputTemperature.H);
                OutputRelativeHumidity.C = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.C, OutputTemperature.C);

                OutputWetBulbTemperature.H = Environment.WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.H, OutputTemperature.H);
                OutputWetBulbTemperature.C = Environment.WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.C, OutputTemperature.C);

                HeatRecoveryWet.H = HeatRecoveryDry.H;
                HeatRecoveryWet.C = HeatRecoveryDry.C;
            }

            // The strict checks run last, so any efficiency above 100 or below 0 aborts the
            // calculation after all outputs have been set.
            AirPressureDrop = AirPressureDropCalculation.CalculateAirPressureDrop(heatExchanger, FaceAirVelocity);
            TemperatureEfficiencyCalculation.TemperatureEfficiencyFinalValidation(TemperatureEfficiencyDry);
            TemperatureEfficiencyCalculation.TemperatureEfficiencyFinalValidation(TemperatureEfficiencyWet);
        }

        /// <summary>
        /// Heat gained by H in the dry case. It takes the H outlet temperature from the dry
        /// efficiency, gets its relative humidity from H's unchanged absolute humidity over
        /// saturation, and uses the enthalpy there. C gets the same amount with the opposite sign.
        /// </summary>
        private void CalculateHeatRecoveryDry()
        {
            double controlTemperature = InputTemperature.H + TemperatureEfficiencyDry.H * (InputTemperature.C - InputTemperature.H) / 100;
            double controlAbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, controlTemperature);
            double relativeHumidity = (OutputAbsoluteHumidity.H / controlAbsoluteHumidity) * 100;
            double controlEnthalpy = Physics.CalculateEnthalpyByRH(relativeHumidity, controlTemperature);
            HeatRecoveryDry.H = MassFlow.H * (controlEnthalpy - InputEnthalpy.H) / 3600;
            HeatRecoveryDry.C = -HeatRecoveryDry.H;
        }
        
        /// <summary>
        /// Condensation occurs when the C inlet holds more water than saturated air at the dry-case
        /// C outlet temperature; e.g. inlets 22 (C) and −10 (H) with 80 % give 22 − 0.8 × 32 =
        /// −3.6.
        /// </summary>
        private bool IsProcessWithCondensation()
        {
            double controlTemperature = InputTemperature.C - TemperatureEfficiencyDry.C *(InputTemperature.C - InputTemperature.H) / 100;
            double controlAbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, controlTemperature);
            if(InputAbsoluteHumidity.C > controlAbsoluteHumidity) return true;
            return false;
        }

        /// <summary>
        /// Scans relative humidity 1, 2, …, 100 at the C inlet temperature for the first value
        /// whose absolute humidity exceeds saturation at the dry-case C outlet temperature.
        /// </summary>
        private void CalculateFirstCriticalPointRelativeHumidity()
        {
            double relativeHumidity = 1;
            double controlTemperature = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiencyDry.C, InputTemperature.C, InputTemperature.H);
            double controlAbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, controlTemperature);

            // the first FirstCriticalPointRelativeHumidity can't be above 100 %, but we have to be sure that it exist in this range
            for(int i = 0; i < 100; i++)
            {
                if(Physics.CalculateAbsoluteHumidity(relativeHumidity, InputTemperature.C) > controlAbsoluteHumidity)
                {
                    FirstCriticalPointRelativeHumidity = relativeHumidity;
                    break;
                }
                relativeHumidity++;
            }
        }

        /// <summary>
        /// Works through each candidate C inlet relative humidity, bisecting along the line from
        /// saturated air at the H inlet to that C inlet state. Bisection stops when the C enthalpy
        /// drop times C mass flow is within 1 % of the target gain times H mass flow. The search
        /// ends at the first candidate whose point exceeds 99.8 % relative humidity.
        /// </summary>
        private void CalculateSecondCriticalPointRelativeHumidity()
        {
            double enthalpyForDryHeatingProcess = CalculateEnthalpyForDryHeatingProcess();
            // The dry H enthalpy gain raised by 11.5 %, the largest gain
            // CalculateTemperatureParametersOfHeatingProcess allows.
            double controlEnthalpy = (enthalpyForDryHeatingProcess - InputEnthalpy.H) * 0.115 + enthalpyForDryHeatingProcess - InputEnthalpy.H;

            // To find second FirstCriticalPointRelativeHumidity we want to meet two conditions:
            // 1. To be sure that second FirstCriticalPointRelativeHumidity isn't above % humidity of the saturated air (I'm using I-C diagram, where we have massive condensation at 100%)
            // 2. To calculate temperature parameters for heating up at condensation zone without any mistakes
            double relativeHumidity = FirstCriticalPointRelativeHumidity;

            double point1Temperature;
            double point1AbsoluteHumidity;
            double absoluteHumidity = 0;
            double controlledEnthalpy = 0;

            int loopStopper = 0;
            double controlledRelativeHumidityOfAir = 99.8;

            for(;relativeHumidity < 100; relativeHumidity++)
            {
                point1Temperature = InputTemperature.H;
                point1AbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, InputTemperature.H);

                double point2AbsoluteHumidity = Physics.CalculateAbsoluteHumidity(relativeHumidity, InputTemperature.C);
                double point2Temperature = InputTemperature.C;

                // Bisection starts at the midpoint temperature of the two inlets.
                double controlTemperature = (point1Temperature + point2Temperature) / 2;
                absoluteHumidity = LineEquation2D.CalculateValueFromLineEquation(
                    point1AbsoluteHumidity, point1Temperature, point2AbsoluteHumidity, point2Temperature, controlTemperature);
                controlledEnthalpy = Physics.CalculateEnthalpyByRH(relativeHumidity, InputTemperature.C) - Physics.CalculateEnthalpyByAH(absoluteHumidity, controlTemperature);
                
                // The test multiplies by the mass flows rather than dividing, with ±1 % around the
                // target.
                while ((1.01 * controlEnthalpy * MassFlow.H < controlledEnthalpy * MassFlow.C) || (0.99 * controlEnthalpy * MassFlow.H > controlledEnthalpy * MassFlow.C))
                {
                    absoluteHumidity = LineEquation2D.CalculateValueFromLineEquation(point1AbsoluteHumidity, point1Temperature, point2AbsoluteHumidity, point2Temperature, controlTemperature);
                    controlledEnthalpy = Physics.CalculateEnthalpyByRH(relativeHumidity, InputTemperature.C) - Physics.CalculateEnthalpyByAH(absoluteHumidity, controlTemperature);
                    // Also stops when the unweighted enthalpy drop is already within 1 % of the
                    // target.
                    if (1.01 * controlEnthalpy > controlledEnthalpy && 0.99 * controlEnthalpy < controlledEnthalpy) break;

                    if (1.01 * controlEnthalpy * MassFlow.H < controlledEnthalpy * MassFlow.C) 
                    {
                        // Moving an end to the midpoint together with its humidity keeps the same
                        // line and only narrows the interval; a drop that is too large moves the H
                        // end toward C.
                        point1Temperature = controlTemperature;
                        point1AbsoluteHumidity = absoluteHumidity;
                        controlTemperature = (point1Temperature + point2Temperature) / 2;
                    }
                    else if (0.99 * controlEnthalpy * MassFlow.H > controlledEnthalpy * MassFlow.C) 
                    {
                        point2Temperature = controlTemperature;
                        point2AbsoluteHumidity = absoluteHumidity;
                        controlTemperature = (point1Temperature + point2Temperature) / 2;
                    }
                    loopStopper++;
                    // Mensi vlastni jistota, at mi nezustane program v nekonecne smycce
                    if(loopStopper > 1000)
                    {
                        throw new Exception("heat_exchanger_relative_humidity_loop_error");
                    }
                }
                // The guard restarts for each candidate, so each gets up to 1000 steps.
                loopStopper = 0;

                // If no candidate below 100 passes, SecondCriticalPointRelativeHumidity stays 0.
                // That sends both CalculateTemperatureParametersOfHeatingProcess and the C outlet
                // step to their saturated branches.
                if(Physics.CalculateRelativeHumidity(absoluteHumidity, controlTemperature) > controlledRelativeHumidityOfAir)
                {
                    SecondCriticalPointRelativeHumidity = relativeHumidity;
                    break;
                }
            }

        }

        /// <summary>
        /// Sets the H outlet for the condensing case. The enthalpy gain is the dry gain plus an
        /// extra share that grows linearly from 0 at the first critical point to 11.5 % at the
        /// second and stays at 11.5 % beyond. The exchanger's maximum temperature efficiency caps
        /// the result.
        /// </summary>
        private void CalculateTemperatureParametersOfHeatingProcess()
        {
            double enthalpyForDryHeatingProcess = CalculateEnthalpyForDryHeatingProcess();
            double controlEnthalpy;
            if (SecondCriticalPointRelativeHumidity > InputRelativeHumidity.C)
            {
                // e.g. inlet enthalpy 0, dry enthalpy 20, critical points 40 and 80 and a C inlet
                // at 60 % give 20 + 20 × 0.115 × 0.5 = 21.15.
                controlEnthalpy = (enthalpyForDryHeatingProcess - InputEnthalpy.H) * 0.115 * (InputRelativeHumidity.C - FirstCriticalPointRelativeHumidity)/(SecondCriticalPointRelativeHumidity - FirstCriticalPointRelativeHumidity) + enthalpyForDryHeatingProcess;
            } 
            else
            {
                controlEnthalpy = (enthalpyForDryHeatingProcess - InputEnthalpy.H) * 0.115 + enthalpyForDryHeatingProcess;
            }
            // H keeps its inlet absolute humidity, so the temperature follows from that and the
            // target enthalpy.
            double controlTemperature = EnthalpyCalculation.CalculateTemperature(OutputAbsoluteHumidity.H, controlEnthalpy);
            double controlTemperatureEfficiency = TemperatureEfficiencyCalculation.CalculateTemperatureEfficiency(InputTemperature.H, InputTemperature.C, controlTemperature);

            // At or above the maximum efficiency the outlet is recomputed from the maximum, giving
            // up the target enthalpy.
            if(controlTemperatureEfficiency < HeatExchanger.MaximumTemperatureEfficiency)
            {
                OutputEnthalpy.H = controlEnthalpy;
                OutputTemperature.H = controlTemperature;
                TemperatureEfficiencyWet.H = controlTemperatureEfficiency;
            } 
            else
            {
                TemperatureEfficiencyWet.H = HeatExchanger.MaximumTemperatureEfficiency;
                OutputTemperature.H = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiencyWet.H, InputTemperature.H, InputTemperature.C);
                OutputEnthalpy.H = Physics.CalculateEnthalpyByAH(OutputAbsoluteHumidity.H, OutputTemperature.H);
            }

            OutputRelativeHumidity.H = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H, OutputTemperature.H);
            OutputAirflow.H = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, OutputTemperature.H);
            OutputWetBulbTemperature.H = Environment.WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.H, OutputTemperature.H);

            HeatRecoveryWet.H = (MassFlow.H * (OutputEnthalpy.H - InputEnthalpy.H) / 3600);
            HeatRecoveryWet.C = -HeatRecoveryWet.H;
        }
        
        /// <summary>
        /// Enthalpy of the H outlet in the dry case, the same value CalculateHeatRecoveryDry uses;
        /// OutputAbsoluteHumidity.H and TemperatureEfficiencyDry.H must be set first.
        /// </summary>
        public double CalculateEnthalpyForDryHeatingProcess()
        {
            double controlTemperature = InputTemperature.H + TemperatureEfficiencyDry.H * (InputTemperature.C - InputTemperature.H) / 100;
            double relativeHumidity = (OutputAbsoluteHumidity.H / Physics.CalculateAbsoluteHumidity(100, controlTemperature)) * 100;
            return Physics.CalculateEnthalpyByRH(relativeHumidity, controlTemperature);
        }
    }
}
