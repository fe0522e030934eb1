// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table whose rows are computed when they are shown, by the subclass's GetRowData.
	/// </summary>
	[Serializable]
	public abstract class VirtualDataTable : TableModelImpl {
		private readonly int rowCount;

		protected VirtualDataTable(string name, string description, int rowCount) : base(name, description) {
			this.rowCount = rowCount;
		}

		public override int RowCount => rowCount;

		public abstract object[] GetRowData(int row);

		public override object GetEntry(int row, int col) {
			return GetRowData(row)[col];
		}
	}
}
