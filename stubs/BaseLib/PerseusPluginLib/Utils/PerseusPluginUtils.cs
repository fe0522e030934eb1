// Stand-in for the plug-in helpers of the host program: only the members this project calls.
using System.Collections.Generic;
using System.Linq;
using PerseusApi.Matrix;

namespace PerseusPluginLib.Utils {
	public static class PerseusPluginUtils {
		/// <summary>
		/// The index of the category column of that name, or -1.
		/// </summary>
		public static int GetIndexOf(IMatrixData mdata, string categoryColumn) {
			return mdata.CategoryColumnNames.IndexOf(categoryColumn);
		}

		/// <summary>
		/// The index of the category row of that name, or -1.
		/// </summary>
		public static int GetIndexOfCol(IMatrixData mdata, string categoryRow) {
			return mdata.CategoryRowNames.IndexOf(categoryRow);
		}

		/// <summary>
		/// The rows whose entry in the category column holds the value.
		/// </summary>
		public static int[] GetIndicesOf(IMatrixData mdata, string categoryColumn, string value) {
			return GetIndicesOf(mdata, categoryColumn, new HashSet<string> { value });
		}

		/// <summary>
		/// The rows whose entry in the category column holds one of the values.
		/// </summary>
		public static int[] GetIndicesOf(IMatrixData mdata, string categoryColumn, ICollection<string> values) {
			int col = GetIndexOf(mdata, categoryColumn);
			if (col < 0) {
				return new int[0];
			}
			return Enumerable.Range(0, mdata.RowCount).Where(row => mdata.GetCategoryColumnEntryAt(col, row).Any(values.Contains)).ToArray();
		}

		/// <summary>
		/// The expression columns whose entry in the category row holds the value.
		/// </summary>
		public static int[] GetIndicesOfCol(IMatrixData mdata, string categoryRow, string value) {
			int row = GetIndexOfCol(mdata, categoryRow);
			if (row < 0) {
				return new int[0];
			}
			return Enumerable.Range(0, mdata.ExpressionColumnCount).Where(col => mdata.GetCategoryRowEntryAt(row, col).Contains(value)).ToArray();
		}
	}
}
