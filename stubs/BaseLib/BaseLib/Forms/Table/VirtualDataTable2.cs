// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table whose rows are computed when they are shown, by the GetRowData function it is given.
	/// Persistent columns keep the values set into them, such as the colour a user gave a point.
	/// </summary>
	[Serializable]
	public class VirtualDataTable2 : TableModelImpl {
		private readonly int rowCount;
		private readonly Dictionary<int, object[]> persistentValues = new Dictionary<int, object[]>();

		public VirtualDataTable2(string name, string description, int rowCount) : base(name, description) {
			this.rowCount = rowCount;
		}

		public Func<int, object[]> GetRowData { get; set; }

		public override int RowCount => rowCount;

		public void AddColumn(string name, int width, ColumnType type, string description, System.Windows.Visibility visibility, bool persistent) {
			AddColumn(name, width, type, description, visibility);
			if (persistent) {
				persistentValues.Add(ColumnCount - 1, new object[rowCount]);
			}
		}

		/// <summary>
		/// Takes the computed values of the persistent columns over as their kept values.
		/// </summary>
		public void FillPersistentData() {
			for (int row = 0; row < rowCount; row++) {
				object[] data = GetRowData(row);
				foreach (KeyValuePair<int, object[]> column in persistentValues) {
					column.Value[row] = data[column.Key];
				}
			}
		}

		public override object GetEntry(int row, int col) {
			if (persistentValues.TryGetValue(col, out object[] values) && values[row] != null) {
				return values[row];
			}
			return GetRowData(row)[col];
		}

		public override void SetEntry(int row, int col, object value) {
			if (!persistentValues.TryGetValue(col, out object[] values)) {
				base.SetEntry(row, col, value);
				return;
			}
			values[row] = value;
		}
	}
}
