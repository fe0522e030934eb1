// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table whose rows are computed when they are shown, by the GetRowData function it is given.
	/// </summary>
	[Serializable]
	public class VirtualDataTable2 : TableModelImpl {
		private readonly int rowCount;

		public VirtualDataTable2(string name, string description, int rowCount) : base(name, description) {
			this.rowCount = rowCount;
		}

		public Func<int, object[]> GetRowData { get; set; }

		public override int RowCount => rowCount;

		public override object GetEntry(int row, int col) {
			return GetRowData(row)[col];
		}
	}
}
