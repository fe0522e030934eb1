/*
 * Shows a histogram panel next to two tables: the points table from the result and a categories
 * table built from the matrix's category columns. Selecting category rows turns them into point
 * row indices and selects those rows in the points table; that selection is then passed to the
 * panel, which repaints. The color buttons write colors into the shared points table at the
 * result's fill and border color columns, then ask the panel to refill its bins and repaint.
 * Export turns the panel's bin fillings into a new matrix and passes it to the newMatrix callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Scroll;
using BaseLib.Forms.Table;
using BaseLib.Query;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using MessageBox = System.Windows.MessageBox;

namespace PluginBasic.Histo {
	public class HistogramControl: UserControl{
		/// <summary>
		/// Shared with the histogram panel through Init; this control writes point colors and the
		/// selection colors into it.
		/// </summary>
		internal readonly HistogramResult result;
		/// <summary>
		/// Receives the matrix built by ExportToMatrixButtonClick.
		/// </summary>
		private readonly Action<IData> newMatrix;

		private SplitContainer splitContainer1;
		private TableView categoriesTableView;
		private ToolStrip toolStrip1;
		private HistogramPanel histogramPanel;
		private ToolStripButton propertiesButton;
		private ToolStripButton logButton;
		private ToolStripButton saveButton;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TableView pointsTableView;
		private ToolStrip toolStrip2;
		private ToolStrip toolStrip3;
		private ToolStripButton fillColorButton;
		private ToolStripButton borderColorButton;
		private ToolStripButton categoriesFillColorButton;
		private ToolStripButton categoriesBorderColorButton;
		private ToolStripButton multipleColorsButton;
		private ToolStripButton selectionFillColorButton;
		private ToolStripButton selectionBorderColorButton;
		private ToolStripButton exportToMatrixButton;
		private ToolStripButton columnCountButton;
		private ToolStripButton fitWidthButton;
		private ToolStripButton fitHeightButton;
		private ToolStripComboBox selectionModeComboBox;
		private IContainer components = null;

		/// <summary>
		/// InitializeComponent must run first because every control field used below is created
		/// there. The combo box handler is attached only after SelectedIndex is set to 0, so that
		/// first assignment does not trigger FillSelectedBins.
		/// </summary>
		public HistogramControl(HistogramResult result, Action<IData> newMatrix) {
			InitializeComponent();
			this.newMatrix = newMatrix;
			this.result = result;
			pointsTableView.TableModel = result.pointsTable;
			pointsTableView.SelectionChanged += PointsTableViewOnSelectionChanged;

			categoriesTableView.TableModel = InitTable();
			categoriesTableView.SelectionChanged += CategoriesTableSelectionChanged;

			histogramPanel.HistogramControl = this;
			histogramPanel.Init(result);

			selectionFillColorButton.BackColor = result.selectionFillColor;
			selectionBorderColorButton.BackColor = result.selectionBorderColor;

			selectionModeComboBox.SelectedIndex = 0;
			selectionModeComboBox.SelectedIndexChanged += SelectionModeComboBoxSelectedIndexChanged;
		}

		private void SelectionModeComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// The selected point rows are handed to the panel unchanged; the panel decides how to draw
		/// them.
		/// </summary>
		private void PointsTableViewOnSelectionChanged(object sender, EventArgs eventArgs) {
			var rows = pointsTableView.GetSelectedRows();
			histogramPanel.Selection = rows;
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// logButton toggles itself on click (CheckOnClick), so this reflects the current state,
		/// and LogarithmicButtonClick only needs to repaint.
		/// </summary>
		public bool Logarithmic => logButton.Checked;

		/// <summary>
		/// Selecting category rows selects the matching points, which in turn fires
		/// PointsTableViewOnSelectionChanged and updates the panel.
		/// </summary>
		private void CategoriesTableSelectionChanged(object sender, EventArgs e) {
			var rows = categoriesTableView.GetSelectedRows();
			pointsTableView.SetSelectedRows(GetPointIndices(rows));
		}

		/// <summary>
		/// Groups the selected (Type, Name) rows by type, so names under one type need a single
		/// lookup. For example, rows (A,x), (A,y), (B,z) become A:{x,y} and B:{z}, and the results
		/// are merged. An empty selection returns an empty array, and duplicate indices are merged
		/// by the set.
		/// </summary>
		private int[] GetPointIndices(IList<int> rows) {
			if (rows.Count == 0) {
				return new int[0];
			}
			var tableModel = categoriesTableView.TableModel;
			if (rows.Count == 1) {
				var rowInd = rows[0];
				var type = (string) tableModel.GetEntry(rowInd, tableModel.GetColumnIndex("Type"));
				var name = (string) tableModel.GetEntry(rowInd, tableModel.GetColumnIndex("Name"));
				return PerseusPluginUtils.GetIndicesOf(result.matrixData, type, name);
			}
			var categoryValuesDict = new Dictionary<string, HashSet<string>>();
			foreach (var rowInd in rows) {
				var type = (string) tableModel.GetEntry(rowInd, tableModel.GetColumnIndex("Type"));
				var name = (string) tableModel.GetEntry(rowInd, tableModel.GetColumnIndex("Name"));
				if (!categoryValuesDict.ContainsKey(type)) {
					categoryValuesDict.Add(type, new HashSet<string>());
				}
				categoryValuesDict[type].Add(name);
			}
			var indSet = new HashSet<int>();
			foreach (var type in categoryValuesDict.Keys) {
				var values = categoryValuesDict[type];
				int[] inds = PerseusPluginUtils.GetIndicesOf(result.matrixData, type, values);
				foreach (var i in inds) {
					indSet.Add(i);
				}
			}
			// HashSet order is unspecified, so the indices are sorted ascending before they are
			// returned.
			var sortedInds = indSet.ToArray();
			Array.Sort(sortedInds);
			return sortedInds;
		}

		/// <summary>
		/// Builds one row per distinct value in each category column. Each column is flattened with
		/// Concat because a point can hold several values, so Size counts occurrences and the sizes
		/// of one type can add up to more than the point count.
		/// </summary>
		private DataTable2 InitTable() {
			var table = new DataTable2("FileTable", "");
			table.AddColumn("Type", 70, ColumnType.String);
			table.AddColumn("Name", 250, ColumnType.String);
			table.AddColumn("Size", 40, ColumnType.Integer);
			for (var i = 0; i < result.matrixData.CategoryColumnCount; i++) {
				var col = result.matrixData.GetCategoryColumnAt(i);
				int[] counts = null;
				var vals = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(col), out counts);
				for (var j = 0; j < vals.Length; j++) {
					if (counts[j] < 1) {
						continue;
					}
					var row = table.NewRow();
					row["Type"] = result.matrixData.CategoryColumnNames[i];
					row["Name"] = vals[j];
					row["Size"] = counts[j];
					table.AddRow(row);
				}
			}
			return table;
		}

		/// <summary>
		/// Width and height are applied whenever the dialog returns OK. Bin count, min and max
		/// change only when both min and max are numbers, and ResetMinMax runs after they are
		/// assigned.
		/// </summary>
		private void PropertiesButtonClick(object sender, EventArgs e)
		{
			int nbins = histogramPanel.nbins;
			var min = histogramPanel.minVal;
			var max = histogramPanel.maxVal;
			var dialog = new HistogramPropertiesForm(histogramPanel.PlotWidth, histogramPanel.PlotHeight, min, max, nbins);
			if (dialog.ShowDialog(this) == DialogResult.OK) {
				histogramPanel.PlotWidth = dialog.HistogramWidth;
				histogramPanel.PlotHeight = dialog.HistogramHeight;
				var newMin = dialog.Min;
				var newMax = dialog.Max;
				var newNbins = dialog.Nbins;
				if (!double.IsNaN(newMin) && !double.IsNaN(newMax)) {
					histogramPanel.nbins = newNbins;
					histogramPanel.minVal = newMin;
					histogramPanel.maxVal = newMax;
					histogramPanel.ResetMinMax();
					histogramPanel.Invalidate(true);
				}
			}
			dialog.Dispose();
		}

		private void LogarithmicButtonClick(object sender, EventArgs e) {
			histogramPanel.Invalidate(true);
		}

		private void SaveButtonClick(object sender, EventArgs e)
		{
			Printing.PrintFullSize(histogramPanel, "Histogram");
		}

		/// <summary>
		/// With no rows selected the method returns before any redraw. If the color dialog is
		/// cancelled, nothing is written, but the bins are still refilled and repainted.
		/// </summary>
		private void FillColorButtonClick(object sender, EventArgs e) {
			var rows = pointsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
				return;
			}
			var dialog = new ColorDialog();
			if (DialogResult.OK == dialog.ShowDialog()) {
				var c = dialog.Color;
				var tableModel = result.pointsTable;
				foreach (var rowInd in rows) {
					tableModel.SetEntry(rowInd, result.fillColorIndex, c);
				}
			}
			pointsTableView.Invalidate(true);
			histogramPanel.FillBins();
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		private void BorderColorButtonClick(object sender, EventArgs e) {
			var rows = pointsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
				return;
			}
			var dialog = new ColorDialog();
			if (DialogResult.OK == dialog.ShowDialog()) {
				var c = dialog.Color;
				var tableModel = result.pointsTable;
				foreach (var rowInd in rows) {
					tableModel.SetEntry(rowInd, result.borderColorIndex, c);
				}
			}
			pointsTableView.Invalidate(true);
			histogramPanel.FillBins();
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// Same as FillColorButtonClick, but the target points come from the selected categories
		/// through GetPointIndices.
		/// </summary>
		private void CategoriesFillColorButtonClick(object sender, EventArgs e) {
			var rows = categoriesTableView.GetSelectedRows();
			if (rows.Length == 0) {
				System.Windows.Forms.MessageBox.Show("Please select some rows.");
				return;
			}
			var dialog = new ColorDialog();
			if (DialogResult.OK == dialog.ShowDialog()) {
				var c = dialog.Color;
				int[] indices = GetPointIndices(rows);
				foreach (var ind in indices) {
					result.pointsTable.SetEntry(ind, result.fillColorIndex, c);
				}
			}
			pointsTableView.Invalidate(true);
			histogramPanel.FillBins();
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		private void CategoriesBorderColorButtonClick(object sender, EventArgs e) {
			var rows = categoriesTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
				return;
			}
			var dialog = new ColorDialog();
			if (DialogResult.OK == dialog.ShowDialog()) {
				var c = dialog.Color;
				int[] indices = GetPointIndices(rows);
				foreach (var ind in indices) {
					result.pointsTable.SetEntry(ind, result.borderColorIndex, c);
				}
			}
			pointsTableView.Invalidate(true);
			histogramPanel.FillBins();
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// Each point gets the predefined color whose index is the position of its matching
		/// category row, used for both fill and border. Points that match no selected row (index
		/// -1) keep their colors.
		/// </summary>
		private void MultipleColorsButtonClick(object sender, EventArgs e) {
			var rows = categoriesTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
				return;
			}
			var indices = GetSelectionIndexPerPoint(rows);
			for (var i = 0; i < indices.Length; i++) {
				if (indices[i] < 0) {
					continue;
				}
				var c = FormUtil.GetPredefinedColor(indices[i]);
				result.pointsTable.SetEntry(i, result.fillColorIndex, c);
				result.pointsTable.SetEntry(i, result.borderColorIndex, c);
			}
			pointsTableView.Invalidate(true);
			histogramPanel.FillBins();
			histogramPanel.FillSelectedBins();
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// Returns, for each point row, the position in rows of a matching category row, or -1.
		/// With no rows, every point gets -1.
		/// </summary>
		private int[] GetSelectionIndexPerPoint(IList<int> rows) {
			var nrow = result.pointsTable.RowCount;
			if (rows.Count == 0) {
				return ArrayUtils.FillArray(-1, nrow);
			}
			var tableModel = categoriesTableView.TableModel;
			int typeInd = tableModel.GetColumnIndex("Type");
			int nameInd = tableModel.GetColumnIndex("Name");
			var types = new string[rows.Count];
			var values = new string[rows.Count];
			for (var i = 0; i < rows.Count; i++) {
				var rowInd = rows[i];
				types[i] = (string) tableModel.GetEntry(rowInd, typeInd);
				values[i] = (string) tableModel.GetEntry(rowInd, nameInd);
			}
			return GetIndicesOf(result.matrixData, types, values);
		}

		/// <summary>
		/// For each type, walks every data row and records the map index of the first of that row's
		/// values found. If a point matches under several types, the type processed last overwrites
		/// the earlier result.
		/// </summary>
		private int[] GetIndicesOf(IMatrixData data, string[] categoryNames, string[] values) {
			var map = CreateMap(categoryNames, values);
			int n = result.pointsTable.RowCount;
			var ret = ArrayUtils.FillArray(-1, n);
			foreach (var categoryName in map.Keys) {
				var categoryInd = PerseusPluginUtils.GetIndexOf(data, categoryName);
				var dict = map[categoryName];
				for (var i = 0; i < data.RowCount; i++) {
					var vals = data.GetCategoryColumnEntryAt(categoryInd, i);
					foreach (var value in vals) {
						if (dict.ContainsKey(value)) {
							ret[i] = dict[value];
							break;
						}
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// Maps type to value to the position of its first occurrence. A repeated (type, value)
		/// pair keeps the earlier index. For example, types [A,A,B] and values [x,y,z] give
		/// A:{x:0,y:1} and B:{z:2}.
		/// </summary>
		internal static Dictionary<string, Dictionary<string, int>> CreateMap(IList<string> categoryNames,
			IList<string> values) {
			var ret = new Dictionary<string, Dictionary<string, int>>();
			for (var i = 0; i < categoryNames.Count; i++) {
				if (!ret.ContainsKey(categoryNames[i])) {
					ret.Add(categoryNames[i], new Dictionary<string, int>());
				}
				if (!ret[categoryNames[i]].ContainsKey(values[i])) {
					ret[categoryNames[i]].Add(values[i], i);
				}
			}
			return ret;
		}

		/// <summary>
		/// The dialog result is not checked. On cancel, Color keeps the preset current value, so
		/// the assignment leaves the selection fill color as it was.
		/// </summary>
		private void SelectionFillColorButtonClick(object sender, EventArgs e) {
			var colorDialog = new ColorDialog
			{
				Color = result.selectionFillColor
			};
			colorDialog.ShowDialog();
			result.selectionFillColor = colorDialog.Color;
			selectionFillColorButton.BackColor = colorDialog.Color;
			colorDialog.Dispose();
			histogramPanel.Invalidate(true);
		}

		private void SelectionBorderColorButtonClick(object sender, EventArgs e) {
			var colorDialog = new ColorDialog
			{
				Color = result.selectionBorderColor
			};
			colorDialog.ShowDialog();
			result.selectionBorderColor = colorDialog.Color;
			selectionBorderColorButton.BackColor = colorDialog.Color;
			colorDialog.Dispose();
			histogramPanel.Invalidate(true);
		} 

		/// <summary>
		/// Groups point rows by their (fill, border) color pair. Both arrays are then reordered by
		/// ArrayUtils.Order on group sizes, so rowInds[i] always holds the rows drawn with
		/// colors[i]. For example, rows red/black, blue/black, red/black give two groups of sizes 2
		/// and 1.
		/// </summary>
		public Tuple<Color, Color>[] GetAllColors(out int[][] rowInds) {
			var dict = new Dictionary<Tuple<Color, Color>, List<int>>();
			for (int i = 0; i < result.pointsTable.RowCount; i++) {
				var fillColor = (Color) result.pointsTable.GetEntry(i, result.fillColorIndex);
				var borderColor = (Color) result.pointsTable.GetEntry(i, result.borderColorIndex);
				var key = new Tuple<Color, Color>(fillColor, borderColor);
				if (!dict.ContainsKey(key)) {
					dict.Add(key, new List<int>());
				}
				dict[key].Add(i);
			}
			var colors = ArrayUtils.GetKeys(dict);
			rowInds = new int[colors.Length][];
			for (int i = 0; i < rowInds.Length; i++) {
				rowInds[i] = dict[colors[i]].ToArray();
			}
			var nrows = new int[colors.Length];
			for (int i = 0; i < nrows.Length; i++) {
				nrows[i] = rowInds[i].Length;
			}
			var order = ArrayUtils.Order(nrows);
			colors = ArrayUtils.SubArray(colors, order);
			rowInds = ArrayUtils.SubArray(rowInds, order);
			return colors;
		}

		/// <summary>
		/// Index 1 is the "Selection from imputation" entry of the combo box.
		/// </summary>
		internal bool ShowImputation => selectionModeComboBox.SelectedIndex == 1;

		/// <summary>
		/// The output rows are bins, with a single numeric column "x" holding the bin x values.
		/// Each set j and each filling row i give one expression column named GetName(j)_i, filled
		/// in i-major order. For example, with 2 sets and n=3 the columns run set0_0, set1_0,
		/// set0_1, and so on. The sizes of every set are read from fillings[0].
		/// </summary>
		private void ExportToMatrixButtonClick(object sender, EventArgs e) {
			var data = (IMatrixData) result.matrixData.Clone();
			data.Clear();
			data.ExpressionColumnNames = new List<string>();
			data.ExpressionColumnDescriptions = new List<string>();
			data.NumericColumnNames = new List<string>{"x"};
			data.NumericColumnDescriptions = new List<string> {"x"};
			var nsets = result.colInds.Length;
			var fillings = new int[nsets][,];
			for (int i = 0; i < nsets; i++) {
				fillings[i] = histogramPanel.GetFillings(i);
			}
			int n = fillings[0].GetLength(0);
			int nbins = fillings[0].GetLength(1);
			var xvalues = new double[nbins];
			for (var i = 0; i < nbins; i++) {
				xvalues[i] = histogramPanel.GetXValue(i);
			}
			var expressionValues = new float[nbins, nsets*n];
			int counter = 0;
			for (int i = 0; i < n; i++) {
				for (int j = 0; j < nsets; j++) {
					var name = result.GetName(j) + "_" + i;
					data.ExpressionColumnNames.Add(name);
					data.ExpressionColumnDescriptions.Add(name);
					for (var k = 0; k < nbins; k++) {
						expressionValues[k, counter] = fillings[j][i, k];
					}
					counter++;
				}
			}
			data.ExpressionValues = expressionValues;
			data.NumericColumns.Add(xvalues);
			newMatrix.Invoke(data);
		}

		/// <summary>
		/// The query limits the value to 1 through HistCount. ShowDialog returns a nullable bool,
		/// so the count is applied only on true, but the panel repaints in every case.
		/// </summary>
		private void ColumnCountButtonClick(object sender, EventArgs e) {
			var q = new IntQueryWindow(histogramPanel.ColumnCount, 1, result.HistCount);
			var retval = q.ShowDialog();
			if (retval != null && (bool) retval) {
				histogramPanel.ColumnCount = q.Value;
			}
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// Divides the usable width among the columns. For example, width 474 with 2 columns gives
		/// floor(450/2) - 36 = 189.
		/// </summary>
		private void FitWidthButtonClick(object sender, EventArgs e) {
			histogramPanel.PlotWidth = (int)Math.Floor((double)(histogramPanel.Width - 24) / histogramPanel.ColumnCount) - 36;
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// Same as FitWidthButtonClick, using the panel's row count. For example, height 716 with 2
		/// rows gives floor(692/2) - 36 = 310.
		/// </summary>
		private void FitHeightButtonClick(object sender, EventArgs e) {
			histogramPanel.PlotHeight = (int) Math.Floor((double)(histogramPanel.Height - 24) / histogramPanel.RowCount) - 36;
			histogramPanel.Invalidate(true);
		}

		/// <summary>
		/// The components container is released only on an explicit dispose, not during
		/// finalization.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The left side of the split holds the histogram panel under its toolbar; the right side
		/// holds the Points and Categories tabs, each a table with a toolbar. The two selection
		/// color buttons get no image; their BackColor is set in the constructor instead.
		/// </summary>
		private void InitializeComponent() {
			components = new System.ComponentModel.Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(HistogramControl));
			this.splitContainer1 = new SplitContainer();
			this.histogramPanel = new PluginBasic.Histo.HistogramPanel();
			this.toolStrip1 = new ToolStrip();
			this.propertiesButton = new ToolStripButton();
			this.logButton = new ToolStripButton();
			this.columnCountButton = new ToolStripButton();
			this.fitWidthButton = new ToolStripButton();
			this.fitHeightButton = new ToolStripButton();
			this.exportToMatrixButton = new ToolStripButton();
			this.saveButton = new ToolStripButton();
			this.tabControl1 = new TabControl();
			this.tabPage1 = new TabPage();
			this.pointsTableView = new TableView();
			this.toolStrip2 = new ToolStrip();
			this.fillColorButton = new ToolStripButton();
			this.borderColorButton = new ToolStripButton();
			this.selectionFillColorButton = new ToolStripButton();
			this.selectionBorderColorButton = new ToolStripButton();
			this.selectionModeComboBox = new ToolStripComboBox();
			this.tabPage2 = new TabPage();
			this.categoriesTableView = new TableView();
			this.toolStrip3 = new ToolStrip();
			this.categoriesFillColorButton = new ToolStripButton();
			this.categoriesBorderColorButton = new ToolStripButton();
			this.multipleColorsButton = new ToolStripButton();
			((System.ComponentModel.ISupportInitialize) (this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.toolStrip2.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.toolStrip3.SuspendLayout();
			this.SuspendLayout();
			this.splitContainer1.Dock = DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			this.splitContainer1.Panel1.Controls.Add(this.histogramPanel);
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(914, 741);
			this.splitContainer1.SplitterDistance = 474;
			this.splitContainer1.TabIndex = 0;
			this.histogramPanel.Dock = DockStyle.Fill;
			this.histogramPanel.Location = new System.Drawing.Point(0, 25);
			this.histogramPanel.Name = "histogramPanel";
			this.histogramPanel.Size = new System.Drawing.Size(474, 716);
			this.histogramPanel.TabIndex = 1;
			this.histogramPanel.VisibleX = 0;
			this.histogramPanel.VisibleY = 0;
			this.toolStrip1.Items.AddRange(new ToolStripItem[] {
			this.propertiesButton,
			this.logButton,
			this.columnCountButton,
			this.fitWidthButton,
			this.fitHeightButton,
			this.exportToMatrixButton,
			this.saveButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(474, 25);
			this.toolStrip1.TabIndex = 0;
			this.toolStrip1.Text = "toolStrip1";
			this.propertiesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.propertiesButton.Image = ((System.Drawing.Image) (resources.GetObject("propertiesButton.Image")));
			this.propertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.propertiesButton.Name = "propertiesButton";
			this.propertiesButton.Size = new System.Drawing.Size(23, 22);
			this.propertiesButton.Text = "Properties";
			this.propertiesButton.Click += this.PropertiesButtonClick;
			this.logButton.CheckOnClick = true;
			this.logButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.logButton.Image = ((System.Drawing.Image) (resources.GetObject("logButton.Image")));
			this.logButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.logButton.Name = "logButton";
			this.logButton.Size = new System.Drawing.Size(23, 22);
			this.logButton.Text = "Logarithmic";
			this.logButton.Click += this.LogarithmicButtonClick;
			this.columnCountButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.columnCountButton.Image = ((System.Drawing.Image) (resources.GetObject("columnCountButton.Image")));
			this.columnCountButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnCountButton.Name = "columnCountButton";
			this.columnCountButton.Size = new System.Drawing.Size(23, 22);
			this.columnCountButton.Text = "Number of columns";
			this.columnCountButton.Click += this.ColumnCountButtonClick;
			this.fitWidthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.fitWidthButton.Image = ((System.Drawing.Image) (resources.GetObject("fitWidthButton.Image")));
			this.fitWidthButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fitWidthButton.Name = "fitWidthButton";
			this.fitWidthButton.Size = new System.Drawing.Size(23, 22);
			this.fitWidthButton.Text = "Fit width";
			this.fitWidthButton.Click += this.FitWidthButtonClick;
			this.fitHeightButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.fitHeightButton.Image = ((System.Drawing.Image) (resources.GetObject("fitHeightButton.Image")));
			this.fitHeightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fitHeightButton.Name = "fitHeightButton";
			this.fitHeightButton.Size = new System.Drawing.Size(23, 22);
			this.fitHeightButton.Text = "Fit height";
			this.fitHeightButton.Click += this.FitHeightButtonClick;
			this.exportToMatrixButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.exportToMatrixButton.Image = ((System.Drawing.Image) (resources.GetObject("exportToMatrixButton.Image")));
			this.exportToMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportToMatrixButton.Name = "exportToMatrixButton";
			this.exportToMatrixButton.Size = new System.Drawing.Size(23, 22);
			this.exportToMatrixButton.Text = "Export to matrix";
			this.exportToMatrixButton.Click += this.ExportToMatrixButtonClick;
			this.saveButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.saveButton.Image = ((System.Drawing.Image) (resources.GetObject("saveButton.Image")));
			this.saveButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveButton.Name = "saveButton";
			this.saveButton.Size = new System.Drawing.Size(23, 22);
			this.saveButton.Text = "Export image";
			this.saveButton.Click += this.SaveButtonClick;
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(436, 741);
			this.tabControl1.TabIndex = 1;
			this.tabPage1.Controls.Add(this.pointsTableView);
			this.tabPage1.Controls.Add(this.toolStrip2);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Margin = new Padding(0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(428, 715);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Points";
			this.tabPage1.UseVisualStyleBackColor = true;
			this.pointsTableView.ColumnFooterHeight = 0;
			this.pointsTableView.ColumnHeaderHeight = 47;
			this.pointsTableView.Dock = DockStyle.Fill;
			this.pointsTableView.HasHelp = true;
			this.pointsTableView.Location = new System.Drawing.Point(0, 25);
			this.pointsTableView.MultiSelect = true;
			this.pointsTableView.Name = "pointsTableView";
			this.pointsTableView.RowFooterWidth = 0;
			this.pointsTableView.RowHeaderWidth = 70;
			this.pointsTableView.Size = new System.Drawing.Size(428, 690);
			this.pointsTableView.Sortable = true;
			this.pointsTableView.TabIndex = 0;
			this.pointsTableView.TableModel = null;
			this.pointsTableView.VisibleX = 0;
			this.pointsTableView.VisibleY = 0;
			this.toolStrip2.Items.AddRange(new ToolStripItem[] {
			this.fillColorButton,
			this.borderColorButton,
			this.selectionFillColorButton,
			this.selectionBorderColorButton,
			this.selectionModeComboBox});
			this.toolStrip2.Location = new System.Drawing.Point(0, 0);
			this.toolStrip2.Name = "toolStrip2";
			this.toolStrip2.Size = new System.Drawing.Size(428, 25);
			this.toolStrip2.TabIndex = 1;
			this.toolStrip2.Text = "toolStrip2";
			this.fillColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.fillColorButton.Image = ((System.Drawing.Image) (resources.GetObject("fillColorButton.Image")));
			this.fillColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fillColorButton.Name = "fillColorButton";
			this.fillColorButton.Size = new System.Drawing.Size(23, 22);
			this.fillColorButton.Text = "Fill color";
			this.fillColorButton.Click += this.FillColorButtonClick;
			this.borderColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.borderColorButton.Image = ((System.Drawing.Image) (resources.GetObject("borderColorButton.Image")));
			this.borderColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.borderColorButton.Name = "borderColorButton";
			this.borderColorButton.Size = new System.Drawing.Size(23, 22);
			this.borderColorButton.Text = "Border color";
			this.borderColorButton.Click += this.BorderColorButtonClick;
			this.selectionFillColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.selectionFillColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.selectionFillColorButton.Name = "selectionFillColorButton";
			this.selectionFillColorButton.Size = new System.Drawing.Size(23, 22);
			this.selectionFillColorButton.Text = "Selection fill color";
			this.selectionFillColorButton.Click += this.SelectionFillColorButtonClick;
			this.selectionBorderColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.selectionBorderColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.selectionBorderColorButton.Name = "selectionBorderColorButton";
			this.selectionBorderColorButton.Size = new System.Drawing.Size(23, 22);
			this.selectionBorderColorButton.Text = "Selection border color";
			this.selectionBorderColorButton.Click += this.SelectionBorderColorButtonClick;
			this.selectionModeComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			this.selectionModeComboBox.Items.AddRange(new object[] {
			"Selection from table",
			"Selection from imputation"});
			this.selectionModeComboBox.Name = "selectionModeComboBox";
			this.selectionModeComboBox.Size = new System.Drawing.Size(165, 25);
			this.tabPage2.Controls.Add(this.categoriesTableView);
			this.tabPage2.Controls.Add(this.toolStrip3);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Margin = new Padding(0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(428, 715);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Categories";
			this.tabPage2.UseVisualStyleBackColor = true;
			this.categoriesTableView.ColumnFooterHeight = 0;
			this.categoriesTableView.ColumnHeaderHeight = 47;
			this.categoriesTableView.Dock = DockStyle.Fill;
			this.categoriesTableView.HasHelp = true;
			this.categoriesTableView.Location = new System.Drawing.Point(0, 25);
			this.categoriesTableView.MultiSelect = true;
			this.categoriesTableView.Name = "categoriesTableView";
			this.categoriesTableView.RowFooterWidth = 0;
			this.categoriesTableView.RowHeaderWidth = 70;
			this.categoriesTableView.Size = new System.Drawing.Size(428, 690);
			this.categoriesTableView.Sortable = true;
			this.categoriesTableView.TabIndex = 0;
			this.categoriesTableView.TableModel = null;
			this.categoriesTableView.VisibleX = 0;
			this.categoriesTableView.VisibleY = 0;
			this.toolStrip3.Items.AddRange(new ToolStripItem[] {
			this.categoriesFillColorButton,
			this.categoriesBorderColorButton,
			this.multipleColorsButton});
			this.toolStrip3.Location = new System.Drawing.Point(0, 0);
			this.toolStrip3.Name = "toolStrip3";
			this.toolStrip3.Size = new System.Drawing.Size(428, 25);
			this.toolStrip3.TabIndex = 1;
			this.toolStrip3.Text = "toolStrip3";
			this.categoriesFillColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.categoriesFillColorButton.Image = ((System.Drawing.Image) (resources.GetObject("categoriesFillColorButton.Image")));
			this.categoriesFillColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.categoriesFillColorButton.Name = "categoriesFillColorButton";
			this.categoriesFillColorButton.Size = new System.Drawing.Size(23, 22);
			this.categoriesFillColorButton.Text = "FIll color";
			this.categoriesFillColorButton.Click += this.CategoriesFillColorButtonClick;
			this.categoriesBorderColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.categoriesBorderColorButton.Image = ((System.Drawing.Image) (resources.GetObject("categoriesBorderColorButton.Image")));
			this.categoriesBorderColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.categoriesBorderColorButton.Name = "categoriesBorderColorButton";
			this.categoriesBorderColorButton.Size = new System.Drawing.Size(23, 22);
			this.categoriesBorderColorButton.Text = "Border color";
			this.categoriesBorderColorButton.Click += this.CategoriesBorderColorButtonClick;
			this.multipleColorsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.multipleColorsButton.Image = ((System.Drawing.Image) (resources.GetObject("multipleColorsButton.Image")));
			this.multipleColorsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.multipleColorsButton.Name = "multipleColorsButton";
			this.multipleColorsButton.Size = new System.Drawing.Size(23, 22);
			this.multipleColorsButton.Text = "Multiple colors";
			this.multipleColorsButton.Click += this.MultipleColorsButtonClick;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "HistogramControl";
			this.Size = new System.Drawing.Size(914, 741);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize) (this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			this.toolStrip2.ResumeLayout(false);
			this.toolStrip2.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			this.tabPage2.PerformLayout();
			this.toolStrip3.ResumeLayout(false);
			this.toolStrip3.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
