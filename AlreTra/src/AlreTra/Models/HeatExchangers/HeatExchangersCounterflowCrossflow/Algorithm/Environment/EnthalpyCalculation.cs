/*
 * Inverts the moist-air enthalpy relation h = 1.01·t + x·(2501 + 1.86·t)/1000 to get temperature t
 * from enthalpy h and absolute humidity x.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment
{
    public class EnthalpyCalculation
    {
        public static double CalculateTemperature(double absoluteHumidity, double enthalpy)
        {
            return (enthalpy - 2.501 * absoluteHumidity) / (1.01 + 1.86 * absoluteHumidity / 1000);  
        }
    }
}
