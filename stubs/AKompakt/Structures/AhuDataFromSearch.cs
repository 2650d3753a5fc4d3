// Stand-in for the AKompakt library, which can't be had: one unit of a search result.
using System;
using System.Globalization;
using System.Linq;

namespace AKompakt.Structures
{
	/// <summary>A point of a fan curve: flow (m³/h) and available pressure (Pa).</summary>
	public struct AhuPlotPoint
	{
		public AhuPlotPoint(double x, double y)
		{
			X = x;
			Y = y;
		}

		public double X { get; }
		public double Y { get; }
	}

	/// <summary>
	/// A unit found by the search, read from its name "ID_Code" and its data
	/// "Coefficients^Status^MaxFlow^Description^MaxFlowForPlot^MinFlowForPlot^MaxPlotPressure^OriginalAhuCode".
	/// Coefficients is "c0_c1_c2_kWater_k0;k1;k2_diameter;wheels": the external pressure curve c0 + c1·q + c2·q², the water
	/// coil drop kWater·q² and the rotor drop k0 + k1·v + k2·v².
	/// Two units are equal when their ID and code are.
	/// </summary>
	public class AhuDataFromSearch
	{
		const int CurvePoints = 10;

		/// <param name="name">"ID_Code"</param>
		/// <param name="data">the caret-joined fields</param>
		/// <param name="index">position in the caller's list; not needed here</param>
		/// <param name="fromFile">whether the caller restored the unit; not needed here</param>
		public AhuDataFromSearch(string name, string data, int index, bool fromFile)
		{
			int cut = name.IndexOf('_');
			AhuID = int.Parse(name.Substring(0, cut), CultureInfo.InvariantCulture);
			AhuCode = name.Substring(cut + 1);
			string[] f = data.Split('^');
			Coefficients = f[0];
			Status = (int)Number(f[1], 0);
			MaxFlow = Number(f[2], 0);
			Description = f.Length > 3 ? f[3] : "";
			MaxFlowForPlot = f.Length > 4 ? f[4] : "";
			MinFlowForPlot = f.Length > 5 ? Number(f[5], 0) : 0;
			MaxPlotPressure = (int)(f.Length > 6 ? Number(f[6], 2000) : 2000);
			OriginalAhuCode = f.Length > 7 && f[7] != "" ? f[7] : AhuCode;

			double[] c = Coefficients.Split('_').Take(3).Select(v => Number(v, 0)).ToArray();
			double maxPlot = Number(MaxFlowForPlot, MaxFlow);
			MaxCurvePoints = Enumerable.Range(0, CurvePoints + 1)
				.Select(i => MinFlowForPlot + (maxPlot - MinFlowForPlot) * i / CurvePoints)
				.Select(q => new AhuPlotPoint(q, Math.Max(0, c[0] + c[1] * q + c[2] * q * q)))
				.ToArray();
			MinCurvePoints = new[] { new AhuPlotPoint(MinFlowForPlot, 0), MaxCurvePoints[0] };
		}

		public int AhuID { get; }
		public string AhuCode { get; }
		public string Coefficients { get; }
		/// <summary>0 when the unit meets the duty with the reserve, 4 when only without it.</summary>
		public int Status { get; }
		public double MaxFlow { get; }
		public string Description { get; }
		public string MaxFlowForPlot { get; }
		public double MinFlowForPlot { get; }
		public int MaxPlotPressure { get; }
		public string OriginalAhuCode { get; }
		public AhuPlotPoint[] MaxCurvePoints { get; }
		/// <summary>A vertical line at the smallest flow.</summary>
		public AhuPlotPoint[] MinCurvePoints { get; }

		public override bool Equals(object obj) => obj is AhuDataFromSearch other && other.AhuID == AhuID && other.AhuCode == AhuCode;

		public override int GetHashCode() => AhuID ^ AhuCode.GetHashCode();

		static double Number(string text, double fallback) =>
			double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v) ? v : fallback;
	}
}
