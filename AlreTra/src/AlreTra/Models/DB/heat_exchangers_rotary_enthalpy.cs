/*
 * Plain data holder for a rotary enthalpy exchanger entry, keyed by id and tech_sku. Unlike
 * heat_exchangers_rotary, it has no rotation speed or dry efficiency field. It carries temperature
 * and humidity efficiency coefficients in the same four-value and three-value sets as the plate
 * types.
 */
namespace AlreTra.Models.DB
{
    public class heat_exchangers_rotary_enthalpy
    {
        public long id { get; set; }
        
        public string tech_sku { get; set; }

        public double rotor_diameter { get; set; }

        public double reference_point_1_of_air_pressure { get; set; }

        public double reference_point_1_of_air_velocity { get; set; }

        public double reference_point_2_of_air_pressure { get; set; }

        public double reference_point_2_of_air_velocity { get; set; }

        public double reference_point_of_temperature_efficiency { get; set; }

        public double velocity_coefficient_of_temperature_efficiency { get; set; }

        public double mass_flow_coefficient_of_temperature_efficiency { get; set; }

        public double maximum_temperature_efficiency { get; set; }

        public double reference_point_of_humidity_efficiency { get; set; }

        public double velocity_coefficient_of_humidity_efficiency { get; set; }

        public double mass_flow_coefficient_of_humidity_efficiency { get; set; }

        /// <summary>
        /// A second humidity set with max_ prefixes, kept alongside the three plain humidity values
        /// above.
        /// </summary>
        public double max_reference_point_of_humidity_efficiency { get; set; }

        public double max_velocity_coefficient_of_humidity_efficiency { get; set; }

        public double max_mass_flow_coefficient_of_humidity_efficiency { get; set; }
    }
}
