// Stand-in for the WPF table view of the outside libraries: only the members this project calls.
using System.Data;
using System.Windows.Controls;
using System.Windows.Data;
using BaseLib.Forms.Table;

namespace BaseLib.Wpf {
	/// <summary>
	/// Shows an ITableModel in a data grid: first the annotation rows, then the rows, each led
	/// by a cell with the annotation row's name or the row's number.
	/// </summary>
	public class TableViewWpf : UserControl {
		private readonly DataGrid grid = new DataGrid { IsReadOnly = true, AutoGenerateColumns = false, CanUserAddRows = false };
		private ITableModel tableModel;

		public TableViewWpf() {
			Content = grid;
		}

		public ITableModel TableModel {
			get { return tableModel; }
			set {
				tableModel = value;
				grid.Columns.Clear();
				grid.ItemsSource = null;
				if (value == null) {
					return;
				}
				grid.Columns.Add(new DataGridTextColumn { Header = "", Binding = new Binding("[c]") });
				for (int col = 0; col < value.ColumnCount; col++) {
					if (value.IsColumnVisible(col)) {
						grid.Columns.Add(new DataGridTextColumn {
							Header = value.GetColumnName(col), Width = value.GetColumnWidth(col), Binding = new Binding("[c" + col + "]")
						});
					}
				}
				grid.ItemsSource = ToDataTable(value).DefaultView;
			}
		}

		private static DataTable ToDataTable(ITableModel model) {
			DataTable table = new DataTable(model.Name);
			table.Columns.Add("c", typeof(object));
			for (int col = 0; col < model.ColumnCount; col++) {
				table.Columns.Add("c" + col, typeof(object));
			}
			for (int i = 0; i < model.AnnotationRowsCount; i++) {
				object[] cells = new object[model.ColumnCount + 1];
				cells[0] = model.GetAnnotationRowName(i);
				for (int col = 0; col < model.ColumnCount; col++) {
					cells[col + 1] = model.GetAnnotationRowValue(i, col);
				}
				table.Rows.Add(cells);
			}
			for (int row = 0; row < model.RowCount; row++) {
				object[] cells = new object[model.ColumnCount + 1];
				cells[0] = row + 1;
				for (int col = 0; col < model.ColumnCount; col++) {
					cells[col + 1] = model.GetEntry(row, col);
				}
				table.Rows.Add(cells);
			}
			return table;
		}
	}
}
