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
	}
}
