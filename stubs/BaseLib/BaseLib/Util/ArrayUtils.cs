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
	}
}
