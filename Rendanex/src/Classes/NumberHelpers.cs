using AKompakt.Enums;
using System;
using System.Globalization;

namespace Rendanex.Classes
{
    /// <summary>
    /// Number formatting for the reports and exports, and polynomial evaluation for the MagiCAD
    /// curves.
    /// </summary>
    public static class NumberHelpers
    {
        /// <summary>
        /// Rounds half away from zero to the given decimals and formats the value in the given
        /// culture, or the current culture when it is null. Trimmed drops trailing zeros (2.50 with
        /// 2 decimals gives "2.5"); Fixed keeps them ("2.50"). NaN and infinity give null, which the
        /// report shows as "-".
        /// </summary>
        public static string RoundAndFormat(this double value, int decimals = 1, IFormatProvider culture = null, DecimalDisplay display = DecimalDisplay.Trimmed)
        {
            if (double.IsNaN(value) || double.IsInfinity(value)) return null;
            string format = display == DecimalDisplay.Fixed ? "F" + decimals : decimals > 0 ? "0." + new string('#', decimals) : "0";
            return Math.Round(value, decimals, MidpointRounding.AwayFromZero).ToString(format, culture ?? CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Evaluates a polynomial at x by Horner's scheme; the coefficients run from the highest
        /// power down, so { a, b, c } gives a·x² + b·x + c.
        /// </summary>
        public static double Horner(double x, double[] coefficients)
        {
            double result = 0;
            foreach (double coefficient in coefficients)
            {
                result = result * x + coefficient;
            }
            return result;
        }
    }
}
