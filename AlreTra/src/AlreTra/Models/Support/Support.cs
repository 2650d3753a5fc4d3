using System;
using System.Collections.Generic;

namespace AlreTra.Models.Support
{
    public class Support
    {
        public static double[] StringToArrayOfDoubles(string str)
        {

            // Null passes through as null; empty or non-numeric items make Double.Parse throw,
            // using the current culture.
            if (str == null) { return null; }

            char[] charSeparators = new char[] { ',' };

            return Array.ConvertAll(str.Split(charSeparators), item => Double.Parse(item));

        }
        /// <summary>
        /// y must be at least as long as x; extra y values are ignored. Both coordinates are
        /// rounded to one decimal.
        /// </summary>
        public static Dictionary<string, double>[] ArrayOfPoints(double[] x, double[] y)
        {
            Dictionary<string, double>[] points = new Dictionary<string, double>[x.Length];
            for (int i = 0; i < x.Length; i++)
            {
                points[i] = new Dictionary<string, double>()
            {
                {"x", Math.Round(x[i], 1) },
                {"y", Math.Round(y[i], 1) }
            };
            }
            return points;
        }
        /// <summary>
        /// Calculation of Air the Pressure Drop on a Filter
        /// </summary>
        /// <param name="airFlow">Air flow M3/h</param>
        /// <param name="s">Filter Area</param>
        /// <returns></returns>
        public static double AirPressureDrop(double airFlow, double s, int numberOfRows)
        {
            // v - velocity M/s
            double v = airFlow / (s * 3600);
            double dynamicPressureLosses = Math.Pow(v, 2) * 1.98 + v * 2.9;

            // Loss is per row and scales linearly with the number of rows.
            return dynamicPressureLosses * numberOfRows;
        }
        /// <summary>
        /// This method builds filter type for filter string passed
        /// </summary>
        /// <param name="filter">     
        /// g4_panel    - filter_length_panel
        /// g4_bag_short - filter_length_short
        /// f5_bag_short - filter_length_short
        /// g4_bag_long  - filter_length_long
        /// f5_bag_long  - filter_length_long
        /// f7_bag_long  - filter_length_long
        /// f9_bag_long  - filter_length_long
        /// hepa_11  - filter_length_long
        /// hepa_13  - filter_length_long
        /// </param>
        /// <returns></returns>
        public static string GetFilterSizeType(string filter)
        {
            return filter switch
            {
                "g4_panel" => "filter_length_panel",
                "g4_bag_short" or "f5_bag_short" => "filter_length_short",
                "g4_bag_long" or "f5_bag_long" or "f7_bag_long" or "f9_bag_long" or "hepa_11" or "hepa_13" => "filter_length_long",
                _ => null,
            };
        }
    }
}
