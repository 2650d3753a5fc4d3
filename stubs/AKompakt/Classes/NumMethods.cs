// Stand-in for the AKompakt library, which can't be had: the numeric helper Rendanex calls.
using System;

namespace AKompakt.Classes
{
	public static class NumMethods
	{
		/// <summary>
		/// A root of f between a and b, by bisection to 0.01. When f has the same sign at both ends, the end
		/// nearer to zero is returned.
		/// </summary>
		public static double RootFinding(Func<double, double> f, double a, double b)
		{
			double fa = f(a), fb = f(b);
			if (Math.Sign(fa) == Math.Sign(fb))
			{
				return Math.Abs(fa) <= Math.Abs(fb) ? a : b;
			}
			while (Math.Abs(b - a) > 0.01)
			{
				double m = (a + b) / 2, fm = f(m);
				if (Math.Sign(fm) == Math.Sign(fa))
				{
					a = m;
					fa = fm;
				}
				else
				{
					b = m;
				}
			}
			return (a + b) / 2;
		}
	}
}
