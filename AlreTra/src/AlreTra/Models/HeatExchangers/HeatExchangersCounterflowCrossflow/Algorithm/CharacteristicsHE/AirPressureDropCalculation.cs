/*
 * Fits a quadratic pressure-drop curve p = a·v² + b·v through a heat exchanger's two reference
 * points and evaluates it at the face velocity of each air stream.
 */
namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.CharacteristicsHE
{
    public class AirPressureDropCalculation
    {
        public static HC CalculateAirPressureDrop(DTO.HeatExchanger heatExchanger, HC faceAirVelocity)
        {
            // Solves p1 = a·v1² + b·v1 and p2 = a·v2² + b·v2 for b; e.g. (v1,p1) = (1,3) and
            // (v2,p2) = (2,10) give b = (10 − 12)/(2 − 4) = 1. Equal or zero reference velocities
            // make the denominator zero.
            double frontalConstant = (heatExchanger.ReferencePoint2OfAirPressure * heatExchanger.ReferencePoint1OfAirVelocity * heatExchanger.ReferencePoint1OfAirVelocity - heatExchanger.ReferencePoint1OfAirPressure * heatExchanger.ReferencePoint2OfAirVelocity * heatExchanger.ReferencePoint2OfAirVelocity)
            / (heatExchanger.ReferencePoint1OfAirVelocity * heatExchanger.ReferencePoint1OfAirVelocity * heatExchanger.ReferencePoint2OfAirVelocity - heatExchanger.ReferencePoint1OfAirVelocity * heatExchanger.ReferencePoint2OfAirVelocity * heatExchanger.ReferencePoint2OfAirVelocity);

            // Substituting back into the first point gives a = (3 − 1·1)/1² = 2 for the example.
            double squareConstant = (heatExchanger.ReferencePoint1OfAirPressure - frontalConstant * heatExchanger.ReferencePoint1OfAirVelocity) / heatExchanger.ReferencePoint1OfAirVelocity / heatExchanger.ReferencePoint1OfAirVelocity;
            
            return new HC( squareConstant * faceAirVelocity.H * faceAirVelocity.H + frontalConstant * faceAirVelocity.H,
                            squareConstant * faceAirVelocity.C * faceAirVelocity.C + frontalConstant * faceAirVelocity.C );
        }
    }
}
