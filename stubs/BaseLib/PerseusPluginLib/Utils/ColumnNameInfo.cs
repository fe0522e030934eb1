// Stand-in for the plug-in helpers of the host program: only the members this project calls.
using System;
using System.Linq;
using BaseLib.Util;
using PerseusApi.Matrix;

namespace PerseusPluginLib.Utils {
	/// <summary>
	/// Names of the expression columns of a matrix: the column names themselves, or one of the
	/// category rows. A name and a second name, each -1 for none, and whether each is cut at the
	/// first ';'. The name starts as the column names.
	/// </summary>
	[Serializable]
	public class ColumnNameInfo : INameInfo {
		private readonly IMatrixData mdata;

		public ColumnNameInfo(IMatrixData mdata) {
			this.mdata = mdata;
		}

		public int NameColumnIndex { get; set; }
		public int Name2ColumnIndex { get; set; } = -1;
		public bool CutNames { get; set; }
		public bool CutNames2 { get; set; }

		public string[] GetNameSelection() {
			return new[] { "Column names" }.Concat(mdata.CategoryRowNames).ToArray();
		}

		public string[] GetRowNames() {
			return Enumerable.Range(0, mdata.ExpressionColumnCount).Select(GetColumnName).ToArray();
		}

		public string GetColumnName(int column) {
			return GetEntry(column, NameColumnIndex, CutNames);
		}

		public string GetColumnName2(int column) {
			return GetEntry(column, Name2ColumnIndex, CutNames2);
		}

		private string GetEntry(int column, int source, bool cut) {
			if (source < 0) {
				return "";
			}
			string s = source == 0 ? mdata.ExpressionColumnNames[column] : StringUtils.Concat(";", mdata.GetCategoryRowEntryAt(source - 1, column));
			return NameUtils.Cut(s, cut);
		}
	}
}
