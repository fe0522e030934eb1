// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// One row of a table: an entry per column, read and written by column name or index.
	/// </summary>
	[Serializable]
	public class DataRow2 {
		private readonly TableModelImpl table;
		private readonly object[] entries;

		internal DataRow2(TableModelImpl table) {
			this.table = table;
			entries = new object[table.ColumnCount];
		}

		public object this[int col] {
			get { return col < entries.Length ? entries[col] : null; }
			set { entries[col] = value; }
		}

		public object[] ItemArray => entries;

		public object this[string col] {
			get { return this[table.GetColumnIndex(col)]; }
			set { this[table.GetColumnIndex(col)] = value; }
		}
	}
}
