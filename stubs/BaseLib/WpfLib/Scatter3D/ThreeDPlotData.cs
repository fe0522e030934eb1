// Stand-in for the point data of the outside libraries' 3D scatter plot: only the members this project calls.
using System;
using System.Collections.Generic;
using BaseLib.Util;

namespace WpfLib.Scatter3D {
	/// <summary>
	/// The points of a 3D scatter plot as the view draws them: for each, the row it stands for and
	/// its x, y, z and colour value. A row with several (multi-numeric) values gets one point per
	/// value position; an axis with a single value is repeated for each. Rows with no value on an
	/// axis, or a NaN or infinite coordinate, get no point.
	/// </summary>
	[Serializable]
	public class ThreeDPlotData {
		public ThreeDPlotData() {
			Rows = new int[0];
			X = Y = Z = ColorValues = new double[0];
		}

		internal ThreeDPlotData(ScatterPlotValues x, ScatterPlotValues y, ScatterPlotValues z, ScatterPlotValues c) : this() {
			if (x == null || y == null || z == null) {
				return;
			}
			int n = Math.Min(x.Count, Math.Min(y.Count, z.Count));
			var rows = new List<int>();
			var xs = new List<double>();
			var ys = new List<double>();
			var zs = new List<double>();
			var cs = new List<double>();
			for (int i = 0; i < n; i++) {
				double[] xi = x.GetValues(i), yi = y.GetValues(i), zi = z.GetValues(i);
				double[] ci = c != null && i < c.Count ? c.GetValues(i) : new double[0];
				int m = Math.Max(xi.Length, Math.Max(yi.Length, zi.Length));
				if (xi.Length == 0 || yi.Length == 0 || zi.Length == 0) {
					continue;
				}
				for (int k = 0; k < m; k++) {
					double a = Pick(xi, k), b = Pick(yi, k), d = Pick(zi, k);
					if (!IsFinite(a) || !IsFinite(b) || !IsFinite(d)) {
						continue;
					}
					rows.Add(i);
					xs.Add(a);
					ys.Add(b);
					zs.Add(d);
					cs.Add(ci.Length == 0 ? double.NaN : Pick(ci, k));
				}
			}
			Rows = rows.ToArray();
			X = xs.ToArray();
			Y = ys.ToArray();
			Z = zs.ToArray();
			ColorValues = cs.ToArray();
		}

		internal int[] Rows { get; }
		internal double[] X { get; }
		internal double[] Y { get; }
		internal double[] Z { get; }
		internal double[] ColorValues { get; }
		internal int Count => Rows.Length;

		/// <summary>
		/// The value at position k; a single value stands for every position, and a shorter list
		/// gives NaN past its end.
		/// </summary>
		private static double Pick(double[] values, int k) {
			return values.Length == 1 ? values[0] : k < values.Length ? values[k] : double.NaN;
		}

		private static bool IsFinite(double d) {
			return !double.IsNaN(d) && !double.IsInfinity(d);
		}
	}
}
