/*
 * Temperature efficiency in percent: range checks, an efficiency measured from temperatures, an
 * empirical estimate, and the inverse that gives an output temperature. Measured efficiencies only
 * need to be non-negative. The empirical estimate and the final check also reject values above
 * 100.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Efficiency
{
    public class TemperatureEfficiencyCalculation
    {
        public static void TemperatureEfficiencyValidation(double temperatureEfficiency, bool strictMode)
        {
            if (temperatureEfficiency < 0 || (temperatureEfficiency > 100 && strictMode))
            {
                throw new System.Exception("heat_exchanger_input_temperature_efficiency");
            }
        }

        // This function check calculated temperature efficiency at the end of non enthalpies calculations
        public static void TemperatureEfficiencyFinalValidation(HC temperatureEfficiency)
        {
            // Both values are checked in strict mode, so anything above 100 throws here even if an
            // earlier measured check let it through.
            TemperatureEfficiencyValidation(temperatureEfficiency.C, true);
            TemperatureEfficiencyValidation(temperatureEfficiency.H, true);
        }

        public static double CalculateTemperatureEfficiency(double inputTemperatureAirFlow_1, double inputTemperatureAirFlow_2, double outputTemperatureAirFlow_1)
        {
            // e.g. inputs −10 and 20 with output 14 give (14 + 10)/(20 + 10) × 100 = 80.
            var efficiency = (outputTemperatureAirFlow_1 - inputTemperatureAirFlow_1) / (inputTemperatureAirFlow_2 - inputTemperatureAirFlow_1) * 100;
            // temperature efficiency can be above 100 % in some cases
            TemperatureEfficiencyValidation(efficiency, false);
            return efficiency;
        }

        public static double CalculateEmpiricallyTemperatureEfficiency(double referencePointOfTemperatureEfficiency, double velocityCoefficientOfTemperatureEfficiency, 
        double massFlowCoefficientOfTemperatureEfficiency, double h_FaceAirVelocity, double h_MassFlow, double c_MassFlow)
        {
            // e.g. reference 80, velocity coefficient 5 at velocity 2, mass-flow coefficient 10
            // and ratio h/c 1.2 give 80 − 10 − 2 = 68.
            var efficiency = referencePointOfTemperatureEfficiency - velocityCoefficientOfTemperatureEfficiency * h_FaceAirVelocity -
            massFlowCoefficientOfTemperatureEfficiency * (h_MassFlow / c_MassFlow - 1);

            if(efficiency < 0 || efficiency > 100)
            {
                throw new System.Exception("heat_exchanger_input_temperature_efficiency");
            }
            return efficiency;
        }

        public static double CalculateOutputTemperature(double temperatureEfficiencyAirFlow_1, double inputTemperatureAirFlow_1, double inputTemperatureAirFlow_2)
        {
            // Inverse of the measured efficiency: 80 with inputs −10 and 20 gives 0.8 × 30 − 10 =
            // 14.
            return temperatureEfficiencyAirFlow_1  /100 * (inputTemperatureAirFlow_2 - inputTemperatureAirFlow_1) + inputTemperatureAirFlow_1;
        }
    }
}
