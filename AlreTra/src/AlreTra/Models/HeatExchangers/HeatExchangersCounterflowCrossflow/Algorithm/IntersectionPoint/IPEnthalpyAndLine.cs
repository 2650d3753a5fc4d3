using AlreTra.Models.Support;

namespace AlreTra.Models.HeatExchangers.HeatExchangersCounterflowCrossflow.Algorithm.IntersectionPoint
{
    class IPEnthalpyAndLine
    {
        /// <summary>
        /// Bisects on temperature between the line's two x values until the enthalpy at the point
        /// on the line is within 0.1 of the target. It assumes enthalpy rises with x along the
        /// line, and throws after 1000 steps.
        /// </summary>
        public static double CalculateAbsoluteHumidityOfIntersectionPoint(double controlEnthalpy, LineEquation2D line)
        {
            double leftAbsoluteHumidity, rightAbsoluteHumidity;

            if(line.X1 > line.X2)
            {
                rightAbsoluteHumidity = line.X1;
                leftAbsoluteHumidity= line.X2;
            }
            else
            {
                rightAbsoluteHumidity = line.X2;
                leftAbsoluteHumidity = line.X1;
            }
            double controlTemperature = (rightAbsoluteHumidity + leftAbsoluteHumidity)/2;
            double controlAbsoluteHumidity = line.GetValueOfLineFunction(controlTemperature);
            double calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);

            int loopStopper = 0;

            while(calculationEnthalpy < controlEnthalpy - 0.1 || calculationEnthalpy > controlEnthalpy + 0.1)
            {
                if(calculationEnthalpy < controlEnthalpy - 0.1)
                {
                    leftAbsoluteHumidity = controlTemperature;
                } 
                else 
                {
                    rightAbsoluteHumidity = controlTemperature;
                }
                controlTemperature = (leftAbsoluteHumidity + rightAbsoluteHumidity)/2;
                controlAbsoluteHumidity = line.GetValueOfLineFunction(controlTemperature);
                calculationEnthalpy = Physics.CalculateEnthalpyByAH(controlAbsoluteHumidity, controlTemperature);
                loopStopper++;
                // Mensi vlastni jistota, aby program neuvizel v nekonecne smycce
                if(loopStopper > 1000)
                {
                    throw new System.Exception("heat_exchanger_absolute_humidity");
                }
            }
            // Returns the absolute humidity at that point, not the temperature.
            return controlAbsoluteHumidity;
        }
    }
}
