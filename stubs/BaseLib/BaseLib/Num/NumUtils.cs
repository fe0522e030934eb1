// Stand-in for the numeric helpers of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Num {
	public static class NumUtils {
		/// <summary>
		/// Rounds to the given number of significant digits, e.g. 123456.7 to 4 digits gives
		/// 123500. NaN, infinities and zero come back unchanged.
		/// </summary>
		public static double RoundSignificantDigits(double d, int digits) {
			if (d == 0 || double.IsNaN(d) || double.IsInfinity(d)) {
				return d;
			}
			double scale = Math.Pow(10, Math.Floor(Math.Log10(Math.Abs(d))) + 1 - digits);
			return scale * Math.Round(d / scale);
		}
	}
}
