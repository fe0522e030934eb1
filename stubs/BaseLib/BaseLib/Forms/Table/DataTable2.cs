// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table that holds its rows.
	/// </summary>
	[Serializable]
	public class DataTable2 : TableModelImpl, IDataTable {
		public DataTable2(string name, string description) : base(name, description) { }

		public List<DataRow2> Rows { get; } = new List<DataRow2>();

		public override int RowCount => Rows.Count;

		public void AddRow(DataRow2 row) {
			Rows.Add(row);
		}

		public void InsertRow(int index, DataRow2 row) {
			Rows.Insert(index, row);
		}

		public void Clear() {
			Rows.Clear();
		}

		/// <summary>
		/// Removes the rows at the given indices, which refer to the rows before the removal.
		/// </summary>
		public void RemoveRows(int[] rows) {
			foreach (int row in rows.Distinct().OrderByDescending(r => r)) {
				Rows.RemoveAt(row);
			}
		}

		public DataRow2 GetRow(int row) {
			return Rows[row];
		}

		public void RemoveRow(int row) {
			Rows.RemoveAt(row);
		}

		public override object GetEntry(int row, int col) {
			return Rows[row][col];
		}

		public object GetEntry(int row, string col) {
			return Rows[row][col];
		}

		public override void SetEntry(int row, int col, object value) {
			Rows[row][col] = value;
		}

		public void SetEntry(int row, string col, object value) {
			Rows[row][col] = value;
		}

		public string[] GetStringValuesInColumn(int col) {
			string[] result = new string[Rows.Count];
			for (int i = 0; i < result.Length; i++) {
				result[i] = (string)Rows[i][col];
			}
			return result;
		}
	}
}
