// Stand-in for the table model of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Table {
	/// <summary>
	/// A table that holds rows added to it.
	/// </summary>
	public interface IDataTable : ITableModel {
		DataRow2 NewRow();
		void AddRow(DataRow2 row);
		void Clear();
	}
}
