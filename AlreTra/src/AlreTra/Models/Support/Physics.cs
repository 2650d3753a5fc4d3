/*
 * Moist-air psychrometric helpers at a fixed pressure of 101325 Pa. Saturation vapour pressure is
 * computed from temperature and feeds absolute humidity. Absolute humidity in turn feeds relative
 * humidity and enthalpy, and enthalpy can be solved back to temperature. The wet-bulb routine
 * bisects along the saturated-enthalpy curve built from these same calls. Every method that goes
 * through CalculatePressureSaturatedSteam inherits its temperature range, above -50 and up to 100.
 */
using System;

namespace AlreTra.Models.Support
{
    // * https://www.psychrometric-calculator.com/

    public static class Physics
    {
        private static double AirPressure { get; } = 101325; // vb.net == p, watcom.c == pa
        private static double AirDensity { get; } = 1.225; // kg/m3; // vb.net == afw, watcom.c == 1.225

        public static double CalculateAbsoluteHumidity(double relativeHumidity, double temperature)
        {
            // Algebraically this is 622.2·φ·ps/(P − φ·ps), with φ as a fraction, so the result is
            // the moisture ratio scaled by 1000.
            double pressureSaturatedSteam = CalculatePressureSaturatedSteam(temperature);
            // x
            return 0.6222 * (relativeHumidity / 100) * pressureSaturatedSteam / ((AirPressure / 1000) - (relativeHumidity / 100) * (pressureSaturatedSteam / 1000));
        }
        public static double CalculateRelativeHumidity(double absoluteHumidity, double temperature)
        {
            // Divides by the absolute humidity at saturation (100 %) for the same temperature. So
            // half of the saturation moisture returns 50.
            return (absoluteHumidity / CalculateAbsoluteHumidity(100, temperature)) * 100;
        }
        public static double CalculatePressureSaturatedSteam(double temperature)
        {
            // -50 itself is excluded and 0 falls in this below-freezing fit. The second fit starts
            // just above 0 and includes 100.
            if (temperature > -50 && temperature <= 0)
            {
                return Math.Exp((1738.4 + 28.74 * temperature) / (271 + temperature));
            }
            if (temperature > 0 && temperature <= 100)
            {
                return Math.Exp((1500.3 + 23.5 * temperature) / (234 + temperature));
            }
            // Reached for temperatures at or below -50, above 100, or NaN.
            throw new Exception(StringExceptions.Common.PressSaturatedSteamTempOutOfRange);
        }
        public static double CalculateEnthalpyByRH(double relativeHumidity, double temperature)
        {
            double absHumidity = CalculateAbsoluteHumidity(relativeHumidity, temperature);

            // Example: at 20 °C with a scaled humidity of 10, the result is 20.2 + 2538.2·10/1000
            // ≈ 45.58.
            return 1.01 * temperature + (2501 + 1.86 * temperature) * absHumidity / 1000;
        }
        public static double CalculateEnthalpyByAH(double absoluteHumidity, double temperature)
        {
            // Same formula with the humidity given directly, so there is no temperature range
            // check and no exception.
            return 1.01 * temperature + (2501 + 1.86 * temperature) * absoluteHumidity / 1000;
        }
        /// <summary>
        /// Solves the enthalpy formula for t; 2.501·x equals 2501·x/1000. Feeding in 45.58 and 10
        /// gives back about 20.
        /// </summary>
        public static double CalculateTemperatureByEnthalpyAndAbsoluteHumidity(double enthalpy, double absoluteHumidity)
        {
            // input in watcom v.c HYd() we should get temperature
            return (enthalpy - 2.501 * absoluteHumidity) / (1.01 + 1.86 * absoluteHumidity / 1000);
        }
        public static double CalculateMassAirflow(double airflow)
        {
            // Uses the fixed density 1.225 whatever the temperature, unlike the
            // temperature-dependent conversions in AirflowForAnyTemperature.
            return airflow * AirDensity;
        }
        /// <summary>
        /// Returns the control temperature when the enthalpy is at or above saturation. Otherwise it
        /// bisects between the control temperature and -49 for the temperature whose saturated
        /// enthalpy matches within 0.05 kJ/kg.
        /// </summary>
        public static double CalculateWetBulbTemperature(double controlEnthalpy, double controlTemperature)
        {
            // Enthalpy at or above saturation at the control temperature means the air is already
            // saturated, so the bisection is skipped.
            if (controlEnthalpy >= CalculateEnthalpyByRH(100, controlTemperature)) return controlTemperature;
            double upperTemperature = controlTemperature;
            // The lower bound stays just inside the steam-pressure range, which throws at -50 and
            // below.
            double lowerTemperature = -49;
            double middleTemperature = (upperTemperature + lowerTemperature) / 2;
            double output = CalculateEnthalpyByRH(100, middleTemperature);
            const double accuracy = 0.05;
            // frosting conditions
            if (CalculateEnthalpyByRH(100, upperTemperature) < controlEnthalpy + accuracy && controlEnthalpy - accuracy < CalculateEnthalpyByRH(100, upperTemperature)) return upperTemperature;
            // Shortcut when an end of the bracket already matches within the tolerance. The upper
            // end is tested first.
            if (CalculateEnthalpyByRH(100, lowerTemperature) < controlEnthalpy + accuracy && controlEnthalpy - accuracy < CalculateEnthalpyByRH(100, lowerTemperature)) return lowerTemperature;

            int i = 0;
            while (output < controlEnthalpy - accuracy || output > controlEnthalpy + accuracy)
            {
                // Saturated enthalpy rises with temperature, so an output that is too low moves
                // the lower bound up, and one that is too high moves the upper bound down.
                if (output < controlEnthalpy - accuracy) { lowerTemperature = middleTemperature; } else { upperTemperature = middleTemperature; }
                middleTemperature = (upperTemperature + lowerTemperature) / 2;
                output = CalculateEnthalpyByRH(100, middleTemperature);
                i++;
                // If the target lies more than 0.05 below the saturated enthalpy at -49, the
                // bracket shrinks toward -49 without ever matching. This counter then ends the
                // loop with an exception.
                if (i > 1000)
                {
                    throw new Exception(StringExceptions.Common.ExchangeBulbTempLoop);
                }
            }
            return middleTemperature;
        }
    }
}
