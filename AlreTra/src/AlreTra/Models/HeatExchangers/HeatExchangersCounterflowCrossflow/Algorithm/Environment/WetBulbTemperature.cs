/*
 * Finds the wet-bulb temperature as the point on the saturation curve (100 % relative humidity)
 * whose enthalpy matches the given enthalpy. It bisects between the given temperature and −49,
 * relying on saturated enthalpy rising with temperature. A match within 0.05 is accepted, and more
 * than 1000 halvings throw.
 */
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.Environment
{
    public class WetBulbTemperature
    {
        public static double CalculateWetBulbTemperature(double controlEnthalpy, double controlTemperature)
        {
            // An enthalpy above saturation at the given temperature has no colder match, so the
            // given temperature itself is returned.
            if (controlEnthalpy > Physics.CalculateEnthalpyByRH(100, controlTemperature)) 
            {
                return controlTemperature;
            }

            // Here left is the upper temperature bound and right the lower one.
            double leftTemperature = controlTemperature;
            double rightTemperature = - 49;
            double calculationTemperature = (leftTemperature + rightTemperature)/2;
            double calculationEnthalpy = Physics.CalculateEnthalpyByRH(100, calculationTemperature);

            double maximalDifference = 0.05 ;

            // A bound that is already within tolerance is returned without bisecting.
            if(Physics.CalculateEnthalpyByRH(100, leftTemperature) < controlEnthalpy + maximalDifference 
            && controlEnthalpy - maximalDifference < Physics.CalculateEnthalpyByRH(100, leftTemperature))
            {
                return leftTemperature;
            }
            if(Physics.CalculateEnthalpyByRH(100, rightTemperature) < controlEnthalpy + maximalDifference 
            && controlEnthalpy - maximalDifference < Physics.CalculateEnthalpyByRH(100, rightTemperature))
            {
                return rightTemperature;
            }

            int loopStopper = 0;
            while(calculationEnthalpy < controlEnthalpy - maximalDifference || calculationEnthalpy > controlEnthalpy + maximalDifference)
            {
                // Enthalpy too low means the midpoint is too cold, so the lower bound rises;
                // otherwise the upper bound falls.
                if(calculationEnthalpy < controlEnthalpy - maximalDifference)
                {
                    rightTemperature = calculationTemperature;
                } 
                else 
                {
                    leftTemperature = calculationTemperature;
                }
                calculationTemperature = (leftTemperature + rightTemperature)/2;
                calculationEnthalpy = Physics.CalculateEnthalpyByRH(100, calculationTemperature);
                loopStopper++;
                // Mensi vlastni jistota, aby program neuvizel v nekonecne smycce
                if(loopStopper > 1000)
                {
                    throw new System.Exception("heat_exchanger_wet_bulb_temperature_loop");
                }
            }
            return calculationTemperature;
        }
    }
}
