using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.DTO;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.CharacteristicsHE;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Efficiency;
using AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.IntersectionPoint;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm
{
    /// <summary>
    /// Performance with moisture transfer. The heated side (H) is solved empirically, and the cooled
    /// side (C) follows from the energy and moisture balance.
    /// </summary>
    public class EnthalpyCalculations : Calculations
    {
        private HeatExchangerEnthalpy HeatExchanger { get; set; }

        public HC TemperatureEfficiency { get; set; } = new HC();

        public HC HumidityEfficiency { get; set; } = new HC();

        public HC HeatRecovery { get; set; } = new HC();

        public EnthalpyCalculations(Input input, HeatExchangerEnthalpy heatExchanger, bool isWinter) : base(input, isWinter, true)
        {
            HeatExchanger = heatExchanger;

            FaceAirVelocity = new HC(
                FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.H, heatExchanger.EdgeDimension, input.Width),
                FaceAirVelocityCalculation.CalculateFaceAirVelocity(InputAirflow.C, heatExchanger.EdgeDimension, input.Width)
            );

            // The empirical efficiency applies to the heated side only; the cooled-side efficiency is
            // worked out afterwards from the resulting temperatures.
            TemperatureEfficiency.H = TemperatureEfficiencyCalculation.CalculateEmpiricallyTemperatureEfficiency(
                heatExchanger.ReferencePointOfTemperatureEfficiency, heatExchanger.VelocityCoefficientOfTemperatureEfficiency,
                heatExchanger.MassFlowCoefficientOfTemperatureEfficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C);

            OutputTemperature.H = TemperatureEfficiencyCalculation.CalculateOutputTemperature(TemperatureEfficiency.H, InputTemperature.H, InputTemperature.C);

            // Must run after OutputTemperature.H is set, because saturation at that temperature
            // caps the outlet humidity.
            CalculateHumidityCharacteristics();

            OutputAirflow.H = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.H, OutputTemperature.H);

            OutputEnthalpy.H = Physics.CalculateEnthalpyByRH(OutputRelativeHumidity.H, OutputTemperature.H);

            OutputWetBulbTemperature.H = WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.H, OutputTemperature.H);

            // Division by 3600 turns the hourly mass-flow basis into a per-second rate. The result
            // is negative when the H stream loses enthalpy.
            HeatRecovery.H = MassFlow.H * (OutputEnthalpy.H - InputEnthalpy.H) / 3600;

            HeatRecovery.C = -HeatRecovery.H;

            // Energy balance: the enthalpy gained by the heated side is lost by the cooled side,
            // scaled by the mass-flow ratio. For example, a ratio of 0.9 and a rise of 10 on the
            // heated side lowers the cooled side by 9.
            OutputEnthalpy.C = InputEnthalpy.C - (MassFlow.H / MassFlow.C) * (OutputEnthalpy.H - InputEnthalpy.H);

            // Needs OutputEnthalpy.C and OutputAbsoluteHumidity.H, both set just above.
            CalculateCoolingProcessCharacteristics();

            OutputAirflow.C = AirflowForAnyTemperature.CalculateAirflow(StandardAirflow.C, OutputTemperature.C);

            OutputWetBulbTemperature.C = WetBulbTemperature.CalculateWetBulbTemperature(OutputEnthalpy.C, OutputTemperature.C);

            TemperatureEfficiency.C = TemperatureEfficiencyCalculation.CalculateTemperatureEfficiency(InputTemperature.C, InputTemperature.H, OutputTemperature.C);

            HumidityEfficiency.C = HumidityEfficiencyCalculation.CalculateHumidityEfficiency(InputAbsoluteHumidity.C, InputAbsoluteHumidity.H,
                OutputAbsoluteHumidity.C);

            AirPressureDrop = AirPressureDropCalculation.CalculateAirPressureDrop(heatExchanger, FaceAirVelocity);

            // Runs last, so a rejected efficiency throws only after every output has been
            // computed.
            TemperatureEfficiencyCalculation.TemperatureEfficiencyFinalValidation(TemperatureEfficiency);
        }

        /// <summary>
        /// Applies the empirical humidity efficiency unless the outlet would be supersaturated. In
        /// that case the outlet is clamped to 100% relative humidity and the efficiency is
        /// recomputed from the clamped value.
        /// </summary>
        private void CalculateHumidityCharacteristics()
        {
            var EmpiricallyHumidityEfficiency = HumidityEfficiencyCalculation.CalculateEmpiricallyHumidityEfficiency(
                HeatExchanger.ReferencePointOfHumidityEfficiency, HeatExchanger.VelocityCoefficientOfHumidityEfficiency,
                HeatExchanger.MassFlowCoefficientOfHumidityEfficiency, FaceAirVelocity.H, MassFlow.H, MassFlow.C);

            var outputAbsoluteHumidity = HumidityEfficiencyCalculation.CalculateOutputAbsoluteHumidity(EmpiricallyHumidityEfficiency,
                InputAbsoluteHumidity.H, InputAbsoluteHumidity.C);

            if (Physics.CalculateAbsoluteHumidity(100, OutputTemperature.H) > outputAbsoluteHumidity)
            {
                HumidityEfficiency.H = EmpiricallyHumidityEfficiency;

                OutputAbsoluteHumidity.H = outputAbsoluteHumidity;

                OutputRelativeHumidity.H = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.H, OutputTemperature.H);
            }
            else
            {
                OutputRelativeHumidity.H = 100;

                OutputAbsoluteHumidity.H = Physics.CalculateAbsoluteHumidity(100, OutputTemperature.H);

                HumidityEfficiency.H = HumidityEfficiencyCalculation.CalculateHumidityEfficiency(InputAbsoluteHumidity.H, InputAbsoluteHumidity.C,
                    OutputAbsoluteHumidity.H);
            }
        }

        /// <summary>
        /// Moisture balance for the cooled stream. If the balanced state lies past saturation, the
        /// outlet is put at 100% relative humidity on the same enthalpy, and the excess water is
        /// reported as condensation.
        /// </summary>
        private void CalculateCoolingProcessCharacteristics()
        {
            // Cooled outlet humidity before any cap: the inlet less the moisture the heated side
            // takes up, scaled by the mass-flow ratio.
            var ah = InputAbsoluteHumidity.C - (MassFlow.H / MassFlow.C) * (OutputAbsoluteHumidity.H - InputAbsoluteHumidity.H);
            var t = EnthalpyCalculation.CalculateTemperature(ah, OutputEnthalpy.C);
            if (Physics.CalculateAbsoluteHumidity(100, t) > ah)
            {
                OutputAbsoluteHumidity.C = ah;
                OutputTemperature.C = t;
                OutputRelativeHumidity.C = Physics.CalculateRelativeHumidity(OutputAbsoluteHumidity.C, OutputTemperature.C);
                Condensation.C = 0;
            }
            else
            {
                OutputRelativeHumidity.C = 100;

                OutputAbsoluteHumidity.C = IPEnthalpyAndRelativeHumidity100.CalculateAbsoluteHumidityOfIntersectionPoint(InputTemperature.H,
                    InputTemperature.C, OutputEnthalpy.C);

                OutputTemperature.C = EnthalpyCalculation.CalculateTemperature(OutputAbsoluteHumidity.C, OutputEnthalpy.C);

                // Dry-air share of the cooled mass flow. Absolute humidity is per mille, hence the
                // division by 1000.
                var dryAirMassFlow = MassFlow.C / ((InputAbsoluteHumidity.C / 1000) + 1);

                // Condensed water is the moisture above saturation times the dry-air flow, in the
                // same time units as MassFlow.
                Condensation.C = ((ah - OutputAbsoluteHumidity.C) / 1000) * dryAirMassFlow;
            }
        }
    }
}
