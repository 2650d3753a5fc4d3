/*
 * Finds the point on a straight line of absolute humidity against temperature whose enthalpy
 * matches a target within 0.1, and returns that point's absolute humidity. It bisects temperature
 * between the line's two X ends, assuming enthalpy rises with temperature along the line. A target
 * outside that range pushes the midpoint to one end, and after more than 1000 steps the method
 * throws.
 */
using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.IntersectionPoint
{
    class IPEnthalpyAndLine
    {
        public static double CalculateAbsoluteHumidityOfIntersectionPoint(double controlEnthalpy, LineEquation2D line)
        {
            double leftTemperature, rightTemperature;

            // Ordering the ends so left is the colder one lets the loop move the bounds by the
            // sign of the enthalpy error alone.
            if(line.X1 > line.X2)
            {
                rightTemperature = line.X1;
                leftTemperature= line.X2;
            }
            else
            {
                rightTemperature = line.X2;
                leftTemperature = line.X1;
            }
            double controlTemperature = (rightTemperature + leftTemperature)/2;
            double controlAbsoluteHumidity = line.GetValueOfLineFunction(controlTemperature);
            double calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);

            int loopStopper = 0;

            while(calculationEnthalpy < controlEnthalpy - 0.1 || calculationEnthalpy > controlEnthalpy + 0.1)
            {
                // Too little enthalpy means the midpoint is too cold, so the lower bound moves up.
                if(calculationEnthalpy < controlEnthalpy - 0.1)
                {
                    leftTemperature = controlTemperature;
                } 
                else 
                {
                    rightTemperature = controlTemperature;
                }
                controlTemperature = (leftTemperature + rightTemperature)/2;
                controlAbsoluteHumidity = line.GetValueOfLineFunction(controlTemperature);
                calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);
                loopStopper++;
                // Mensi vlastni jistota, aby program neuvizel v nekonecne smycce
                if(loopStopper > 1000)
                {
                    throw new System.Exception("heat_exchanger_absolute_humidity");
                }
            }
            return controlAbsoluteHumidity;
        }
    }
}
