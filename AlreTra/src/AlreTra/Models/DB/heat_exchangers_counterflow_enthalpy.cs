/*
 * Plain data holder for one counterflow enthalpy exchanger entry, keyed by id and tech_sku, with
 * no logic or validation. It carries the edge dimension and two pressure/velocity reference
 * points. For temperature efficiency it has maximum, reference-point, velocity and mass-flow
 * coefficients; for humidity efficiency it has the last three of these.
 */
namespace AlreTra.Models.DB
{
    public class heat_exchangers_counterflow_enthalpy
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

        public double mass_flow_coefficient_of_humidity_efficiency { get; set; }

        public double reference_point_of_humidity_efficiency { get; set; }

        public double velocity_coefficient_of_humidity_efficiency { get; set; }
    }
}
