// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// The columns and annotation rows of a table; subclasses hold the rows.
	/// </summary>
	[Serializable]
	public abstract class TableModelImpl : ITableModel {
		private readonly List<string> columnNames = new List<string>();
		private readonly List<string> columnDescriptions = new List<string>();
		private readonly List<ColumnType> columnTypes = new List<ColumnType>();
		private readonly List<int> columnWidths = new List<int>();
		private readonly List<bool> columnVisible = new List<bool>();
		private readonly List<DataAnnotationRow> annotationRows = new List<DataAnnotationRow>();
		private readonly List<string> annotationRowNames = new List<string>();
		private readonly List<string> annotationRowDescriptions = new List<string>();

		protected TableModelImpl(string name, string description) {
			Name = name;
			Description = description;
		}

		public string Name { get; }
		public string Description { get; }
		public abstract int RowCount { get; }
		public int ColumnCount => columnNames.Count;
		public abstract object GetEntry(int row, int col);

		/// <summary>
		/// Tables whose cells are computed have no cells to set.
		/// </summary>
		public virtual void SetEntry(int row, int col, object value) {
			throw new InvalidOperationException("The cells of table " + Name + " cannot be set.");
		}

		public void AddColumn(string name, int width) {
			AddColumn(name, width, ColumnType.Text, "");
		}

		public void AddColumn(string name, int width, ColumnType type) {
			AddColumn(name, width, type, "");
		}

		public void AddColumn(string name, int width, ColumnType type, string description) {
			AddColumn(name, width, type, description, true);
		}

		public void AddColumn(string name, int width, ColumnType type, string description, System.Windows.Visibility visibility) {
			AddColumn(name, width, type, description, visibility == System.Windows.Visibility.Visible);
		}

		protected void AddColumn(string name, int width, ColumnType type, string description, bool visible) {
			columnNames.Add(name);
			columnWidths.Add(width);
			columnTypes.Add(type);
			columnDescriptions.Add(description);
			columnVisible.Add(visible);
		}

		public string GetColumnName(int col) => columnNames[col];
		public string GetColumnDescription(int col) => columnDescriptions[col];
		public ColumnType GetColumnType(int col) => columnTypes[col];
		public int GetColumnWidth(int col) => columnWidths[col];
		public bool IsColumnVisible(int col) => columnVisible[col];

		/// <summary>
		/// The index of the first column of that name, or -1.
		/// </summary>
		public int GetColumnIndex(string name) => columnNames.IndexOf(name);

		public DataRow2 NewRow() {
			return new DataRow2(this);
		}

		public DataAnnotationRow NewAnnotationRow() {
			return new DataAnnotationRow();
		}

		public void AddAnnotationRow(DataAnnotationRow row, string name, string description) {
			annotationRows.Add(row);
			annotationRowNames.Add(name);
			annotationRowDescriptions.Add(description);
		}

		public int AnnotationRowsCount => annotationRows.Count;
		public string GetAnnotationRowName(int index) => annotationRowNames[index];
		public string GetAnnotationRowDescription(int index) => annotationRowDescriptions[index];
		public object GetAnnotationRowValue(int index, int col) => annotationRows[index][col];
	}
}
