/*
 * Finds the point on the saturation curve (100 % relative humidity) whose enthalpy matches a
 * target within 0.1, and returns its absolute humidity. It bisects temperature between
 * bottomTemperature and topTemperature, using the bounds as given. Because the loop raises
 * bottomTemperature when enthalpy is too low, it expects bottomTemperature to be the colder end
 * and the target to lie between the two ends.
 */
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.IntersectionPoint
{
    public class IPEnthalpyAndRelativeHumidity100
    {
        public static double CalculateAbsoluteHumidityOfIntersectionPoint(double bottomTemperature, double topTemperature, double controlEnthalpy)
        {
            double controlTemperature = (bottomTemperature + topTemperature) / 2;
            double controlAbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, controlTemperature);
            double calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);

            int loopStopper = 0;

            while(calculationEnthalpy < controlEnthalpy - 0.1 || calculationEnthalpy > controlEnthalpy + 0.1)
            {
                if (calculationEnthalpy < controlEnthalpy - 0.1)
                {
                    bottomTemperature = controlTemperature;
                }
                else
                {
                    topTemperature = controlTemperature;
                }
                controlTemperature = (bottomTemperature + topTemperature) / 2;
                controlAbsoluteHumidity = Physics.CalculateAbsoluteHumidity(100, controlTemperature);
                calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);
                loopStopper++;
                // To avoid infinite loop
                if(loopStopper > 1000)
                {
                    throw new System.Exception("heat_exchanger_absolute_humidity");
                }
            }
            // Only the humidity is returned; NonEnthalpyCalculations recovers the temperature from
            // it and the target enthalpy.
            return controlAbsoluteHumidity;
        }
    }
}   
