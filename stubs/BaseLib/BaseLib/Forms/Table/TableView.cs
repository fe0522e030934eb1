// Stand-in for the WinForms table view of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// Shows an ITableModel in a DataGridView in virtual mode: cells are read from the model when
	/// they are shown. Rows may be sorted by a click on a column header; selections are given and
	/// reported as indices of the model's rows.
	/// </summary>
	public class TableView : UserControl {
		private readonly DataGridView grid = new DataGridView {
			Dock = DockStyle.Fill, VirtualMode = true, ReadOnly = true, AllowUserToAddRows = false, AllowUserToDeleteRows = false,
			SelectionMode = DataGridViewSelectionMode.FullRowSelect, RowHeadersVisible = false, AllowUserToResizeRows = false
		};
		private ITableModel tableModel;
		/// <summary>
		/// The model row shown in each grid row.
		/// </summary>
		private int[] order = new int[0];
		private bool sortable = true;
		private bool fireSelection = true;

		public TableView() {
			Controls.Add(grid);
			grid.CellValueNeeded += (sender, e) => e.Value = CellValue(order[e.RowIndex], e.ColumnIndex);
			grid.CellFormatting += (sender, e) => {
				if (e.Value is Color) {
					e.CellStyle.BackColor = (Color)e.Value;
					e.CellStyle.SelectionBackColor = (Color)e.Value;
					e.Value = "";
				}
			};
			grid.ColumnHeaderMouseClick += (sender, e) => Sort(e.ColumnIndex);
			grid.SelectionChanged += (sender, e) => {
				if (fireSelection) {
					SelectionChanged?.Invoke(this, EventArgs.Empty);
				}
			};
		}

		public event EventHandler SelectionChanged;

		public ITableModel TableModel {
			get { return tableModel; }
			set {
				tableModel = value;
				grid.Columns.Clear();
				if (value != null) {
					for (int col = 0; col < value.ColumnCount; col++) {
						grid.Columns.Add(new DataGridViewTextBoxColumn {
							HeaderText = value.GetColumnName(col), Width = Math.Max(20, value.GetColumnWidth(col)),
							Visible = value.IsColumnVisible(col), ToolTipText = value.GetColumnDescription(col),
							SortMode = DataGridViewColumnSortMode.Programmatic
						});
					}
				}
				Reload();
			}
		}

		public bool MultiSelect {
			get { return grid.MultiSelect; }
			set { grid.MultiSelect = value; }
		}

		public bool Sortable {
			get { return sortable; }
			set { sortable = value; }
		}

		public bool HasHelp { get; set; }
		public bool HasShowInPerseus { get; set; }
		public int RowHeaderWidth { get; set; }
		public int RowFooterWidth { get; set; }
		public int ColumnFooterHeight { get; set; }

		public int ColumnHeaderHeight {
			get { return grid.ColumnHeadersHeight; }
			set { grid.ColumnHeadersHeight = Math.Max(4, value); }
		}

		public int VisibleX {
			get { return grid.HorizontalScrollingOffset; }
			set { grid.HorizontalScrollingOffset = Math.Max(0, value); }
		}

		public int VisibleY {
			get { return grid.FirstDisplayedScrollingRowIndex < 0 ? 0 : grid.FirstDisplayedScrollingRowIndex; }
			set {
				if (value >= 0 && value < grid.RowCount) {
					grid.FirstDisplayedScrollingRowIndex = value;
				}
			}
		}

		public int RowCount => tableModel == null ? 0 : tableModel.RowCount;

		private object CellValue(int row, int col) {
			object value = tableModel.GetEntry(row, col);
			return value is double d && double.IsNaN(d) || value is float f && float.IsNaN(f) ? "NaN" : value;
		}

		/// <summary>
		/// Shows the model's rows anew, e.g. after rows were added or removed; the selection is kept
		/// for the rows that are still there.
		/// </summary>
		protected override void OnInvalidated(InvalidateEventArgs e) {
			base.OnInvalidated(e);
			if (tableModel != null && order.Length != tableModel.RowCount) {
				int[] selected = GetSelectedRows();
				Reload();
				SetSelectedRows(selected.Where(r => r < tableModel.RowCount).ToArray(), false, false);
			} else {
				grid.Invalidate();
			}
		}

		private void Reload() {
			fireSelection = false;
			order = Enumerable.Range(0, RowCount).ToArray();
			grid.RowCount = 0;
			grid.RowCount = order.Length;
			grid.ClearSelection();
			fireSelection = true;
		}

		private void Sort(int col) {
			if (!sortable || tableModel == null) {
				return;
			}
			int[] selected = GetSelectedRows();
			bool ascending = grid.Columns[col].HeaderCell.SortGlyphDirection != SortOrder.Ascending;
			Comparer<object> comparer = Comparer<object>.Create(CompareEntries);
			order = Enumerable.Range(0, RowCount).OrderBy(r => tableModel.GetEntry(r, col), comparer).ToArray();
			if (!ascending) {
				Array.Reverse(order);
			}
			foreach (DataGridViewColumn c in grid.Columns) {
				c.HeaderCell.SortGlyphDirection = SortOrder.None;
			}
			grid.Columns[col].HeaderCell.SortGlyphDirection = ascending ? SortOrder.Ascending : SortOrder.Descending;
			SetSelectedRows(selected, false, false);
			grid.Invalidate();
		}

		private static int CompareEntries(object a, object b) {
			if (a is IComparable ca && b != null && a.GetType() == b.GetType()) {
				return ca.CompareTo(b);
			}
			return string.CompareOrdinal(a?.ToString(), b?.ToString());
		}

		/// <summary>
		/// The model rows that are selected, in ascending order.
		/// </summary>
		public int[] GetSelectedRows() {
			List<int> rows = new List<int>();
			foreach (DataGridViewRow row in grid.SelectedRows) {
				if (row.Index < order.Length) {
					rows.Add(order[row.Index]);
				}
			}
			rows.Sort();
			return rows.ToArray();
		}

		public bool ModelRowIsSelected(int row) {
			int viewRow = Array.IndexOf(order, row);
			return viewRow >= 0 && grid.Rows[viewRow].Selected;
		}

		public void SetSelectedRows(IList<int> rows) {
			SetSelectedRows(rows, false, true);
		}

		/// <summary>
		/// Selects the model rows, added to the current selection or instead of it; SelectionChanged
		/// is raised once, when fire is set.
		/// </summary>
		public void SetSelectedRows(IList<int> rows, bool add, bool fire) {
			// Rows may have been added to the model since the view last read it.
			if (tableModel != null && order.Length != tableModel.RowCount) {
				Reload();
			}
			fireSelection = false;
			if (!add) {
				grid.ClearSelection();
			}
			int[] viewRows = new int[RowCount];
			for (int i = 0; i < order.Length; i++) {
				viewRows[order[i]] = i;
			}
			foreach (int row in rows) {
				if (row >= 0 && row < viewRows.Length) {
					grid.Rows[viewRows[row]].Selected = true;
				}
			}
			fireSelection = true;
			if (fire) {
				SelectionChanged?.Invoke(this, EventArgs.Empty);
			}
		}

		/// <summary>
		/// Selects the model rows and scrolls to the first of them.
		/// </summary>
		public void SetSelectedRowsAndMove(int[] rows) {
			SetSelectedRows(rows);
			if (rows.Length > 0) {
				int viewRow = Array.IndexOf(order, rows[0]);
				if (viewRow >= 0) {
					grid.FirstDisplayedScrollingRowIndex = viewRow;
				}
			}
		}

		public void SetSetectedIndex(int row) {
			SetSelectedRows(new[] { row });
		}

		public void SetSetection(bool[] selection) {
			SetSelectedRows(Enumerable.Range(0, selection.Length).Where(i => selection[i]).ToArray());
		}

		public void SetectAll() {
			SetSelectedRows(Enumerable.Range(0, RowCount).ToArray());
		}

		public void ClearSelection() {
			SetSelectedRows(new int[0], false, false);
		}

		public void ClearSelectionFire() {
			SetSelectedRows(new int[0], false, true);
		}

		/// <summary>
		/// Rows that were added to the model while the view was not invalidated itself (before it
		/// had a window, or with only its parent invalidated) are taken up when it gets a window
		/// or is painted.
		/// </summary>
		protected override void OnHandleCreated(EventArgs e) {
			base.OnHandleCreated(e);
			TakeUpRowCount();
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			TakeUpRowCount();
		}

		private void TakeUpRowCount() {
			if (tableModel != null && order.Length != tableModel.RowCount) {
				int[] selected = GetSelectedRows();
				Reload();
				SetSelectedRows(selected.Where(r => r < tableModel.RowCount).ToArray(), false, false);
			}
		}
	}
}
