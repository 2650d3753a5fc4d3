/*
 * Humidity efficiency as a percentage, either measured from three absolute humidities or estimated
 * from an empirical linear model. An inverse turns an efficiency back into an output humidity.
 * Both efficiency methods throw when the result falls outside 0 to 100.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Efficiency
{
    public class HumidityEfficiencyCalculation
    {
        public static double CalculateHumidityEfficiency(double inputAbsoluteHumidityOfAirFlow_1, double inputAbsoluteHumidityOfAirFlow_2, double outputAbsoluteHumidityOfAirFlow_1)
        {
            // Share of the available humidity difference gained by stream 1; e.g. inputs 5 and 10
            // with output 8 give (8 − 5)/(10 − 5) × 100 = 60. With equal inputs a NaN result
            // passes the range check, because NaN comparisons are false.
            var efficiency = (outputAbsoluteHumidityOfAirFlow_1 - inputAbsoluteHumidityOfAirFlow_1) / (inputAbsoluteHumidityOfAirFlow_2 - inputAbsoluteHumidityOfAirFlow_1) * 100;
            if(efficiency < 0 || efficiency > 100)
            {
                throw new System.Exception("heat_exchanger_input_humidity_efficiency");
            }
            return efficiency;
        }

        public static double CalculateEmpiricallyHumidityEfficiency(double referencePointOfHumidityEfficiency, double velocityCoefficientOfHumidityEfficiency, 
        double massFlowCoefficientOfHumidityEfficiency, double h_FaceAirVelocity, double h_MassFlow, double c_MassFlow)
        {
            // The reference value minus a velocity term and a term in how far the mass-flow ratio
            // h/c departs from 1, so equal flows leave only the velocity term.
            var efficiency = referencePointOfHumidityEfficiency - velocityCoefficientOfHumidityEfficiency * h_FaceAirVelocity -
            massFlowCoefficientOfHumidityEfficiency * (h_MassFlow / c_MassFlow - 1);

            if(efficiency < 0 || efficiency > 100)
            {
                throw new System.Exception("heat_exchanger_input_humidity_efficiency");
            }
            return efficiency;
        }

        public static double CalculateOutputAbsoluteHumidity(double humidityEfficiencyAirFlow_1, double inputAbsoluteHumidityAirFlow_1, double inputAbsoluteHumidityAirFlow_2)
        {
            // Inverse of the measured efficiency: 60 % with inputs 5 and 10 gives 0.6 × 5 + 5 = 8.
            return humidityEfficiencyAirFlow_1 / 100 * (inputAbsoluteHumidityAirFlow_2 - inputAbsoluteHumidityAirFlow_1) + inputAbsoluteHumidityAirFlow_1;
        }
    }
}
