/*
 * Arranges UI elements as tabs in a grid of WPF tab controls, kept in tabControls as rows of
 * columns, and tracks one active cell through activeRow and activeColumn. AddControl puts each new
 * element into the least-filled tab control and makes that cell active. MoveControl, ActivateChild
 * and RemoveLastColumn also change the active cell, and Clear sets it to -1 for none. Lookups by
 * data type and id scan every tab and cast its content to DataMainControl. Every tab control's own
 * selection changes are routed to FireSelectionChange, which raises SelectionChanged.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Forms;
using PerseusApi.Generic;
using PerseusLib.Workflow;
using TabControl = System.Windows.Controls.TabControl;
using Control = System.Windows.Controls.Control;

namespace PerseusLib.Wpf{
	/// <summary>
	/// Interaction logic for MultiTabControl.xaml
	/// </summary>
	public partial class MultiTabControl : System.Windows.Controls.UserControl{
		/// <summary>
		/// Indexed as [row][column], and each row list holds ncols controls, because AddColumn and
		/// RemoveLastColumn change every row together.
		/// </summary>
		private List<List<TabControl>> tabControls;
		private List<SplitContainer> horizSplitContainers;
		private List<List<SplitContainer>> vertSplitContainers;
		/// <summary>
		/// A value of -1 in either index means there is no active cell, and ActiveTabControl then
		/// returns null.
		/// </summary>
		private int activeRow;
		private int activeColumn;
		/// <summary>
		/// FireSelectionChange checks this delegate for null, so raising the event with no handlers
		/// does nothing.
		/// </summary>
		private Action selectionChanged;
		public event Action SelectionChanged{
			add{selectionChanged += value;}
			remove{selectionChanged -= value;}
		}

		public MultiTabControl(){
			InitializeComponent();
			InitializeTabControls();
		}


		public int RowCount{
			get{return nrows;}
		}
		public int ColumnCount{
			get{return ncols;}
		}
		/// <summary>
		/// Contents are collected row by row, then column by column, then in tab order within each
		/// control.
		/// </summary>
		public System.Windows.UIElement[] Children{
			get{
				List<System.Windows.UIElement> children = new List<System.Windows.UIElement>();
				foreach (List<TabControl> tcs in tabControls){
					foreach (TabControl tc in tcs){
						foreach (TabItem tab in tc.Items){
							children.Add((System.Windows.UIElement) tab.Content);
						}
					}
				}
				return children.ToArray();
			}
		}
		internal void FireSelectionChange(){
			if (selectionChanged != null) selectionChanged();
		}
		public bool HasChildControls{
			get{
				foreach (List<TabControl> tcs in tabControls)
					foreach (TabControl tc in tcs)
						if (tc.Items.Count > 0) return true;
				return false;
			}
		}

		/// <summary>
		/// Returns null when no cell is active or when the active tab control has no selected tab
		/// (SelectedIndex -1).
		/// </summary>
		public System.Windows.UIElement ActiveChild{
			get{
				TabControl tc = ActiveTabControl;
				if (tc == null) return null;
				int activeIndex = tc.SelectedIndex;
				if (activeIndex < 0) return null;
				TabItem tp = (TabItem) tc.Items[activeIndex];
				return (System.Windows.UIElement) tp.Content;
			}
		}

		protected TabControl ActiveTabControl{
			get{
				if (activeRow < 0 || activeColumn < 0) return null;
				return tabControls[activeRow][activeColumn];
			}
		}

		public void AddControl(System.Windows.UIElement c, string title, System.Windows.Media.Brush fillBrush){
			int row, col;
			// For example, with one row whose columns hold 2, 0 and 0 tabs, the minimum is 0 and
			// column 1 is chosen.
			TabControl tc = GetNextTabControl(out row, out col);
			activeRow = row;
			activeColumn = col;
			TabItem tp = CreateTabPage(title, fillBrush);
			tp.Content = c;
			tc.Items.Add(tp);
			tc.SelectedItem = tp;
			// The event is raised here only when the new tab is the first in its control.
			if (tc.Items.Count < 2) FireSelectionChange();
		}

		/// <summary>
		/// Every tab's content must be a DataMainControl, or the cast throws.
		/// </summary>
		internal void RemoveControl(DataType2 dataType, int id, int component){
			foreach (List<TabControl> tcs in tabControls) {
				foreach (TabControl tc in tcs) {
					foreach (TabItem tp in tc.Items) {
						DataMainControl dmc = (DataMainControl) tp.Content;
						if (dmc.DataType == dataType && dmc.Id == id){
							// Component 0 removes and disposes the whole tab, while other values
							// remove only that component inside the DataMainControl.
							if (component == 0) {
								tc.Items.Remove(tp);
								dmc.Dispose();
							} else {
								dmc.RemoveTab(component);
							}
							// Returning at once stops the enumeration of tc.Items right after that
							// collection has been changed.
							return;
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns the data of the first matching tab in row-major order, or null if no tab
		/// matches.
		/// </summary>
		public PerseusLib.Data.InternalData GetData(DataType2 dataType, int id)
		{
			foreach (List<TabControl> tcs in tabControls)
			{
				foreach (TabControl tc in tcs)
				{
					foreach (TabItem tp in tc.Items)
					{
						DataMainControl dmc = (DataMainControl)tp.Content;
						if (dmc.DataType == dataType && dmc.Id == id)
						{
							return dmc.Data;
						}
					}
				}
			}
			return null;
		}

		public TabItem GetTabItem(DataType2 dataType, int id){
			foreach (List<TabControl> tcs in tabControls) {
				foreach (TabControl tc in tcs) {
					foreach (TabItem tp in tc.Items) {
						DataMainControl dmc = (DataMainControl) tp.Content;
						if (dmc.DataType == dataType && dmc.Id == id)
							return tp;
					}
				}
			}
			return null;
		}
		/// <summary>
		/// Splitters are adjusted only along a direction that has more than one cell.
		/// </summary>
		private void AdjustSplitters(){
			if (nrows > 1) AdjustHorizontalSplitters();
			if (ncols > 1) AdjustVerticalSplitters();
		}
		private void AdjustVerticalSplitters(){
			// For example, a width of 900 with 3 columns gives a distance of 300, and the
			// splitters are placed at 300 and 600.
			int distance = (int) this.Width / ncols;
			foreach (List<SplitContainer> hscs in vertSplitContainers) {
				for (int i = hscs.Count - 1; i >= 0; i--) {
					hscs[i].SplitterDistance = distance * (i + 1);
				}
			}
		}
		private void AdjustHorizontalSplitters(){
			int distance = (int) this.Height / nrows;
			for (int i = horizSplitContainers.Count - 1; i >= 0; i--) {
				horizSplitContainers[i].SplitterDistance = distance * (i + 1);
			}
		}

		/// <summary>
		/// Both counts start at 1, matching the single tab control that InitializeTabControls
		/// creates.
		/// </summary>
		private int nrows = 1;
		private int ncols = 1;
		private void AddRow()
		{
		}

		private void AddColumn()
		{
			List<TabControl> newColumn = new List<TabControl>();
			for (int i = 0; i < nrows; i++) {
				TabControl tc = CreateTabControl();
				newColumn.Add(tc);
			}
			// Every row gets its new control before ncols grows, so cell [i][ncols] exists for all
			// rows.
			for (int i = 0; i < nrows; i++) {
				tabControls[i].Add(newColumn[i]);
			}
			for (int i = 0; i < nrows; i++){
				AddLastToRow(newColumn[i], i);
			}

			ncols ++;
			AdjustSplitters();
		}

		private void RemoveLastRow()
		{
		}

		/// <summary>
		/// The tabs of each row's last group move to the group before it, so no view is lost.
		/// </summary>
		private void RemoveLastColumn()
		{
			if (ncols < 2) return;
			for (int i = 0; i < nrows; i++) {
				TabControl last = tabControls[i][ncols - 1];
				// Each tab is removed from the old control before it is added to the neighbouring
				// one, because a WPF element can belong to only one parent at a time.
				while (last.Items.Count > 0) {
					object tp = last.Items[0];
					last.Items.RemoveAt(0);
					tabControls[i][ncols - 2].Items.Add(tp);
				}
				tabControls[i].RemoveAt(ncols - 1);
			}
			ncols--;
			// This keeps the active cell inside the grid, so an active column of 2 becomes 1 when
			// ncols drops to 2, while -1 stays -1.
			if (activeColumn >= ncols) activeColumn = ncols - 1;
			AdjustSplitters();
		}

		/// <summary>
		/// Builds the starting one-by-one grid, with cell [0][0] hosted in Grid1.
		/// </summary>
		private void InitializeTabControls(){
			TabControl tc = CreateTabControl();
			tabControls = new List<List<TabControl>>();
			tabControls.Add(new List<TabControl>());
			tabControls[0].Add(tc);
			horizSplitContainers = new List<SplitContainer>();
			vertSplitContainers = new List<List<SplitContainer>>();
			vertSplitContainers.Add(new List<SplitContainer>());
			Grid1.Children.Add(tc);
		}

		/// <summary>
		/// The first control in row-major order whose tab count equals the minimum wins, and -1
		/// with null is returned only when the grid holds no controls.
		/// </summary>
		private TabControl GetNextTabControl(out int row, out int col)
		{
			int minCount = GetMinTabCount();
			for (int i = 0; i < tabControls.Count; i++) {
				List<TabControl> tcs = tabControls[i];
				for (int j = 0; j < tcs.Count; j++) {
					TabControl tc = tcs[j];
					int count = tc.Items.Count;
					if (count == minCount) {
						row = i;
						col = j;
						return tc;
					}
				}
			}
			row = -1;
			col = -1;
			return null;
		}

		/// <summary>
		/// The result is int.MaxValue only if there are no tab controls at all.
		/// </summary>
		private int GetMinTabCount(){
			int min = int.MaxValue;
			foreach (List<TabControl> tcs in tabControls) {
				foreach (TabControl tc in tcs) {
					int count = tc.Items.Count;
					if (count < min) min = count;
				}
			}
			return min;
		}
		private Control GetNewSplitterRow(IList<System.Windows.Forms.TabControl> newRow){
			return null;
		}
		private static SplitContainer CreateVertSplitContainer(){
			return null;
		}
		private static SplitContainer CreateHorizSplitContainer(){
			return null;
		}
		private void AddLastToRow(Control tc, int index){
		}
		private TabControl CreateTabControl(){
			TabControl tc = new TabControl
			{
				Name = "tabControl1",
				SelectedIndex = 0,
				TabIndex = 0,
				Padding = new System.Windows.Thickness(0, 1, 0, 0),
			};
			ContextMenuStrip cms = new System.Windows.Forms.ContextMenuStrip();
			// Each menu handler captures tc and looks up its position at click time, so the
			// position stays correct after columns are added or removed.
			cms.Items.Add("Move up", null, delegate(object o, EventArgs args)
			{
				int row, col;
				GetIndex(out row, out col, tc);
				if (row < 1) return;
				MoveControl(row, col, row - 1, col);
			});
			cms.Items.Add("Move down", null, delegate(object o, EventArgs args)
			{
				int row, col;
				GetIndex(out row, out col, tc);
				if (row >= nrows - 1) return;
				MoveControl(row, col, row + 1, col);
			});
			cms.Items.Add("Move left", null, delegate(object o, EventArgs args)
			{
				int row, col;
				GetIndex(out row, out col, tc);
				if (col < 1) return;
				MoveControl(row, col, row, col - 1);
			});
			cms.Items.Add("Move right", null, delegate(object o, EventArgs args)
			{
				int row, col;
				GetIndex(out row, out col, tc);
				if (col >= ncols - 1) return;
				MoveControl(row, col, row, col + 1);
			});
			cms.Items.Add(new ToolStripSeparator());
			cms.Items.Add("Add row", null, delegate (object o, EventArgs args) {
				AddRow();
			});
			cms.Items.Add("Add column", null, delegate(object o, EventArgs args){ AddColumn();});
			cms.Items.Add("Remove last row", null, delegate(object o, EventArgs args) {
				RemoveLastRow();
			});
			cms.Items.Add("Remove last column", null, delegate(object o, EventArgs args){ RemoveLastColumn();});
			cms.Items.Add("Collapse", null, delegate(object o, EventArgs args){Collapse();});
			// This handler connects every tab control to the SelectionChanged event of the whole
			// grid.
			tc.SelectionChanged += delegate(object sender, System.Windows.Controls.SelectionChangedEventArgs e) { FireSelectionChange(); };
			return tc;
		}
		/// <summary>
		/// Each column removal merges that column's tabs into the column before it, so all tabs end
		/// up in column 0.
		/// </summary>
		private void Collapse(){
			while (ncols > 1)
				RemoveLastColumn();
			while (nrows > 1)
				RemoveLastRow();
		}
		private void MoveControl(int sourceRow, int sourceCol, int destRow, int destCol){
			TabControl source = tabControls[sourceRow][sourceCol];
			// The selected tab is the one moved, and the destination becomes the active cell and
			// selects it.
			TabItem tb = (TabItem) source.SelectedItem;
			activeRow = destRow;
			activeColumn = destCol;
			TabControl dest = tabControls[destRow][destCol];
			// The tab keeps its header, coloured or plain, and its content.
			source.Items.Remove(tb);
			dest.Items.Add(tb);
			dest.SelectedItem = tb;
		}
		/// <summary>
		/// Controls are compared with Equals, and row and col are both -1 when tc is not in the
		/// grid.
		/// </summary>
		private void GetIndex(out int row, out int col, TabControl tc){
			for (int i = 0; i < tabControls.Count; i++) {
				for (int j = 0; j < tabControls[i].Count; j++) {
					if (tabControls[i][j].Equals(tc)) {
						row = i;
						col = j;
						return;
					}
				}
			}
			row = -1;
			col = -1;
		}
		/// <summary>
		/// With a brush, the header is a TextBlock painted with it, and without one the header is
		/// the plain title string.
		/// </summary>
		private static TabItem CreateTabPage(string text, System.Windows.Media.Brush background){
			TabItem tp = new TabItem
			{
				Margin = new System.Windows.Thickness(-2),
			};
			if (background != null) {
				tp.Header = new System.Windows.Controls.TextBlock
				{
					Text = text,
					Background = background,
				};
			} else {
				tp.Header = text;
			}
			return tp;
		}
		/// <summary>
		/// Selects the first tab in row-major order whose content equals c and makes its cell
		/// active, and nothing changes if no tab holds c.
		/// </summary>
		public void ActivateChild(Control c){
			for (int i = 0; i < tabControls.Count; i++) {
				List<TabControl> tcs = tabControls[i];
				for (int j = 0; j < tcs.Count; j++) {
					TabControl tc = tcs[j];
					TabItem tp = GetTabPage(tc, c);
					if (tp != null) {
						tc.SelectedItem = tp;
						activeRow = i;
						activeColumn = j;
						return;
					}
				}
			}
		}
		private static TabItem GetTabPage(ItemsControl tc, Control c){
			foreach (TabItem tp in tc.Items) {
				if (tp.Content.Equals(c)) {
					return tp;
				}
			}
			return null;
		}
		/// <summary>
		/// Tabs are only detached, not disposed, and the rows and columns are kept.
		/// </summary>
		public void Clear()
		{
			foreach (List<TabControl> tcs in tabControls)
				foreach (TabControl tc in tcs)
					tc.Items.Clear();
			activeRow = -1;
			activeColumn = -1;
		}
	}
}
