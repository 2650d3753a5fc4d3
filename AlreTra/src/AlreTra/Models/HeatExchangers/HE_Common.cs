/*
 * Converts airflow between actual and standard conditions using an air density of 353/(273 + t)
 * and a fixed standard density of 1.2047. HC is a separate pair of two public doubles with no
 * logic.
 */
namespace AlreTra.Models.HeatExchangers
{
    public class AirflowForAnyTemperature
    {
        public const double StandardAirDensity = 1.2047;

        public static double CalculateStandardAirflow(double airflow, double temperature)
        {
            double density = CalculateAirDensity(temperature);
            // Example: an airflow of 100 at 40 °C gives a density of 353/313 ≈ 1.128, so the
            // standard airflow is about 93.6.
            return airflow * density / StandardAirDensity;
        }
        public static double CalculateAirflow(double standardAirflow, double temperature)
        {
            double density = CalculateAirDensity(temperature);
            // Inverse of CalculateStandardAirflow, so converting there and back at the same
            // temperature returns the input.
            return StandardAirDensity / density * standardAirflow;
        }
        public static double CalculateAirflow(double nominalAirFlow, double nominalTemperature, double temperature)
        {
            double nominalAirDensity = CalculateAirDensity(nominalTemperature);
            double density = CalculateAirDensity(temperature);
            // Rescales between two temperatures directly, without the standard density.
            return nominalAirDensity / density * nominalAirFlow;
        }
        private static double CalculateAirDensity(double temperature)
        {
            // At 20 °C this gives 353/293 ≈ 1.2048, almost the standard density. A temperature of
            // -273 divides by zero.
            return 353 / (273 + temperature);
        }
    }

    public class HC
    {
        public double H;
        public double C;

        public HC() { }

        public HC(double h, double c)
        {
            H = h;
            C = c;
        }

    }
}
