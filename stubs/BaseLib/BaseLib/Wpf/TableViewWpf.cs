// Stand-in for the WPF table view of the outside libraries: only the members this project calls.
using System.Collections.Generic;
using System.Data;
using System.Windows.Controls;
using System.Windows.Data;
using BaseLib.Forms.Table;

namespace BaseLib.Wpf {
	/// <summary>
	/// Shows an ITableModel in a data grid: first the annotation rows, then the rows, each led
	/// by a cell with the annotation row's name or the row's number. The cells are read from the
	/// model when it is set and when the view is invalidated.
	/// </summary>
	public class TableViewWpf : UserControl {
		private const string rowIndexColumn = "r";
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
				if (value != null) {
					grid.Columns.Add(new DataGridTextColumn { Header = "", Binding = new Binding("[c]") });
					for (int col = 0; col < value.ColumnCount; col++) {
						if (value.IsColumnVisible(col)) {
							grid.Columns.Add(new DataGridTextColumn {
								Header = value.GetColumnName(col), Width = value.GetColumnWidth(col), Binding = new Binding("[c" + col + "]")
							});
						}
					}
				}
				Invalidate(true);
			}
		}

		public bool MultiSelect {
			get { return grid.SelectionMode == DataGridSelectionMode.Extended; }
			set { grid.SelectionMode = value ? DataGridSelectionMode.Extended : DataGridSelectionMode.Single; }
		}

		public bool Sortable {
			get { return grid.CanUserSortColumns; }
			set { grid.CanUserSortColumns = value; }
		}

		/// <summary>
		/// Reads the cells from the model again.
		/// </summary>
		public void Invalidate(bool invalidateChildren) {
			grid.ItemsSource = tableModel == null ? null : ToDataTable(tableModel).DefaultView;
		}

		/// <summary>
		/// The model's indices of the selected rows; annotation rows are left out.
		/// </summary>
		public int[] GetSelectedRows() {
			List<int> rows = new List<int>();
			foreach (object item in grid.SelectedItems) {
				int row = (int)((DataRowView)item)[rowIndexColumn];
				if (row >= 0) {
					rows.Add(row);
				}
			}
			rows.Sort();
			return rows.ToArray();
		}

		private static DataTable ToDataTable(ITableModel model) {
			DataTable table = new DataTable(model.Name);
			table.Columns.Add(rowIndexColumn, typeof(int));
			table.Columns.Add("c", typeof(object));
			for (int col = 0; col < model.ColumnCount; col++) {
				table.Columns.Add("c" + col, typeof(object));
			}
			for (int i = 0; i < model.AnnotationRowsCount; i++) {
				object[] cells = new object[model.ColumnCount + 2];
				cells[0] = -1;
				cells[1] = model.GetAnnotationRowName(i);
				for (int col = 0; col < model.ColumnCount; col++) {
					cells[col + 2] = model.GetAnnotationRowValue(i, col);
				}
				table.Rows.Add(cells);
			}
			for (int row = 0; row < model.RowCount; row++) {
				object[] cells = new object[model.ColumnCount + 2];
				cells[0] = row;
				cells[1] = row + 1;
				for (int col = 0; col < model.ColumnCount; col++) {
					cells[col + 2] = model.GetEntry(row, col);
				}
				table.Rows.Add(cells);
			}
			return table;
		}
	}
}
