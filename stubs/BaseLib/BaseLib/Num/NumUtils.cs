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

		/// <summary>
		/// Groups the indices of equal names, each group in ascending order and the groups in the
		/// order of their first index; an empty name is a group of its own.
		/// For example, {"a", "b", "a", ""} gives {0, 2}, {1} and {3}.
		/// </summary>
		public static int[][] CalcCollapse(string[] names) {
			var groups = new System.Collections.Generic.List<System.Collections.Generic.List<int>>();
			var groupOfName = new System.Collections.Generic.Dictionary<string, int>();
			for (int i = 0; i < names.Length; i++) {
				string name = names[i] ?? "";
				if (name.Length > 0 && groupOfName.TryGetValue(name, out int g)) {
					groups[g].Add(i);
					continue;
				}
				if (name.Length > 0) {
					groupOfName.Add(name, groups.Count);
				}
				groups.Add(new System.Collections.Generic.List<int> { i });
			}
			return groups.ConvertAll(g => g.ToArray()).ToArray();
		}
	}
}
