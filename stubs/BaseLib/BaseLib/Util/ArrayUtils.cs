// Stand-in for the array helpers of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.Util {
	public static class ArrayUtils {
		/// <summary>
		/// The indices that sort the values ascending; equal values keep their order.
		/// </summary>
		public static int[] Order<T>(this IList<T> x) {
			return Enumerable.Range(0, x.Count).OrderBy(i => x[i], Comparer<T>.Default).ToArray();
		}

		public static T[] SubArray<T>(this IList<T> x, IList<int> indices) {
			T[] result = new T[indices.Count];
			for (int i = 0; i < result.Length; i++) {
				result[i] = x[indices[i]];
			}
			return result;
		}

		/// <summary>
		/// The elements from start up to, but not including, end.
		/// </summary>
		public static T[] SubArray<T>(this IList<T> x, int start, int end) {
			T[] result = new T[end - start];
			for (int i = 0; i < result.Length; i++) {
				result[i] = x[start + i];
			}
			return result;
		}

		public static List<T> SubList<T>(IList<T> x, IList<int> indices) {
			return new List<T>(SubArray(x, indices));
		}

		public static T[,] ExtractRows<T>(T[,] x, IList<int> rows) {
			T[,] result = new T[rows.Count, x.GetLength(1)];
			for (int i = 0; i < rows.Count; i++) {
				for (int j = 0; j < x.GetLength(1); j++) {
					result[i, j] = x[rows[i], j];
				}
			}
			return result;
		}

		public static T[,] ExtractColumns<T>(T[,] x, IList<int> columns) {
			T[,] result = new T[x.GetLength(0), columns.Count];
			for (int i = 0; i < x.GetLength(0); i++) {
				for (int j = 0; j < columns.Count; j++) {
					result[i, j] = x[i, columns[j]];
				}
			}
			return result;
		}

		public static TV[] GetValues<TK, TV>(IDictionary<TK, TV> dict) {
			return dict.Values.ToArray();
		}

		public static T[] ToArray<T>(ICollection<T> x) {
			T[] result = new T[x.Count];
			x.CopyTo(result, 0);
			return result;
		}
	
		public static T[] Concat<T>(IList<T> x, IList<T> y) {
			return x.Concat(y).ToArray();
		}

		/// <summary>
		/// The first index of the value, or -1.
		/// </summary>
		public static int IndexOf<T>(IList<T> x, T value) {
			return x.IndexOf(value);
		}

		/// <summary>
		/// The elements without any that equal the value.
		/// </summary>
		public static T[] Remove<T>(IList<T> x, T value) {
			return x.Where(t => !Equals(t, value)).ToArray();
		}

		/// <summary>
		/// The distinct values, sorted.
		/// </summary>
		public static T[] UniqueValues<T>(this IList<T> x) {
			T[] result = x.Distinct().ToArray();
			Array.Sort(result);
			return result;
		}

		public static float[] ToFloats(this IList<double> x) {
			return x.Select(d => (float)d).ToArray();
		}

		/// <summary>
		/// The index of the first smallest element.
		/// </summary>
		public static int MinInd<T>(IList<T> x) {
			int best = 0;
			for (int i = 1; i < x.Count; i++) {
				if (Comparer<T>.Default.Compare(x[i], x[best]) < 0) {
					best = i;
				}
			}
			return best;
		}

		/// <summary>
		/// The mean of the values that are not NaN, with their sample standard deviation in
		/// stddev. The deviation is NaN with fewer than two such values, the mean with none.
		/// </summary>
		public static double MeanAndStddev(IList<double> x, ref double stddev) {
			double[] valid = x.Where(d => !double.IsNaN(d)).ToArray();
			if (valid.Length < 2) {
				stddev = double.NaN;
				return valid.Length == 1 ? valid[0] : double.NaN;
			}
			double mean = valid.Average();
			stddev = Math.Sqrt(valid.Sum(d => (d - mean) * (d - mean)) / (valid.Length - 1));
			return mean;
		}
	
		/// <summary>
		/// The concatenation of all arrays in order.
		/// </summary>
		public static T[] Concat<T>(this IList<T[]> x) {
			return x.SelectMany(a => a).ToArray();
		}

		/// <summary>
		/// The ranks of the values: 0 for the smallest, ties get the mean of their ranks; NaN stays
		/// NaN and is not ranked.
		/// </summary>
		public static double[] Rank(this IList<double> x) {
			double[] result = new double[x.Count];
			int[] valid = Enumerable.Range(0, x.Count).Where(i => !double.IsNaN(x[i])).OrderBy(i => x[i]).ToArray();
			for (int i = 0; i < x.Count; i++) {
				result[i] = double.NaN;
			}
			for (int start = 0; start < valid.Length;) {
				int end = start;
				while (end + 1 < valid.Length && x[valid[end + 1]] == x[valid[start]]) {
					end++;
				}
				for (int k = start; k <= end; k++) {
					result[valid[k]] = (start + end) / 2.0;
				}
				start = end + 1;
			}
			return result;
		}

		/// <summary>
		/// The distinct values, sorted, with how often each occurs in counts.
		/// </summary>
		public static T[] UniqueValuesAndCounts<T>(this IList<T> x, out int[] counts) {
			T[] values = x.UniqueValues();
			Dictionary<T, int> index = new Dictionary<T, int>();
			for (int i = 0; i < values.Length; i++) {
				index[values[i]] = i;
			}
			int[] c = new int[values.Length];
			foreach (T t in x) {
				c[index[t]]++;
			}
			counts = c;
			return values;
		}

		public static T[] FillArray<T>(T value, int length) {
			return Enumerable.Repeat(value, length).ToArray();
		}

		/// <summary>
		/// The first length elements.
		/// </summary>
		public static T[] SubArray<T>(this IList<T> x, int length) {
			return SubArray(x, 0, length);
		}

		public static TK[] GetKeys<TK, TV>(IDictionary<TK, TV> dict) {
			return dict.Keys.ToArray();
		}

		public static double[] ToDoubles(this IList<float> x) {
			return x.Select(f => (double)f).ToArray();
		}

		/// <summary>
		/// The integers from start up to, but not including, end.
		/// </summary>
		public static int[] ConsecutiveInts(int start, int end) {
			return Enumerable.Range(start, Math.Max(0, end - start)).ToArray();
		}

		/// <summary>
		/// The smallest and largest values that are not NaN; both NaN when there are none.
		/// </summary>
		public static void MinMax(IList<double> x, out double min, out double max) {
			double[] valid = x.Where(d => !double.IsNaN(d)).ToArray();
			min = valid.Length > 0 ? valid.Min() : double.NaN;
			max = valid.Length > 0 ? valid.Max() : double.NaN;
		}

		/// <summary>
		/// The largest value that is not NaN; NaN when there is none.
		/// </summary>
		public static float Max(IList<float> x) {
			float[] valid = x.Where(f => !float.IsNaN(f)).ToArray();
			return valid.Length > 0 ? valid.Max() : float.NaN;
		}

		/// <summary>
		/// The values less their mean, divided by their sample standard deviation, both taken over
		/// the values that are not NaN; NaN stays NaN. All NaN with fewer than two such values.
		/// </summary>
		public static float[] Zscore(float[] x) {
			double stddev = 0;
			double mean = MeanAndStddev(x.ToDoubles(), ref stddev);
			return x.Select(f => (float)((f - mean) / stddev)).ToArray();
		}
	}
}
