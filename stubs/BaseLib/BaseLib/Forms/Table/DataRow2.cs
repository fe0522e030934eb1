// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// One row of a DataTable2: an entry per column, read and written by column name or index.
	/// </summary>
	[Serializable]
	public class DataRow2 {
		private readonly DataTable2 table;
		private readonly object[] entries;

		internal DataRow2(DataTable2 table) {
			this.table = table;
			entries = new object[table.ColumnCount];
		}

		public object this[int col] {
			get { return col < entries.Length ? entries[col] : null; }
			set { entries[col] = value; }
		}

		public object this[string col] {
			get { return this[table.GetColumnIndex(col)]; }
			set { this[table.GetColumnIndex(col)] = value; }
		}
	}
}
