// Stand-in for the AKompakt library, which can't be had: the fan and rotor laws Rendanex calls.
using System;

namespace AKompakt.Classes
{
	public class VentilatorData
	{
		/// <summary>
		/// The fan curve at a lower speed, by the fan laws: the top-speed shut-off pressure times the speed ratio squared,
		/// falling with the square of the flow to zero at the given free-blowing flow. Coefficients highest power first
		/// (element 10 is the constant), with the flow where the curve starts: a third of the free-blowing flow, at most maxFlow.
		/// </summary>
		/// <param name="curve">the caller's curve number; not needed here</param>
		/// <param name="fanManufacturer">not needed here: every stand-in fan follows the same law</param>
		/// <param name="fanId">not needed here</param>
		public Tuple<double[], double> GetFanPerformance(int curve, int fanManufacturer, int fanId, double maxFlow,
			double shutOffPressure, double speedRatio, double freeFlow)
		{
			var c = new double[11];
			c[10] = shutOffPressure * speedRatio * speedRatio;
			c[8] = freeFlow > 0 ? -c[10] / (freeFlow * freeFlow) : 0;
			return Tuple.Create(c, Math.Min(freeFlow / 3, maxFlow));
		}
	}

	public static class HeatExchangerData
	{
		/// <summary>
		/// Pressure drop of the rotors (Pa): per wheel k0 + k1·v + k2·v², v the face velocity (m/s) of the flow (m³/h)
		/// shared by the wheels of that diameter (m). No wheels or no diameter give 0.
		/// </summary>
		public static double GetRotorPd(double[] kRot, double flow, double diameter, int wheels)
		{
			if (wheels <= 0 || diameter <= 0)
			{
				return 0;
			}
			double v = flow / 3600 / wheels / (Math.PI * diameter * diameter / 4);
			double pd = 0;
			for (int i = 0; i < kRot.Length; i++)
			{
				pd += kRot[i] * Math.Pow(v, i);
			}
			return pd;
		}
	}
}
