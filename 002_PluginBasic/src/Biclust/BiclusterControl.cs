/*
 * Shows a biclustering result as a heat map with a toolbar on the left and a cluster detail pane
 * on the right. The constructor links the heat map, the detail pane and one colour scale to the
 * same result object. Toolbar handlers either open modal dialogs or reuse windows this control
 * owns, then write accepted settings back to the heat map or result and repaint. Row enrichment is
 * computed per cluster and cached by the name column chosen in the detail pane. When the result is
 * interactive, the annealing window reruns the clustering into the result's row and column arrays
 * and refreshes the detail pane through Invoke.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using PluginBasic.Hclust;
using PerseusApi.Matrix;
using PerseusApi.Generic;
using BaseLib.Num;
using BaseLib.Util;
using PerseusPluginLib.Utils;

namespace PluginBasic.Biclust {
	/// <summary>
	/// UI component that displays biclustering result.
	/// </summary>
	public partial class BiclusterControl : UserControl {
		private AnnealingForm annealingForm;
		private readonly ColorsForm colorsForm;
		private BiclusterSearchForm searchForm;
        /// <summary>
        /// Shared with the heat map and the detail pane, so changes written here by the dialogs or
        /// by Calculate are seen by both on their next paint.
        /// </summary>
        public readonly BiclusterResult cresult;
		/// <summary>
		/// Keyed first by the detail pane's name column, then by cluster number; emptied only by
		/// ClearEnrichment.
		/// </summary>
		private readonly Dictionary<int, Dictionary<int, EnrichmentResult>> enrichmentCache = new Dictionary<int, Dictionary<int, EnrichmentResult>>();
		private Action<string> updateStatusLabel;

		/// <summary>
		/// InitializeComponent must run first because every later step uses the designer-created
		/// heat map and detail pane. The colour scale is linear and spans the data's minimum and
		/// maximum.
		/// </summary>
		internal BiclusterControl(BiclusterResult cresult, Action<IData> createNewMatrix) {
			InitializeComponent();
			this.cresult = cresult;
			clusterHeatMap.RowHeaderWidth = 200;
			clusterHeatMap.RowFooterWidth = 0;
			clusterHeatMap.RowNamesWidth = 200;
			clusterHeatMap.ColumnHeaderHeight = 100;
			clusterHeatMap.ColumnFooterHeight = 0;
			clusterHeatMap.ColumnNamesHeight = 100;
			colorsForm = new ColorsForm();
			colorsForm.ColorScale.SetLogarithmic(false);
			double vmin, vmax;
			cresult.GetMinMaxValue(out vmin, out vmax);
			colorsForm.ColorScale.Min = vmin;
			colorsForm.ColorScale.Max = vmax;
			colorsForm.ColorScale.OnColorChange += UpdateColor;
            // updateStatusLabel is still null here; a later assignment to UpdateStatusLabel passes
            // the real callback to the heat map.
            clusterHeatMap.SetData(this, cresult, colorsForm.ColorScale, createNewMatrix, updateStatusLabel, rowClusterDetailControl);
			rowClusterDetailControl.SetHeatMap(clusterHeatMap, this, cresult.mdata.StringColumnNames);
			rowClusterDetailControl.FillClusters(cresult.rows, cresult.columns);
			// Only interactive results get an annealing window bound to Calculate; otherwise its
			// toolbar button is hidden.
			if (cresult.interactive) {
				annealingForm = new AnnealingForm {
					Action = Calculate,
					UpdateT = t => cresult.currentT = t
				};
			} else
				annealingButton.Visible = false;
		}

		/// <summary>
		/// New arrays of nclusters slots replace the old row and column assignments before
		/// BiclusterAlg.Cluster fills them. The callback pushes each intermediate state into the
		/// detail pane, and currentT is passed by ref so the result keeps the latest temperature.
		/// </summary>
		private void Calculate() {
			cresult.rows = new int[cresult.nclusters][];
			cresult.columns = new int[cresult.nclusters][];
			BiclusterAlg.Cluster(cresult.mdata.ExpressionValues, cresult.colGroups, cresult.nclusters,
				cresult.rows, cresult.columns, cresult.type, cresult.tstart, cresult.nsweeps, cresult.coolingFactor,
				cresult.coolingSteps, cresult.penalty, cresult.notCoveredFactor, cresult.status, cresult.progress,
				annealingForm.McmcReporter, () => {
					rowClusterDetailControl.UpdateClusters(cresult.rows, cresult.columns);
					try {
						// Invoke runs the repaint on the thread that owns the control's handle;
						// any exception it throws is swallowed.
						Invoke((Action)(() => rowClusterDetailControl.Invalidate(true)));
					} catch (Exception) { }
				}, ref cresult.currentT);
			try {
				Invoke((Action)(() => rowClusterDetailControl.Invalidate(true)));
			} catch (Exception) { }
		}

		internal void ClearEnrichment() {
			enrichmentCache.Clear();
		}

		internal bool ShowEnrichment => rowClusterDetailControl.ShowEnrichment;

		/// <summary>
		/// A cluster is computed once per name column. The Fdr value is not part of the key, so a
		/// changed cutoff only takes effect after ClearEnrichment. The wait cursor shows only while
		/// a value is computed.
		/// </summary>
		internal EnrichmentResult CalcRowEnrichment(int cl) {
			var nameIndex = rowClusterDetailControl.NameIndex;
			if (!enrichmentCache.ContainsKey(nameIndex))
				enrichmentCache.Add(nameIndex, new Dictionary<int, EnrichmentResult>());
			if (!enrichmentCache[nameIndex].ContainsKey(cl)) {
				Cursor.Current = Cursors.WaitCursor;
                var result = CalcRowEnrichment(cl, nameIndex, rowClusterDetailControl.Fdr);
				enrichmentCache[nameIndex].Add(cl, result);
				Cursor.Current = Cursors.Default;
			}
			return enrichmentCache[nameIndex][cl];
		}

		/// <summary>
		/// Cluster numbers are negative: cl = -1 selects rows[0] and is reported as cluster id 0. A
		/// negative nameColumn turns off row collapsing.
		/// </summary>
		public EnrichmentResult CalcRowEnrichment(int cl, int nameColumn, double fdrCut) {
			var collapse = nameColumn < 0
				? null
				: NumUtils.CalcCollapse(cresult.mdata.StringColumns[nameColumn]);
			var fullRows = GetRowLeaves(cl);
			var result = CalcEnrichments(-1 - cl, fullRows, fdrCut, true,
				collapse);
			return result;
		}

		public EnrichmentResult CalcEnrichments(int clusterId, int[] indices, double threshold,
			bool benjaminiHochberg, int[][] collapse) {
			var result = new EnrichmentResult(indices);
			// Marks which of all RowCount rows belong to the cluster.
			var inClust = ClusterUtil.CalcIndicator(indices, cresult.RowCount);
			var rowsInClust = indices.Length;
			for (int i = 0; i < cresult.mdata.CategoryColumnCount; i++) {
				var catCol = cresult.mdata.GetCategoryColumnAt(i);
				// Each category column works on its own copy, so collapsing for one column leaves
				// the base indicator intact for the next.
				var currentInClust = (bool[])inClust.Clone();
				if (collapse != null) {
					// When collapsing applies, the in-cluster count comes back from CollapseData
					// and replaces indices.Length.
					ClusterUtil.CollapseData(ref currentInClust, out rowsInClust, ref catCol, collapse);
				}
				ClusterUtil.CalcEnrichments(clusterId, rowsInClust, cresult.mdata.CategoryColumnNames[i],
					currentInClust, catCol, threshold, benjaminiHochberg,
					result);
			}
			// Results from all category columns are gathered into one object and sorted once at
			// the end.
			result.Sort();
			return result;
		}

		/// <summary>
		/// Maps the negative cluster number back to a row index: cl = -3 returns rows[2].
		/// </summary>
		public int[] GetRowLeaves(int cl) {
			return cresult.rows[-1 - cl];
		}

		private void UpdateColor() {
			clusterHeatMap.Invalidate(true);
		}

		private void PropertiesButtonClick(object sender, EventArgs e) {
            // The dialog is filled with the current sizes and widths, and the values are copied
            // back only when it returns Ok.
            var fd = new ClusterPropertiesForm(clusterHeatMap.RowHeaderWidth, clusterHeatMap.RowNamesWidth, cresult.rowColorBarWidth,
				cresult.rowTreeLineWidth, clusterHeatMap.ColumnHeaderHeight, clusterHeatMap.ColumnNamesHeight,
				cresult.columnColorBarHeight, cresult.columnTreeLineWidth, cresult.cellBorderLineWidth, cresult.cellBorderColor);
			fd.ShowDialog();
			if (fd.Ok) {
				clusterHeatMap.RowHeaderWidth = fd.RowHeaderWidth;
				clusterHeatMap.RowNamesWidth = fd.RowNamesWidth;
                cresult.rowColorBarWidth = fd.RowColorBarWidth;
                cresult.rowTreeLineWidth = fd.RowTreeLineWidth;
				clusterHeatMap.ColumnHeaderHeight = fd.ColumnHeaderHeight;
				clusterHeatMap.ColumnNamesHeight = fd.ColumnNamesHeight;
                cresult.columnColorBarHeight = fd.ColumnColorBarHeight;
                cresult.columnTreeLineWidth = fd.ColumnTreeLineWidth;
                cresult.cellBorderLineWidth = fd.CellBorderLineWidth;
                cresult.cellBorderColor = fd.CellBorderColor;
				// Cached background images are dropped so the next paint uses the new sizes.
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			fd.Dispose();
		}

		private void ColorButtonClick(object sender, EventArgs e) {
			// Hiding, restoring from minimized and showing again owned by this control brings an
			// already open colour window back to the front.
			colorsForm.Visible = false;
			if (colorsForm.WindowState == FormWindowState.Minimized)
				colorsForm.WindowState = FormWindowState.Normal;
			colorsForm.BringToFront();
			colorsForm.Focus();
			colorsForm.Show(this);
		}

		private void RowNamesButtonClick(object sender, EventArgs e) {
            IMatrixData mdata = cresult.mdata;
			var rowNameInfo = clusterHeatMap.rowNameInfo;
			// The choices are the string column names followed by the category column names.
			var f = new RowNamesForm(ArrayUtils.Concat(mdata.StringColumnNames, mdata.CategoryColumnNames),
				rowNameInfo.NameColumnIndex, rowNameInfo.Name2ColumnIndex,
				rowNameInfo.DescriptionColumnIndex, mdata.CategoryColumnNames,
				clusterHeatMap.rowColorBarIndex, rowNameInfo.CutNames, rowNameInfo.CutNames2, rowNameInfo.CutDescriptions);
			f.ShowDialog();
			if (f.Ok) {
				rowNameInfo.NameColumnIndex = f.SelectedIndexName;
				rowNameInfo.Name2ColumnIndex = f.SelectedIndexName2;
				rowNameInfo.DescriptionColumnIndex = f.SelectedIndexDesc;
				rowNameInfo.CutNames = f.CutNames;
				rowNameInfo.CutNames2 = f.CutNames2;
				rowNameInfo.CutDescriptions = f.CutDescriptions;
				clusterHeatMap.rowColorBarIndex = f.SelectedIndexCategory;
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			f.Dispose();
		}

		private void ColumnNamesButtonClick(object sender, EventArgs e) {
            IMatrixData mdata = cresult.mdata;
			var columnNameInfo = clusterHeatMap.columnNameInfo;
			// "Names" comes first, then category row names, then numeric row names.
			var f = new ColumnNamesForm(ArrayUtils.Concat(new[] { "Names" },
				ArrayUtils.Concat(mdata.CategoryRowNames, mdata.NumericRowNames)),
				columnNameInfo.NameColumnIndex, columnNameInfo.Name2ColumnIndex,
				mdata.CategoryRowNames, clusterHeatMap.columnColorBarIndex, columnNameInfo.CutNames, columnNameInfo.CutNames2);
			f.ShowDialog();
			if (f.Ok) {
				columnNameInfo.NameColumnIndex = f.SelectedIndexName;
				columnNameInfo.Name2ColumnIndex = f.SelectedIndexName2;
				columnNameInfo.CutNames = f.CutNames;
				columnNameInfo.CutNames2 = f.CutNames2;
				clusterHeatMap.columnColorBarIndex = f.SelectedIndexCategory;
				clusterHeatMap.InvalidateBackgroundImages();
				clusterHeatMap.Invalidate(true);
			}
			f.Dispose();
		}

		private void FullZoomButtonClick(object sender, EventArgs e) {
			clusterHeatMap.SetFullZoom();
		}

		private void MissingColorButtonClick(object sender, EventArgs e) {
            var dlg = new ColorDialog { Color = clusterHeatMap.InvalidColor };
			dlg.ShowDialog();
			// The dialog result is not checked; on cancel the dialog keeps the starting colour, so
			// the heat map keeps its colour.
			clusterHeatMap.InvalidColor = dlg.Color;
			dlg.Dispose();
		}

		internal void SaveEnrichmentFile(string name) {
			// Writes tab-separated text with one header line of nine fields; p value, enrichment
			// and FDR are rounded to five significant digits.
			var w = new System.IO.StreamWriter(name);
			w.WriteLine("Cluster ID\tType\tName\tP value\tEnrichment\tTotal\tIn cluster\tCluster size\tBenj. Hoch. FDR");
			// Bicluster k is cluster -1 - k; each result comes from the cache or is computed now.
			for (int k = 0; k < cresult.nclusters; k++) {
				var enr = CalcRowEnrichment(-1 - k);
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
				// Flushing after each cluster writes out that cluster's rows before the next one
				// is computed.
				w.Flush();
			}
			w.Close();
		}

		internal Action<string> UpdateStatusLabel {
			get { return updateStatusLabel; }
			// Keeps the callback and also hands it to the heat map, which received null when the
			// control was built.
			set {
				updateStatusLabel = value;
				clusterHeatMap.SetStatusLabelUpdate(updateStatusLabel);
			}
		}

		internal IMatrixData MatrixData => cresult.mdata;

		public ToolStripLabel SizeLabel => sizeLabel;

		private void SaveAsButtonClick(object sender, EventArgs e) {
			Printing.PrintVisibleSize(clusterHeatMap,"HeatMap");
		}

		private void ZoomOutButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ZoomOut();
		}

		private void ZoomInButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ZoomIn();
		}

		protected override bool ProcessCmdKey(ref Message msg, Keys keyData) {
			switch (keyData) {
				// Ctrl+F opens the search window, and the key still goes on to the base handler.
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
		/// One search window is created on first use and reused afterwards.
		/// </summary>
		private void Find() {
			if (searchForm == null)
				searchForm = new BiclusterSearchForm(this);
			searchForm.Visible = false;
			if (searchForm.WindowState == FormWindowState.Minimized)
				searchForm.WindowState = FormWindowState.Normal;
			searchForm.BringToFront();
			searchForm.Focus();
			searchForm.Show(this);
		}

		internal void ClearSelection() {
			rowClusterDetailControl.ClearClusterSelection();
		}

		internal void SetSelectedIndex(int ind) {
			// When a row order exists, the index is mapped through its inverse: if
			// rowItemOrderInv[3] is 7, the detail pane selects 7.
			rowClusterDetailControl.SetSelectedIndex(cresult.rowItemOrderInv == null ? ind : cresult.rowItemOrderInv[ind]);
			rowClusterDetailControl.Invalidate(true);
		}

		internal void ScrollToRow(int position) {
			clusterHeatMap.ScrollToRow(position);
		}

		internal string GetEntry(int rowInd) {
			return clusterHeatMap.rowNameInfo.GetRowName(rowInd);
		}

		protected override void OnResize(EventArgs e) {
			try {
				base.OnResize(e);
				rowClusterDetailControl.ResizeMe(e);
				// Moving the splitter by one pixel and back forces a relayout. The setter throws if
				// the distance falls outside the allowed range, which is ignored.
				splitContainer1.SplitterDistance = splitContainer1.SplitterDistance + 1; // trigger resize
				splitContainer1.SplitterDistance -= 1;
			} catch (Exception) {
			}
		}

		private void ExportRowClustersButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ExportRowClusters();
		}

		private void ExportColumnClustersButtonClick(object sender, EventArgs e) {
			clusterHeatMap.ExportColumnClusters();
		}

		private void AnnealingButtonClick(object sender, EventArgs e) {
			ShowAnnealingWindow();
		}

		/// <summary>
		/// Also creates a plain window when none exists, though for non-interactive results the
		/// button that calls this is hidden.
		/// </summary>
		private void ShowAnnealingWindow() {
			if (annealingForm == null)
				annealingForm = new AnnealingForm();
			annealingForm.Visible = false;
			if (annealingForm.WindowState == FormWindowState.Minimized)
				annealingForm.WindowState = FormWindowState.Normal;
			annealingForm.BringToFront();
			annealingForm.Focus();
			annealingForm.Show(this);
		}
	}
}
