/*
 * Bisects on temperature to find the saturated point whose enthalpy matches a target within ±0.1.
 * It assumes enthalpy at 100% relative humidity rises with temperature: too low an enthalpy raises
 * the lower bound, otherwise the upper bound drops. It returns the absolute humidity at that
 * point. If the target lies outside the starting bracket, the midpoint only creeps toward one end,
 * and after more than 1000 iterations the method throws.
 */
using System;
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersRotaryEnthalpy.IntersectionPoint
{
    public class IPEnthalpyAndRelativeHumidity100
    {
        public static double CalculateAbsoluteHumidityOfIntersectionPoint(double bottomTemperature, double topTemperature, double controlEnthalpy)
        {
            double middleTemperature = (bottomTemperature + topTemperature) / 2;
            double absoluteHumidity = Physics.CalculateAbsoluteHumidity(100, middleTemperature);
            double enthalpy;
            enthalpy = Physics.CalculateEnthalpyByAH(absoluteHumidity, middleTemperature);

            int counter = 0;
            while (enthalpy < controlEnthalpy - 0.1 || enthalpy > controlEnthalpy + 0.1)
            {

                if (enthalpy < controlEnthalpy - 0.1) { bottomTemperature = middleTemperature; }
                else { topTemperature = middleTemperature; }

                middleTemperature = (bottomTemperature + topTemperature) / 2;
                absoluteHumidity = Physics.CalculateAbsoluteHumidity(100, middleTemperature);
                enthalpy = Physics.CalculateEnthalpyByAH(absoluteHumidity, middleTemperature);

                counter++;

                if (counter > 1000)
                {
                    throw new Exception("heat_exchanger_absolute_humidity");
                }
            }

            return absoluteHumidity;
        }
    }
}
