/*
 * Converts airflow to velocity through half the rotor disc, area d²·π/8, and back again. The
 * forward conversions reject velocities outside fixed limits. Example: diameter 1000 and airflow
 * 3600 give an area of about 392699 and a velocity of about 2.55.
 */
using System;
using AlreTra.Models.DB;
using AlreTra.Models.HeatExchangers;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.CharacteristicsHE
{
    public static class FaceAirVelocityCalculation
    {
        public static double CalculateFaceAirVelocity(double airflow, double rotorDiameter)
        {
            double faceAirVelocity = airflow / (Math.Pow(rotorDiameter, 2) * Math.PI / 8) * 1000000 / 3600;

            ValidateFaceAirVelocity(faceAirVelocity);

            return faceAirVelocity;
        }

        /// <summary>
        /// Corrects the standard airflow to the given temperature first, so the same range check
        /// applies.
        /// </summary>
        public static double CalculateFaceAirVelocity(double standardAirFlow, double temperature, double rotorDiameter)
        {
            double airFlow = AirflowForAnyTemperature.CalculateAirflow(standardAirFlow, temperature);

            return CalculateFaceAirVelocity(airFlow, rotorDiameter);
        }

        /// <summary>
        /// Inverse of the first overload; it performs no range check.
        /// </summary>
        public static double CalculateAirflowByFaceAirVelocity(double faceAirVelocity, double rotorDiameter)
        {
            return faceAirVelocity * (Math.Pow(rotorDiameter, 2) * Math.PI / 8) / 1000000 * 3600;
        }

        public const double MaxFaceAirVelocity = 5.01;
        public const double MinFaceAirVelocity = 0.49;

        /// <summary>
        /// Throws distinct messages for too high and too low, so callers can report which limit was
        /// hit.
        /// </summary>
        private static void ValidateFaceAirVelocity(double faceAirVelocity)
        {
            if (faceAirVelocity > MaxFaceAirVelocity)
            {
                throw new Exception("heat_exchanger_air_velocity_high");
            }
            
            if (faceAirVelocity < MinFaceAirVelocity)
            {
                throw new Exception("heat_exchanger_air_velocity_low");
            }
        }
    }
}
