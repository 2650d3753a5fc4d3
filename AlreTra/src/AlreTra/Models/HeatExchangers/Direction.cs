/*
 * Holds one airstream's standard airflow, temperature and relative humidity. Season pairs two of
 * these as extract and supply.
 */
namespace AlreTra.Models.HeatExchangers
{
    public class Direction
    {
        public double StandardAirflow { get; set; }
        public double Temperature { get; set; }
        public double RelativeHumidity { get; set; }

        public Direction(double standardAirflow, double temperature, double relativeHumidity)
        {
            StandardAirflow = standardAirflow;
            Temperature = temperature;
            RelativeHumidity = relativeHumidity;
        }
    }
}
