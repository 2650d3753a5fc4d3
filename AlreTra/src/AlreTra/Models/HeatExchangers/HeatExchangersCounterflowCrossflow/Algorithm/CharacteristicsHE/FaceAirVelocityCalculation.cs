/*
 * Converts an air flow into the velocity over the exchanger face, whose area is edge dimension
 * times width, and throws when the velocity leaves the 0.5 to 5 range. The first overload first
 * rescales a standard flow to the given temperature.
 */
using System;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.CharacteristicsHE
{
    public class FaceAirVelocityCalculation
    {
        public static double CalculateFaceAirVelocity(double standardAirFlow, double temperature, double edgeDimensionOfHE, double widthOfHE)
        {           
            double faceAirVelocity = AirflowForAnyTemperature.CalculateAirflow(standardAirFlow, temperature) / (edgeDimensionOfHE * widthOfHE) * 1000000 / 3600;
            CheckFaceAirVelocity(faceAirVelocity);
            return faceAirVelocity;
        }

        public static double CalculateFaceAirVelocity(double airFlow, double edgeDimensionOfHE, double widthOfHE)
        {           
            // e.g. a flow of 3600 over a 600 × 600 face gives 3600 / 360000 × 1000000 / 3600 ≈
            // 2.78, which passes the check.
            double faceAirVelocity = airFlow / (edgeDimensionOfHE * widthOfHE) * 1000000 / 3600;
            CheckFaceAirVelocity(faceAirVelocity);
            return faceAirVelocity;
        }

        private static void CheckFaceAirVelocity(double faceAirVelocity)
        {
            // Only values strictly beyond the bounds throw, so exactly 5 and exactly 0.5 pass.
            if(faceAirVelocity > 5)
            {
                throw new Exception("heat_exchanger_air_velocity_high");
            }
            if (faceAirVelocity < 0.5)
            {
                throw new Exception("heat_exchanger_air_velocity_low");
            }
        }
    }
}
