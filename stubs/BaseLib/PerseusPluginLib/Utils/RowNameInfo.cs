// Stand-in for the plug-in helpers of the host program: only the members this project calls.
using System;
using System.Linq;
using BaseLib.Util;
using PerseusApi.Matrix;

namespace PerseusPluginLib.Utils {
	/// <summary>
	/// Names of the rows of a matrix from its text columns followed by its category columns: a
	/// name, a second name and a description, each -1 for none, and whether each is cut at the
	/// first ';'. The name starts as the first such column.
	/// </summary>
	[Serializable]
	public class RowNameInfo : INameInfo {
		private readonly IMatrixData mdata;

		public RowNameInfo(IMatrixData mdata) {
			this.mdata = mdata;
			NameColumnIndex = GetNameSelection().Length > 0 ? 0 : -1;
		}

		public int NameColumnIndex { get; set; }
		public int Name2ColumnIndex { get; set; } = -1;
		public int DescriptionColumnIndex { get; set; } = -1;
		public bool CutNames { get; set; }
		public bool CutNames2 { get; set; }
		public bool CutDescriptions { get; set; }

		public string[] GetNameSelection() {
			return ArrayUtils.Concat(mdata.StringColumnNames, mdata.CategoryColumnNames);
		}

		public string[] GetRowNames() {
			return Enumerable.Range(0, mdata.RowCount).Select(GetRowName).ToArray();
		}

		public string GetRowName(int row) {
			return GetEntry(row, NameColumnIndex, CutNames);
		}

		public string GetRowName2(int row) {
			return GetEntry(row, Name2ColumnIndex, CutNames2);
		}

		public string GetRowDescription(int row) {
			return GetEntry(row, DescriptionColumnIndex, CutDescriptions);
		}

		private string GetEntry(int row, int column, bool cut) {
			if (column < 0) {
				return "";
			}
			string s = column < mdata.StringColumnCount
				? mdata.StringColumns[column][row]
				: StringUtils.Concat(";", mdata.GetCategoryColumnEntryAt(column - mdata.StringColumnCount, row));
			return NameUtils.Cut(s, cut);
		}
	}
}
