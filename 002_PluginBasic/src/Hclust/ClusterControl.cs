/*
 * Shows a hierarchical clustering result as a heat map, with a row-cluster detail panel beside it
 * and a toolbar above it. The constructor sets the heat map margins by whether row and column
 * trees exist, sets the colour scale to the data's minimum and maximum, and links the heat map and
 * detail panel to this control. Toolbar handlers open dialogs, copy accepted values into the heat
 * map or the shared ClusterResult, then call InvalidateBackgroundImages before Invalidate(true).
 * Row-cluster enrichment is computed on request and cached by name column and cluster id until
 * ClearEnrichment empties the cache.
 */
#region

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Forms.Scroll;
using BaseLib.Num;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using Utils.Num.Clust;

#endregion

namespace PluginBasic.Hclust {
	public class ClusterControl : UserControl {
		private readonly ColorsForm colorsForm;
		/// <summary>
		/// The outer key is the detail panel's NameIndex and the inner key is the cluster id. The
		/// FDR cutoff is not part of either key, so a cached result built with an earlier cutoff is
		/// returned until ClearEnrichment runs.
		/// </summary>
		private readonly Dictionary<int, Dictionary<int, EnrichmentResult>> enrichmentCache = 
			new Dictionary<int, Dictionary<int, EnrichmentResult>>();
		/// <summary>
		/// Created on the first Find call, then reused, and disposed together with this control.
		/// </summary>
		private ClusterSearchForm searchForm;
		/// <summary>
		/// Shared with the heat map; the properties dialog writes bar, tree-line and border
		/// settings straight into it.
		/// </summary>
		public readonly ClusterResult clusterResult;
		/// <summary>
		/// Still null when the constructor passes it to SetData; the UpdateStatusLabel setter later
		/// hands the real callback to the heat map.
		/// </summary>
		private Action<string> updateStatusLabel;
		private SplitContainer splitContainer1;
		private ClusterHeatMap clusterHeatMap;
		private ToolStrip toolStrip1;
		private ToolStripButton propertiesButton;
		private ToolStripButton colorButton;
		private ToolStripButton rowClustersButton;
		private ToolStripButton columnClustersButton;
		private ToolStripButton rowNamesButton;
		private TabControl tabControl1;
		private TabPage rowClusterTabPage;
		private ClusterDetailControl rowClusterDetailControl;
		private ToolStripButton fullZoomButton;
		private ToolStripButton exportRowClustersButton;
		private ToolStripButton missingColorButton;
		private ToolStripButton saveAsButton;
		private ToolStripButton zoomOutButton;
		private ToolStripButton zoomInButton;
		private ToolStripButton searchButton;
		private ToolStripButton columnNamesButton;
		private ToolStripButton exportColumnClustersButton;
		private ToolStripLabel sizeLabel;
		private IContainer components = null;

	    /// <summary>
	    /// InitializeComponent must run first because it creates clusterHeatMap and
	    /// rowClusterDetailControl, which every later line uses.
	    /// </summary>
	    internal ClusterControl(ClusterResult clusterResult, Action<IData> createNewMatrix) {
			InitializeComponent();
			this.clusterResult = clusterResult;
			// Margins are larger when a dendrogram has to be drawn: row header 300 px with row
			// nodes and 200 without; column header 200 px with column nodes and 100 without.
			clusterHeatMap.RowHeaderWidth = clusterResult.rowNodes == null ? 200 : 300;
			clusterHeatMap.RowFooterWidth = 0;
			clusterHeatMap.RowNamesWidth = 200;
			clusterHeatMap.ColumnHeaderHeight = clusterResult.columnNodes == null ? 100 : 200;
			clusterHeatMap.ColumnFooterHeight = 0;
			clusterHeatMap.ColumnNamesHeight = 100;
			colorsForm = new ColorsForm();
			colorsForm.ColorScale.SetLogarithmic(false);
			double minVal, maxVal;
			clusterResult.GetMinMaxValue(out minVal, out maxVal);
			colorsForm.ColorScale.Min = minVal;
			colorsForm.ColorScale.Max = maxVal;
			// Any change in the colour dialog repaints the heat map through UpdateColor.
			colorsForm.ColorScale.OnColorChange += UpdateColor;
			clusterHeatMap.SetData(this, clusterResult, colorsForm.ColorScale, createNewMatrix, updateStatusLabel, rowClusterDetailControl);
			rowClusterDetailControl.SetHeatMap(clusterHeatMap, this, clusterResult.mdata.StringColumnNames);
		}

		internal void ClearEnrichment() {
			enrichmentCache.Clear();
		}

		internal bool ShowEnrichment {
			get { return rowClusterDetailControl.ShowEnrichment; }
		}

		/// <summary>
		/// On a cache miss the result is computed once with the current Fdr and stored, showing a
		/// wait cursor meanwhile. A later call for the same NameIndex and cluster returns the
		/// stored object.
		/// </summary>
		internal EnrichmentResult CalcRowEnrichment(int cl) {
			var nameColumn = rowClusterDetailControl.NameIndex;
			if (!enrichmentCache.ContainsKey(nameColumn)) {
				enrichmentCache.Add(nameColumn, new Dictionary<int, EnrichmentResult>());
			}
			if (!enrichmentCache[nameColumn].ContainsKey(cl)) {
				Cursor.Current = Cursors.WaitCursor;
				var enr = CalcRowEnrichment(cl, nameColumn, rowClusterDetailControl.Fdr);
				enrichmentCache[nameColumn].Add(cl, enr);
				Cursor.Current = Cursors.Default;
			}
			return enrichmentCache[nameColumn][cl];
		}

		/// <summary>
		/// A non-negative nameColumn builds a collapse grouping from that string column, which
		/// CalcEnrichments applies to every category column. A negative value leaves the rows
		/// uncollapsed.
		/// </summary>
		public EnrichmentResult CalcRowEnrichment(int cl, int nameColumn, double fdrCut) {
			int[][] collapse = null;
			if (nameColumn >= 0) {
				collapse = NumUtils.CalcCollapse(clusterResult.mdata.StringColumns[nameColumn]);
			}
		    var rowLeaves = GetRowLeaves(cl);
			// The id written into the result is -1 - cl, so node -1 becomes 0 and node -5 becomes
			// 4. Benjamini-Hochberg is always requested on this path.
			return CalcEnrichments(-1 - cl, rowLeaves, fdrCut, true, collapse);
		}

		/// <summary>
		/// Builds a membership flag for every row, then tests each category column against it and
		/// adds the entries to a single result. The result is sorted once, after the last column.
		/// </summary>
		public EnrichmentResult CalcEnrichments(int clusterId, int[] indices, double threshold, bool benjaminiHochberg, 
			int[][] collapse) {
			var res = new EnrichmentResult(indices);
			var inClust = ClusterUtil.CalcIndicator(indices, clusterResult.RowCount);
			var rowsInClust = indices.Length;
			for (var i = 0; i < clusterResult.mdata.CategoryColumnCount; i++) {
				var annotRows = clusterResult.mdata.GetCategoryColumnAt(i);
				// Cloned because CollapseData takes the flags and annotations by ref; without the
				// clone, collapsing for one column would change the input for the next.
				var currentInClust = (bool[]) inClust.Clone();
				if (collapse != null) {
					ClusterUtil.CollapseData(ref currentInClust, out rowsInClust, ref annotRows, collapse);
				}
				ClusterUtil.CalcEnrichments(clusterId, rowsInClust, clusterResult.mdata.CategoryColumnNames[i],
					currentInClust, annotRows, threshold, benjaminiHochberg, res);
			}
			res.Sort();
			return res;
		}

		public int[] GetRowLeaves(int cl) {
			return HierarchicalClustering.GetLeaves(cl, clusterResult.rowNodes);
		}

		/// <summary>
		/// Repaints the detail panel and its children after refilling it.
		/// </summary>
		internal void UpdateRowClusters(int[] clusters, int[] sizes, int selectedIndex) {
			rowClusterDetailControl.FillClusters(clusters, sizes, selectedIndex);
			rowClusterDetailControl.Invalidate(true);
		}

		private void UpdateColor() {
			clusterHeatMap.Invalidate(true);
		}

		/// <summary>
		/// The dialog starts with the current values. Only Ok copies them back: header and names
		/// sizes go to the heat map, bar, tree and border settings go to clusterResult.
		/// </summary>
		private void PropertiesButtonClick(object sender, EventArgs e) {
			var props = new ClusterPropertiesForm(clusterHeatMap.RowHeaderWidth, clusterHeatMap.RowNamesWidth,
				clusterResult.rowColorBarWidth, clusterResult.rowTreeLineWidth,
				clusterHeatMap.ColumnHeaderHeight, clusterHeatMap.ColumnNamesHeight,
				clusterResult.columnColorBarHeight, clusterResult.columnTreeLineWidth,
				clusterResult.cellBorderLineWidth, clusterResult.cellBorderColor);
			props.ShowDialog();
			if (props.Ok) {
				clusterHeatMap.RowHeaderWidth = props.RowHeaderWidth;
				clusterHeatMap.RowNamesWidth = props.RowNamesWidth;
				clusterResult.rowColorBarWidth = props.RowColorBarWidth;
				clusterResult.rowTreeLineWidth = props.RowTreeLineWidth;
				clusterHeatMap.ColumnHeaderHeight = props.ColumnHeaderHeight;
				clusterHeatMap.ColumnNamesHeight = props.ColumnNamesHeight;
				clusterResult.columnColorBarHeight = props.ColumnColorBarHeight;
				clusterResult.columnTreeLineWidth = props.ColumnTreeLineWidth;
				clusterResult.cellBorderLineWidth = props.CellBorderLineWidth;
				clusterResult.cellBorderColor = props.CellBorderColor;
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			// A form shown with ShowDialog is not disposed when it closes, so it is disposed here.
			props.Dispose();
		}

		/// <summary>
		/// The colour form is modeless and created once. It is hidden, restored if minimised, then
		/// shown with this control as owner, because WinForms rejects Show(owner) on a form that is
		/// already visible.
		/// </summary>
		private void ColorButtonClick(object sender, EventArgs e) {
			colorsForm.Visible = false;
			if (colorsForm.WindowState == FormWindowState.Minimized) {
				colorsForm.WindowState = FormWindowState.Normal;
			}
			colorsForm.BringToFront();
			colorsForm.Focus();
			colorsForm.Show(this);
		}

		/// <summary>
		/// Requires a row tree. The definition form calls DefineRowClusters with the cut distance
		/// the user chose.
		/// </summary>
		private void RowClustersButtonClick(object sender, EventArgs e) {
			if (clusterResult.rowNodes == null) {
				MessageBox.Show("Clustering of rows has not been performed.");
			} else {
				var defForm = new ClusterDefinitionForm(clusterResult.rowNodes, DefineRowClusters){Text = "Define row clusters"};
				defForm.ShowDialog();
				defForm.Dispose();
			}
		}

		private void DefineRowClusters(double dist) {
			clusterHeatMap.DefineRowClusters(dist);
			clusterHeatMap.InvalidateBackgroundImages();
			clusterHeatMap.Invalidate(true);
		}

		private void DefineColumnClusters(double dist) {
			clusterHeatMap.DefineColumnClusters(dist);
			clusterHeatMap.InvalidateBackgroundImages();
			clusterHeatMap.Invalidate(true);
		}

		private void ColumnClustersButtonClick(object sender, EventArgs e) {
			if (clusterResult.columnNodes == null) {
				MessageBox.Show("Clustering of columns has not been performed.");
			} else {
				var defForm = new ClusterDefinitionForm(clusterResult.columnNodes, DefineColumnClusters){Text = "Define column clusters"};
				defForm.ShowDialog();
				defForm.Dispose();
			}
		}

		/// <summary>
		/// The choice list holds the string column names followed by the category column names.
		/// With 3 string and 2 category columns, indices 3 and 4 refer to category columns.
		/// </summary>
		private void RowNamesButtonClick(object sender, EventArgs e) {
			var matrixData = clusterResult.mdata;
			var rowNameInfo = clusterHeatMap.rowNameInfo;
			var form = new RowNamesForm(ArrayUtils.Concat(matrixData.StringColumnNames, matrixData.CategoryColumnNames), 
				rowNameInfo.NameColumnIndex, rowNameInfo.Name2ColumnIndex, rowNameInfo.DescriptionColumnIndex, 
				matrixData.CategoryColumnNames, clusterHeatMap.rowColorBarIndex, rowNameInfo.CutNames, 
				rowNameInfo.CutNames2, rowNameInfo.CutDescriptions);
			form.ShowDialog();
			if (form.Ok) {
				rowNameInfo.NameColumnIndex = form.SelectedIndexName;
				rowNameInfo.Name2ColumnIndex = form.SelectedIndexName2;
				rowNameInfo.DescriptionColumnIndex = form.SelectedIndexDesc;
				rowNameInfo.CutNames = form.CutNames;
				rowNameInfo.CutNames2 = form.CutNames2;
				rowNameInfo.CutDescriptions = form.CutDescriptions;
				clusterHeatMap.rowColorBarIndex = form.SelectedIndexCategory;
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			form.Dispose();
		}

		/// <summary>
		/// Index 0 is the fixed entry "Names", followed by the category row names and then the
		/// numeric row names. With 2 category rows, index 3 is the first numeric row.
		/// </summary>
		private void ColumnNamesButtonClick(object sender, EventArgs e) {
			var matrixData = clusterResult.mdata;
			var columnNameInfo = clusterHeatMap.columnNameInfo;
			var form = new ColumnNamesForm( 
				ArrayUtils.Concat(ArrayUtils.Concat(new[] {"Names"}, matrixData.CategoryRowNames), matrixData.NumericRowNames),
				columnNameInfo.NameColumnIndex, columnNameInfo.Name2ColumnIndex,
				matrixData.CategoryRowNames, clusterHeatMap.columnColorBarIndex,
				columnNameInfo.CutNames, columnNameInfo.CutNames2);
			form.ShowDialog();
			if (form.Ok) {
				columnNameInfo.NameColumnIndex = form.SelectedIndexName;
				columnNameInfo.Name2ColumnIndex = form.SelectedIndexName2;
				columnNameInfo.CutNames = form.CutNames;
				columnNameInfo.CutNames2 = form.CutNames2;
				clusterHeatMap.columnColorBarIndex = form.SelectedIndexCategory;
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			form.Dispose();
		}

		private void FullZoomButtonClick(object sender, EventArgs e) {
			clusterHeatMap.SetFullZoom();
		}

		/// <summary>
		/// The dialog result is not checked; after Cancel, ColorDialog.Color still holds the
		/// initial colour, so the assignment leaves the colour unchanged.
		/// </summary>
		private void MissingColorButtonClick(object sender, EventArgs e) {
			var dialog = new ColorDialog{Color = clusterHeatMap.InvalidColor};
			dialog.ShowDialog();
			clusterHeatMap.InvalidColor = dialog.Color;
			dialog.Dispose();
		}

		/// <summary>
		/// Writes a tab-separated table with one line per enrichment entry. The p value, enrichment
		/// factor and BH FDR are rounded to 5 significant digits, and the writer is flushed after
		/// each cluster.
		/// </summary>
		internal void SaveEnrichmentFile(string name) {
			var w = new System.IO.StreamWriter(name);
			w.WriteLine("Cluster ID\tType\tName\tP value\tEnrichment\tTotal\tIn cluster\tCluster size\tBenj. Hoch. FDR");
			var rowClusters = clusterResult.rowClusters;
			// Only negative ids in rowClusters are exported, and each goes through the cached
			// overload, so the file uses the current NameIndex and any cached results.
			foreach (var enr in rowClusters.Where(c => c < 0).Select(c => CalcRowEnrichment(c))) {
				for (var i = 0; i < enr.Count; i++) {
					w.Write(enr.GetClusterIdAt(i));
					w.Write("\t" + enr.GetTypeAt(i));
					w.Write("\t" + enr.GetNameAt(i));
					w.Write("\t" + NumUtils.RoundSignificantDigits(enr.GetPvalueAt(i), 5));
					w.Write("\t" + NumUtils.RoundSignificantDigits(enr.GetEnrichmentFactorAt(i), 5));
					w.Write("\t" + enr.GetTotalCountAt(i));
					w.Write("\t" + enr.GetInClusterCountAt(i));
					w.Write("\t" + enr.GetClusterSizeAt(i));
					w.Write("\t" + NumUtils.RoundSignificantDigits(enr.GetBhAt(i), 5));
					w.WriteLine();
				}
				w.Flush();
			}
			w.Close();
		}

		/// <summary>
		/// The setter also forwards the callback to the heat map, which was given null during
		/// construction.
		/// </summary>
		internal Action<string> UpdateStatusLabel {
			get { return updateStatusLabel; }
			set {
				updateStatusLabel = value;
				clusterHeatMap.SetStatusLabelUpdate(updateStatusLabel);
			}
		}

		internal IMatrixData MatrixData {
			get { return clusterResult.mdata; }
		}

		public ToolStripLabel SizeLabel {
			get { return sizeLabel; }
		}

		private void SaveAsButtonClick(object sender, EventArgs e) {
			Printing.PrintVisibleSize(clusterHeatMap, "HeatMap");
		}

		private void ZoomOutButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ZoomOut();
		}

		private void ZoomInButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ZoomIn();
		}

		/// <summary>
		/// Ctrl+F opens the search form, and the key is still passed on to the base class, so this
		/// override does not mark it handled.
		/// </summary>
		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			switch (keyData) {
				case Keys.F | Keys.Control:
					Find();
					break;
			}
			return base.ProcessCmdKey(ref msg, keyData);
		}

		private void SearchButtonClick(object sender, EventArgs e) {
			Find();
		}

		/// <summary>
		/// Uses the same hide, restore, bring-to-front and show sequence as the colour form.
		/// </summary>
		private void Find() {
			if (searchForm == null) {
				searchForm = new ClusterSearchForm(this);
			}
			searchForm.Visible = false;
			if (searchForm.WindowState == FormWindowState.Minimized) {
				searchForm.WindowState = FormWindowState.Normal;
			}
			searchForm.BringToFront();
			searchForm.Focus();
			searchForm.Show(this);
		}

		internal void ClearSelection() {
			rowClusterDetailControl.ClearClusterSelection();
		}

		internal void SetSelectedIndex(int ind) {
			// If rowItemOrderInv exists, the index is passed through it (rowItemOrderInv[5] = 2
			// selects 2); otherwise it is passed through unchanged.
			rowClusterDetailControl.SetSelectedIndex(clusterResult.rowItemOrderInv != null ? clusterResult.rowItemOrderInv[ind] : ind);
			rowClusterDetailControl.Invalidate(true);
		}

		internal void ScrollToRow(int position) {
			clusterHeatMap.ScrollToRow(position);
		}

		internal string GetEntry(int rowInd) {
			return clusterHeatMap.rowNameInfo.GetRowName(rowInd);
		}

		protected override void OnResize(EventArgs e) {
			// The try block also covers base.OnResize and ResizeMe, so exceptions from those are
			// swallowed too.
			try {
				base.OnResize(e);
				rowClusterDetailControl.ResizeMe(e);
				// Moving the splitter by one pixel and back on every resize forces the split panels
				// to lay out again. The setter can throw when the distance no longer fits, which is
				// why this block catches.
				splitContainer1.SplitterDistance += 1;
				splitContainer1.SplitterDistance -= 1;
			} catch (Exception) {
				// swallow
			}
		}

		private void ExportRowClustersButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ExportRowClusters();
		}

		private void ExportColumnClustersButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ExportColumnClusters();
		}

		/// <summary>
		/// colorsForm is always created in the constructor, so it needs no null check; searchForm
		/// may never have been created.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			// The colour and search forms are owned by this control alone.
			if (disposing) {
				colorsForm.Dispose();
				searchForm?.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Panel1 holds the toolbar and heat map; Panel2 holds one tab with the detail panel. The
		/// splitter starts at 470 of 963 px. The 40 px margins set here are replaced by the
		/// constructor.
		/// </summary>
		private void InitializeComponent() {
			var resources = new System.ComponentModel.ComponentResourceManager(typeof(ClusterControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.clusterHeatMap = new ClusterHeatMap();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.propertiesButton = new System.Windows.Forms.ToolStripButton();
			this.zoomInButton = new System.Windows.Forms.ToolStripButton();
			this.zoomOutButton = new System.Windows.Forms.ToolStripButton();
			this.colorButton = new System.Windows.Forms.ToolStripButton();
			this.missingColorButton = new System.Windows.Forms.ToolStripButton();
			this.rowClustersButton = new System.Windows.Forms.ToolStripButton();
			this.columnClustersButton = new System.Windows.Forms.ToolStripButton();
			this.rowNamesButton = new System.Windows.Forms.ToolStripButton();
			this.columnNamesButton = new System.Windows.Forms.ToolStripButton();
			this.searchButton = new System.Windows.Forms.ToolStripButton();
			this.fullZoomButton = new System.Windows.Forms.ToolStripButton();
			this.exportRowClustersButton = new System.Windows.Forms.ToolStripButton();
			this.exportColumnClustersButton = new System.Windows.Forms.ToolStripButton();
			this.saveAsButton = new System.Windows.Forms.ToolStripButton();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.rowClusterTabPage = new System.Windows.Forms.TabPage();
			this.rowClusterDetailControl = new ClusterDetailControl();
			this.sizeLabel = new System.Windows.Forms.ToolStripLabel();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.rowClusterTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.clusterHeatMap);
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(963, 620);
			this.splitContainer1.SplitterDistance = 470;
			this.splitContainer1.TabIndex = 2;
			// 
			// clusterHeatMap
			// 
			this.clusterHeatMap.ColumnHeaderHeight = 40;
			this.clusterHeatMap.ColumnFooterHeight = 0;
			this.clusterHeatMap.ColumnNamesHeight = 40;
			this.clusterHeatMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clusterHeatMap.InvalidColor = System.Drawing.Color.Gray;
			this.clusterHeatMap.Location = new System.Drawing.Point(0, 25);
			this.clusterHeatMap.Name = "clusterHeatMap";
			this.clusterHeatMap.RowHeaderWidth = 40;
			this.clusterHeatMap.RowFooterWidth = 0;
			this.clusterHeatMap.RowNamesWidth = 40;
			this.clusterHeatMap.Size = new System.Drawing.Size(470, 595);
			this.clusterHeatMap.TabIndex = 2;
			this.clusterHeatMap.VisibleX = 0;
			this.clusterHeatMap.VisibleY = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
            this.propertiesButton,
            this.zoomInButton,
            this.zoomOutButton,
            this.colorButton,
            this.missingColorButton,
            this.rowClustersButton,
            this.columnClustersButton,
            this.rowNamesButton,
            this.columnNamesButton,
            this.searchButton,
            this.fullZoomButton,
            this.exportRowClustersButton,
            this.exportColumnClustersButton,
            this.saveAsButton,
            this.sizeLabel});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(470, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// propertiesButton
			// 
			this.propertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.propertiesButton.Image = ((System.Drawing.Image)(resources.GetObject("propertiesButton.Image")));
			this.propertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.propertiesButton.Name = "propertiesButton";
			this.propertiesButton.Size = new System.Drawing.Size(23, 22);
			this.propertiesButton.Text = "Properties";
			this.propertiesButton.Click += new System.EventHandler(this.PropertiesButtonClick);
			// 
			// zoomInButton
			// 
			this.zoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomInButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomInButton.Image")));
			this.zoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomInButton.Name = "zoomInButton";
			this.zoomInButton.Size = new System.Drawing.Size(23, 22);
			this.zoomInButton.Text = "Zoom In";
			this.zoomInButton.Click += new System.EventHandler(this.ZoomInButtonClick);
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomOutButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutButton.Image")));
			this.zoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomOutButton.Name = "zoomOutButton";
			this.zoomOutButton.Size = new System.Drawing.Size(23, 22);
			this.zoomOutButton.Text = "Zoom Out";
			this.zoomOutButton.Click += new System.EventHandler(this.ZoomOutButtonClick);
			// 
			// colorButton
			// 
			this.colorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.colorButton.Image = ((System.Drawing.Image)(resources.GetObject("colorButton.Image")));
			this.colorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.colorButton.Name = "colorButton";
			this.colorButton.Size = new System.Drawing.Size(23, 22);
			this.colorButton.Text = "Color gradient";
			this.colorButton.ToolTipText = "Change color gradient";
			this.colorButton.Click += new System.EventHandler(this.ColorButtonClick);
			// 
			// missingColorButton
			// 
			this.missingColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.missingColorButton.Image = ((System.Drawing.Image)(resources.GetObject("missingColorButton.Image")));
			this.missingColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.missingColorButton.Name = "missingColorButton";
			this.missingColorButton.Size = new System.Drawing.Size(23, 22);
			this.missingColorButton.Text = "Missing color";
			this.missingColorButton.ToolTipText = "Select missing color";
			this.missingColorButton.Click += new System.EventHandler(this.MissingColorButtonClick);
			// 
			// rowClustersButton
			// 
			this.rowClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rowClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("rowClustersButton.Image")));
			this.rowClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rowClustersButton.Name = "rowClustersButton";
			this.rowClustersButton.Size = new System.Drawing.Size(23, 22);
			this.rowClustersButton.Text = "Row clusters";
			this.rowClustersButton.ToolTipText = "Define row clusters";
			this.rowClustersButton.Click += new System.EventHandler(this.RowClustersButtonClick);
			// 
			// columnClustersButton
			// 
			this.columnClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.columnClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("columnClustersButton.Image")));
			this.columnClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnClustersButton.Name = "columnClustersButton";
			this.columnClustersButton.Size = new System.Drawing.Size(23, 22);
			this.columnClustersButton.Text = "Column clusters";
			this.columnClustersButton.ToolTipText = "Define column clusters";
			this.columnClustersButton.Click += new System.EventHandler(this.ColumnClustersButtonClick);
			// 
			// rowNamesButton
			// 
			this.rowNamesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rowNamesButton.Image = ((System.Drawing.Image)(resources.GetObject("rowNamesButton.Image")));
			this.rowNamesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rowNamesButton.Name = "rowNamesButton";
			this.rowNamesButton.Size = new System.Drawing.Size(23, 22);
			this.rowNamesButton.Text = "Configure row names";
			this.rowNamesButton.Click += new System.EventHandler(this.RowNamesButtonClick);
			// 
			// columnNamesButton
			// 
			this.columnNamesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.columnNamesButton.Image = ((System.Drawing.Image)(resources.GetObject("columnNamesButton.Image")));
			this.columnNamesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnNamesButton.Name = "columnNamesButton";
			this.columnNamesButton.Size = new System.Drawing.Size(23, 22);
			this.columnNamesButton.Text = "Configure column names";
			this.columnNamesButton.Click += new System.EventHandler(this.ColumnNamesButtonClick);
			// 
			// searchButton
			// 
			this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.searchButton.Image = ((System.Drawing.Image)(resources.GetObject("searchButton.Image")));
			this.searchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(23, 22);
			this.searchButton.Text = "Find";
			this.searchButton.Click += new System.EventHandler(this.SearchButtonClick);
			// 
			// fullZoomButton
			// 
			this.fullZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fullZoomButton.Image = ((System.Drawing.Image)(resources.GetObject("fullZoomButton.Image")));
			this.fullZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fullZoomButton.Name = "fullZoomButton";
			this.fullZoomButton.Size = new System.Drawing.Size(23, 22);
			this.fullZoomButton.Text = "Full zoom";
			this.fullZoomButton.Click += new System.EventHandler(this.FullZoomButtonClick);
			// 
			// exportRowClustersButton
			// 
			this.exportRowClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.exportRowClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("exportRowClustersButton.Image")));
			this.exportRowClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportRowClustersButton.Name = "exportRowClustersButton";
			this.exportRowClustersButton.Size = new System.Drawing.Size(23, 22);
			this.exportRowClustersButton.Text = "Export row clustering";
			this.exportRowClustersButton.Click += new System.EventHandler(this.ExportRowClustersButtonClick);
			// 
			// exportColumnClustersButton
			// 
			this.exportColumnClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.exportColumnClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("exportColumnClustersButton.Image")));
			this.exportColumnClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportColumnClustersButton.Name = "exportColumnClustersButton";
			this.exportColumnClustersButton.Size = new System.Drawing.Size(23, 22);
			this.exportColumnClustersButton.Text = "Export column clustering";
			this.exportColumnClustersButton.Click += new System.EventHandler(this.ExportColumnClustersButtonClick);
			// 
			// saveAsButton
			// 
			this.saveAsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveAsButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAsButton.Image")));
			this.saveAsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveAsButton.Name = "saveAsButton";
			this.saveAsButton.Size = new System.Drawing.Size(23, 22);
			this.saveAsButton.Text = "Export image";
			this.saveAsButton.Click += new System.EventHandler(this.SaveAsButtonClick);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.rowClusterTabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(489, 620);
			this.tabControl1.TabIndex = 0;
			// 
			// rowClusterTabPage
			// 
			this.rowClusterTabPage.Controls.Add(this.rowClusterDetailControl);
			this.rowClusterTabPage.Location = new System.Drawing.Point(4, 22);
			this.rowClusterTabPage.Name = "rowClusterTabPage";
			this.rowClusterTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.rowClusterTabPage.Size = new System.Drawing.Size(481, 594);
			this.rowClusterTabPage.TabIndex = 0;
			this.rowClusterTabPage.Text = "Row clusters";
			this.rowClusterTabPage.UseVisualStyleBackColor = true;
			// 
			// rowClusterDetailControl
			// 
			this.rowClusterDetailControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rowClusterDetailControl.Location = new System.Drawing.Point(3, 3);
			this.rowClusterDetailControl.Name = "rowClusterDetailControl";
			this.rowClusterDetailControl.Size = new System.Drawing.Size(475, 588);
			this.rowClusterDetailControl.TabIndex = 0;
			// 
			// sizeLabel
			// 
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(0, 22);
			// 
			// ClusterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "ClusterControl";
			this.Size = new System.Drawing.Size(963, 620);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.rowClusterTabPage.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
