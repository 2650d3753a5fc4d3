/*
 * Mass flow as volume flow times density; the one-argument overload uses the standard air density
 * from AirflowForAnyTemperature.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment
{
    public class MassAirFlow
    {
        public static double CalculateMassAirFlow(double standardAirFlow)
        {
            return standardAirFlow * AirflowForAnyTemperature.StandardAirDensity;
        }

        public static double CalculateMassAirFlow(double airFlow, double airDensity)
        {
            return airFlow * airDensity;
        }
    }
}
