/*
 * Rejects a database record whose coefficients are out of range before any calculation uses them.
 * It first checks the raw fields one by one against fixed bounds. It then evaluates the empirical
 * humidity formula at two extreme operating points for both the minimum and maximum coefficient
 * sets, so a record cannot produce humidity efficiencies far outside a sensible band. Every
 * failure throws the same message.
 */
using System;
using AlreTra.Models.DB;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy
{
    public class Validation
    {
        public static void ValidateDatabase(heat_exchangers_rotary_enthalpy he)
        {
            if (he.rotor_diameter < 0
                || he.reference_point_1_of_air_pressure < 0
                || he.reference_point_2_of_air_pressure < 0
                || he.reference_point_1_of_air_velocity < 0.5 || he.reference_point_1_of_air_velocity > 5
                || he.reference_point_2_of_air_velocity < 0.5 || he.reference_point_2_of_air_velocity > 5
                || he.reference_point_of_temperature_efficiency < 0 || he.reference_point_of_temperature_efficiency > 100
                || he.velocity_coefficient_of_temperature_efficiency < 0
                || he.mass_flow_coefficient_of_temperature_efficiency < 0
            || he.maximum_temperature_efficiency < 0 || he.maximum_temperature_efficiency > 100)
            {
                throw new Exception("heat_exchangers_rotary_enthalpy_database_exception");
            }

            if (he.reference_point_of_humidity_efficiency < 0 || he.reference_point_of_humidity_efficiency > 100
                || he.velocity_coefficient_of_humidity_efficiency < 0
                || he.mass_flow_coefficient_of_humidity_efficiency < 0)
            {
                throw new Exception("heat_exchangers_rotary_enthalpy_database_exception");
            }

            if (he.max_reference_point_of_humidity_efficiency < 0 || he.max_reference_point_of_humidity_efficiency > 100
                || he.max_velocity_coefficient_of_humidity_efficiency < 0
                || he.max_mass_flow_coefficient_of_humidity_efficiency < 0)
            {
                throw new Exception("heat_exchangers_rotary_enthalpy_database_exception");
            }

            // The best case is velocity 0.5 with a flow ratio of 0.6, where the mass-flow term
            // adds 0.4 times its coefficient. The worst case is velocity 5 with a ratio of 1.5,
            // where it subtracts 0.5 times. Example: reference 70, coefficients 4 and 10 give 72
            // and 45, which pass the 4 to 97 band.
            double resultMax = he.reference_point_of_humidity_efficiency - 0.5 * he.velocity_coefficient_of_humidity_efficiency + 0.4 * he.mass_flow_coefficient_of_humidity_efficiency;
            double resultMin = he.reference_point_of_humidity_efficiency - 5 * he.velocity_coefficient_of_humidity_efficiency - 0.5 * he.mass_flow_coefficient_of_humidity_efficiency;

            if (resultMax > 97 || resultMin < 4)
            {
                throw new Exception("heat_exchangers_rotary_enthalpy_database_exception");
            }

            // The same extreme-point check, applied to the coefficient set used for the maximum
            // humidity efficiency.
            resultMax = he.max_reference_point_of_humidity_efficiency - 0.5 * he.max_velocity_coefficient_of_humidity_efficiency + 0.4 * he.max_mass_flow_coefficient_of_humidity_efficiency;
            resultMin = he.max_reference_point_of_humidity_efficiency - 5 * he.max_velocity_coefficient_of_humidity_efficiency - 0.5 * he.max_mass_flow_coefficient_of_humidity_efficiency;

            if (resultMax > 97 || resultMin < 4)
            {
                throw new Exception("heat_exchangers_rotary_enthalpy_database_exception");
            }
        }
    }
}
