// Stand-in for the table model of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table that a table view shows: named columns of a type, rows of entries and, above the
	/// rows, annotation rows that describe the columns.
	/// </summary>
	public interface ITableModel {
		string Name { get; }
		string Description { get; }
		int RowCount { get; }
		int ColumnCount { get; }
		string GetColumnName(int col);
		string GetColumnDescription(int col);
		ColumnType GetColumnType(int col);
		int GetColumnWidth(int col);
		bool IsColumnVisible(int col);
		int GetColumnIndex(string name);
		object GetEntry(int row, int col);
		void SetEntry(int row, int col, object value);
		int AnnotationRowsCount { get; }
		string GetAnnotationRowName(int index);
		string GetAnnotationRowDescription(int index);
		object GetAnnotationRowValue(int index, int col);
	}
}
