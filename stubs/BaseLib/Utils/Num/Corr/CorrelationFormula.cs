// Stand-in for the correlation measures of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using BaseLib.Util;

namespace Utils.Num.Corr {
	/// <summary>
	/// A measure of how two series of values go together: Pearson's r, Spearman's rank
	/// correlation and Kendall's tau-b. Each is computed on the pairs where both values are
	/// finite (CalcIntersect); with fewer than two such pairs, or a series without spread, the
	/// result is NaN.
	/// </summary>
	[Serializable]
	public abstract class CorrelationFormula {
		public static readonly CorrelationFormula[] allTypes = { new Pearson(), new Spearman(), new Kendall() };
		public static readonly string[] allNames = Array.ConvertAll(allTypes, t => t.Name);

		public abstract string Name { get; }

		/// <summary>
		/// The pairs of x and y where both values are finite, in their order.
		/// </summary>
		public static void CalcIntersect(IList<double> x, IList<double> y, out double[] x0, out double[] y0) {
			List<double> xs = new List<double>();
			List<double> ys = new List<double>();
			int n = Math.Min(x.Count, y.Count);
			for (int i = 0; i < n; i++) {
				if (IsFinite(x[i]) && IsFinite(y[i])) {
					xs.Add(x[i]);
					ys.Add(y[i]);
				}
			}
			x0 = xs.ToArray();
			y0 = ys.ToArray();
		}

		/// <summary>
		/// The correlation of x and y. x0 and y0 are the pairs CalcIntersect gives for x and y;
		/// they are passed in so that several measures can share them.
		/// </summary>
		public double Calculate(IList<double> x, IList<double> y, double[] x0, double[] y0) {
			if (x0 == null || y0 == null) {
				CalcIntersect(x, y, out x0, out y0);
			}
			return x0.Length < 2 ? double.NaN : CalculateFinite(x0, y0);
		}

		/// <summary>
		/// The measure on pairs that are all finite, at least two of them.
		/// </summary>
		protected abstract double CalculateFinite(double[] x, double[] y);

		private static bool IsFinite(double d) {
			return !double.IsNaN(d) && !double.IsInfinity(d);
		}

		protected static double PearsonOf(double[] x, double[] y) {
			int n = x.Length;
			double mx = 0;
			double my = 0;
			for (int i = 0; i < n; i++) {
				mx += x[i];
				my += y[i];
			}
			mx /= n;
			my /= n;
			double sxy = 0;
			double sxx = 0;
			double syy = 0;
			for (int i = 0; i < n; i++) {
				double dx = x[i] - mx;
				double dy = y[i] - my;
				sxy += dx * dy;
				sxx += dx * dx;
				syy += dy * dy;
			}
			return sxx > 0 && syy > 0 ? sxy / Math.Sqrt(sxx * syy) : double.NaN;
		}

		[Serializable]
		private sealed class Pearson : CorrelationFormula {
			public override string Name => "Pearson correlation";

			protected override double CalculateFinite(double[] x, double[] y) {
				return PearsonOf(x, y);
			}
		}

		/// <summary>
		/// Pearson's r of the ranks; ties get the mean of their ranks.
		/// </summary>
		[Serializable]
		private sealed class Spearman : CorrelationFormula {
			public override string Name => "Spearman correlation";

			protected override double CalculateFinite(double[] x, double[] y) {
				return PearsonOf(x.Rank(), y.Rank());
			}
		}

		/// <summary>
		/// Kendall's tau-b: (concordant - discordant) / sqrt((n0 - tx)(n0 - ty)) over all n0 pairs
		/// of points, where tx and ty count the pairs tied in x and in y. It looks at every pair,
		/// so it takes time quadratic in the number of points.
		/// </summary>
		[Serializable]
		private sealed class Kendall : CorrelationFormula {
			public override string Name => "Kendall's tau";

			protected override double CalculateFinite(double[] x, double[] y) {
				int n = x.Length;
				long concordant = 0;
				long discordant = 0;
				long tiedX = 0;
				long tiedY = 0;
				for (int i = 0; i < n; i++) {
					for (int j = i + 1; j < n; j++) {
						int sx = Math.Sign(x[i] - x[j]);
						int sy = Math.Sign(y[i] - y[j]);
						if (sx == 0) {
							tiedX++;
						}
						if (sy == 0) {
							tiedY++;
						}
						if (sx * sy > 0) {
							concordant++;
						} else if (sx * sy < 0) {
							discordant++;
						}
					}
				}
				double n0 = n * (n - 1.0) / 2.0;
				double denominator = Math.Sqrt((n0 - tiedX) * (n0 - tiedY));
				return denominator > 0 ? (concordant - discordant) / denominator : double.NaN;
			}
		}
	}
}
