/*
 * Mirrors the humidity efficiency helpers for temperature: a measured efficiency from three
 * temperatures, empirical estimates from face velocity and mass-flow ratio, and the inverse that
 * gives an outlet temperature. Unlike the humidity version, the measured efficiency is only
 * checked for being negative, so values above 100 pass. The empirical versions go through a
 * validator that also rejects values above 100 when its strict flag is set.
 */
using System;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.Efficiency
{
    public class TemperatureEfficiencyCalculation
    {
        //Et
        public static double CalculateTemperatureEfficiency(
            double inputTemperatureAirFlow1,
            double inputTemperatureAirFlow2,
            double outputTemperatureAirFlow1)
        {
            // Percent of the inlet temperature difference recovered by stream 1; a negative result
            // means stream 1 moved away from stream 2's temperature.
            double temperatureEfficiency = (outputTemperatureAirFlow1 - inputTemperatureAirFlow1) / (inputTemperatureAirFlow2 - inputTemperatureAirFlow1) * 100;

            if (temperatureEfficiency < 0)
            {
                throw new Exception("heat_exchanger_input_values");
            }

            return temperatureEfficiency;
        }

        //Ect
        public static double CalculateEmpiricallyTemperatureEfficiency(double referencePointOfTemperatureEfficiency, double velocityCoefficientOfTemperatureEfficiency, double massFlowCoefficientOfTemperatureEfficiency, double faceAirVelocityH, double massFlowH, double massFlowC)
        {
            // Same shape as the humidity formula; example: reference 85, coefficient 4 at 2.5,
            // mass-flow coefficient 10 with a flow ratio of 1.2 gives 85 − 10 − 2 = 73.
            double temperatureEfficiency = referencePointOfTemperatureEfficiency - velocityCoefficientOfTemperatureEfficiency * faceAirVelocityH
                                        - massFlowCoefficientOfTemperatureEfficiency * ((massFlowH / massFlowC) - 1);

            TemperatureEfficiencyValidation(temperatureEfficiency, true);
            return temperatureEfficiency;
        }

        public static double CalculateEmpiricallyTemperatureEfficiencySimplified(double referencePointOfTemperatureEfficiency, double velocityCoefficientOfTemperatureEfficiency, double faceAirVelocity)
        {
            double temperatureEfficiency = referencePointOfTemperatureEfficiency - velocityCoefficientOfTemperatureEfficiency * faceAirVelocity;

            TemperatureEfficiencyValidation(temperatureEfficiency, true);

            return temperatureEfficiency;
        }

        //Tx5
        public static double CalculateOutputTemperature(
            double temperatureEfficiencyAirFlow1,
            double inputTemperatureAirFlow1,
            double inputTemperatureAirFlow2)
        {
            // Inverse of the measured efficiency; example: 75 with inlets -10 and 20 gives 12.5.
            return temperatureEfficiencyAirFlow1 / 100 * (inputTemperatureAirFlow2 - inputTemperatureAirFlow1) + inputTemperatureAirFlow1;
        }
        /// <summary>
        /// Both callers here pass true, so the empirical results are confined to 0 to 100.
        /// </summary>
        private static void TemperatureEfficiencyValidation(double temperatureEfficiency, bool strictMode)
        {
            if (temperatureEfficiency < 0 || (temperatureEfficiency > 100 && strictMode))
            {
                throw new Exception("heat_exchanger_input_temperature_efficiency");
            }
        }
    }

}
