/*
 * Plain data holder for a rotary exchanger entry. It has rotation speed and rotor diameter instead
 * of an edge dimension, a single dry efficiency reference point, and the two pressure/velocity
 * reference points.
 */
namespace AlreTra.Models.DB
{
    public class heat_exchangers_rotary
    {
        public long id { get; set; }
        
        public string tech_sku { get; set; }

        public double rotation_speed { get; set; }

        public double rotor_diameter { get; set; }

        public double reference_point_of_efficiency_dry { get; set; }

        public double reference_point_1_of_air_pressure { get; set; }

        public double reference_point_1_of_air_velocity { get; set; }

        public double reference_point_2_of_air_pressure { get; set; }

        public double reference_point_2_of_air_velocity { get; set; }
    }
}
