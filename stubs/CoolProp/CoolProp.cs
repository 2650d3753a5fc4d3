// Stand-in for the CoolProp library's humid-air function HAPropsSI: the standard (ASHRAE) psychrometric formulas, in SI units.
using System;
using System.Collections.Generic;

/// <summary>
/// Humid-air properties at a given total pressure. Names: "T" dry-bulb temperature (K), "R" relative humidity (0..1),
/// "W" humidity ratio (kg water / kg dry air), "H" enthalpy (J / kg dry air, zero for dry air at 0 °C), "P" pressure (Pa).
/// </summary>
public static class CoolProp
{
    private const double MolarMassRatio = 0.621945;

    /// <summary>
    /// Returns <paramref name="output"/> from three inputs: "P" and two of "T", "W", "R", "H" with T or W among them.
    /// </summary>
    public static double HAPropsSI(string output, string name1, double value1, string name2, double value2, string name3, double value3)
    {
        var given = new Dictionary<string, double> { { name1, value1 }, { name2, value2 }, { name3, value3 } };
        double Get(string name) => given.TryGetValue(name, out double value)
            ? value
            : throw new ArgumentException("HAPropsSI: the inputs " + name1 + ", " + name2 + ", " + name3 + " do not give " + name);

        double p = Get("P");
        double t = given.ContainsKey("T") ? Get("T") : 273.15 + CelsiusFromEnthalpy(Get("H"), Get("W"));
        double w = given.ContainsKey("W") ? Get("W") : HumidityRatio(Get("R") * SaturationPressure(t), p);
        double tc = t - 273.15;
        switch (output)
        {
            case "T": return t;
            case "W": return w;
            case "P": return p;
            case "H": return 1006 * tc + w * (2501000 + 1860 * tc);
            case "R": return p * w / (MolarMassRatio + w) / SaturationPressure(t);
            default: throw new ArgumentException("HAPropsSI: unknown output " + output);
        }
    }

    /// <summary>Water vapour saturation pressure (Pa) over ice below 0 °C and over liquid water above (Hyland and Wexler).</summary>
    private static double SaturationPressure(double t)
    {
        double ln = t < 273.15
            ? -5.6745359E+03 / t + 6.3925247 - 9.6778430E-03 * t + 6.2215701E-07 * t * t + 2.0747825E-09 * t * t * t - 9.4840240E-13 * t * t * t * t + 4.1635019 * Math.Log(t)
            : -5.8002206E+03 / t + 1.3914993 - 4.8640239E-02 * t + 4.1764768E-05 * t * t - 1.4452093E-08 * t * t * t + 6.5459673 * Math.Log(t);
        return Math.Exp(ln);
    }

    private static double HumidityRatio(double vapourPressure, double p) => MolarMassRatio * vapourPressure / (p - vapourPressure);

    private static double CelsiusFromEnthalpy(double h, double w) => (h - 2501000 * w) / (1006 + 1860 * w);
}
