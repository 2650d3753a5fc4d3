/*
 * Fits a pressure-drop curve p = k1·v² + k2·v through the unit's two reference points (v1, p1) and
 * (v2, p2) and evaluates it at both face velocities.
 */
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.CharacteristicsHE
{
    public class AirPressureDropCalculation
    {
        //pbp = k1 * vxv + k2 * v
        public static HC CalculateAirPressureDrop(heat_exchangers_rotary_enthalpy heatExchanger, HC faceAirVelocity)
        {
            // Solved from the two point equations as (p2·v1² − p1·v2²) / (v1·v2·(v1 − v2)), so the
            // two reference velocities must differ. Example: v1 1, p1 20, v2 2, p2 60 give k2 =
            // -20 / -2 = 10.
            double k2 = ((heatExchanger.reference_point_2_of_air_pressure * heatExchanger.reference_point_1_of_air_velocity
                * heatExchanger.reference_point_1_of_air_velocity - heatExchanger.reference_point_1_of_air_pressure
                * heatExchanger.reference_point_2_of_air_velocity * heatExchanger.reference_point_2_of_air_velocity) / (heatExchanger.reference_point_1_of_air_velocity
                * heatExchanger.reference_point_1_of_air_velocity * heatExchanger.reference_point_2_of_air_velocity - heatExchanger.reference_point_1_of_air_velocity
                * heatExchanger.reference_point_2_of_air_velocity * heatExchanger.reference_point_2_of_air_velocity));

            // Back-substitutes into the first point; continuing the example, k1 = (20 − 10) / 1 =
            // 10, and v = 3 gives 90 + 30 = 120.
            double k1 = (heatExchanger.reference_point_1_of_air_pressure - k2 * heatExchanger.reference_point_1_of_air_velocity) / (heatExchanger.reference_point_1_of_air_velocity * heatExchanger.reference_point_1_of_air_velocity);

            return new HC((k1 * faceAirVelocity.H * faceAirVelocity.H + k2 * faceAirVelocity.H), (k1 * faceAirVelocity.C * faceAirVelocity.C + k2 * faceAirVelocity.C));
        }
    }
}
