/*
 * Computes humidity efficiency either from measured absolute humidities or empirically from face
 * velocity and mass-flow ratio, and converts an efficiency back into an outlet humidity.
 * Efficiencies are percentages, and every efficiency-producing method throws outside 0 to 100.
 */
using System;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.Efficiency
{
    public class HumidityEfficiencyCalculation
    {
        //En
        public static double CalculateHumidityEfficiency(
            double inputAbsoluteHumidityOfAirFlow1,
            double inputAbsoluteHumidityOfAirFlow2,
            double outputAbsoluteHumidityOfAirFlow1)
        {
            // Fraction of the possible humidity change achieved by stream 1, in percent; stream
            // 2's inlet is the target that stream 1 moves toward.
            double humidityEfficiency = ((outputAbsoluteHumidityOfAirFlow1 - inputAbsoluteHumidityOfAirFlow1) /
                (inputAbsoluteHumidityOfAirFlow2 - inputAbsoluteHumidityOfAirFlow1)) * 100;

            HumidityEfficiencyValidation(humidityEfficiency);

            return humidityEfficiency;
        }

        //En
        public static double CalculateEmpiricallyHumidityEfficiency(double referencePointOfHumidityEfficiency, double velocityCoefficientOfHumidityEfficiency, double massFlowCoefficientOfHumidityEfficiency, double faceAirVelocityH, double massFlowH, double massFlowC)
        {
            // Example: reference 80, velocity coefficient 5 at 2.5, mass-flow coefficient 10 with
            // a flow ratio of 1.2 gives 80 − 12.5 − 2 = 65.5. A balanced ratio of 1 removes the
            // last term.
            double humidityEfficiency = referencePointOfHumidityEfficiency - velocityCoefficientOfHumidityEfficiency * faceAirVelocityH
                                        - massFlowCoefficientOfHumidityEfficiency * ((massFlowH / massFlowC) - 1);

            HumidityEfficiencyValidation(humidityEfficiency);

            return humidityEfficiency;
        }

        /// <summary>
        /// Same as the empirical form without the mass-flow term, as if the two flows were
        /// balanced.
        /// </summary>
        public static double CalculateEmpiricallyHumidityEfficiencySimplified(double referencePointOfHumidityEfficiency, double velocityCoefficientOfHumidityEfficiency, double faceAirVelocity)
        {
            double humidityEfficiency = referencePointOfHumidityEfficiency - velocityCoefficientOfHumidityEfficiency * faceAirVelocity;

            HumidityEfficiencyValidation(humidityEfficiency);

            return humidityEfficiency;
        }

        //HxAx
        public static double CalculateOutputAbsoluteHumidity(
            double humidityEfficiencyAirFlow1,
            double inputAbsoluteHumidityAirFlow1,
            double inputAbsoluteHumidityAirFlow2)
        {
            // Inverse of the measured efficiency; for example, 65.5 with inlets 2 and 8 gives
            // 0.655 · 6 + 2 = 5.93.
            return humidityEfficiencyAirFlow1 / 100 * (inputAbsoluteHumidityAirFlow2 - inputAbsoluteHumidityAirFlow1) + inputAbsoluteHumidityAirFlow1;
        }

        private static void HumidityEfficiencyValidation(double humidityEfficiency)
        {
            if (humidityEfficiency < 0 || humidityEfficiency > 100)
            {
                throw new Exception("heat_exchanger_input_values");
            }
        }
    }
}
