/*
 * Entity row for one counterflow heat exchanger: an id and SKU, its edge dimension, two measured
 * pressure-and-velocity points, and the coefficients of its empirical temperature efficiency
 * together with the cap on it.
 */
namespace AlreTra.Models.DB
{
    public class heat_exchangers_counterflow
    {
        public long id { get; set; }
        public string tech_sku { get; set; }
        public double edge_dimension { get; set; }
        public double reference_point_1_of_air_pressure { get; set; }
        public double reference_point_1_of_air_velocity { get; set; }
        public double reference_point_2_of_air_pressure { get; set; }
        public double reference_point_2_of_air_velocity { get; set; }
        public double mass_flow_coefficient_of_temperature_efficiency { get; set; }
        public double maximum_temperature_efficiency { get; set; }
        public double reference_point_of_temperature_efficiency { get; set; }
        public double velocity_coefficient_of_temperature_efficiency { get; set; }
    }
}
