/*
 * Shows a grid of scatter plots, one cell for each pairing of an entry in result.rows with an
 * entry in result.cols, beside tables of points, categories, plots and lines, and a single detail
 * scatter plot. The constructor builds the designer controls, then the grid panel and its axes. It
 * then computes each data column's value range into the shared result object and wires the table
 * and plot selection events. Point selection is kept in step between the detail plot, the points
 * table and the grid panel, and selecting categories selects their points. Symbol color and size
 * live in result.pointsTable, so every edit button writes there and then invalidates all views.
 * Line equations stored in result are drawn into both the grid panel and the detail plot through
 * DrawFunctions.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.Forms.Axis;
using BaseLib.Forms.Base;
using BaseLib.Forms.Scatter;
using BaseLib.Forms.Table;
using BaseLib.Graphic;
using BaseLib.Query;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusPluginLib.Utils;
using PluginBasic.Scatter;
using Utils.Num.Calc;
using Utils.Num.Corr;

namespace PluginBasic.ScatterMulti {
	/// <summary>
	/// Holds little state of its own beyond the axis arrays and the panel; plot sizes, data ranges,
	/// symbol settings and equations are all read from and written to result, which the grid panel
	/// is also given.
	/// </summary>
	public class MultiScatterControlWf : UserControl {
		/// <summary>
		/// Pixel width of the left axis strip and height of the bottom axis strip. It is added once
		/// to every panel size and subtracted in the fit-to-width and fit-to-height sums.
		/// </summary>
		internal const int axisSize = 36;

	    /// <summary>
	    /// One axis per entry of result.rows, indexed by position in that array rather than by data
	    /// column index; they are created as left-side, reversed axes.
	    /// </summary>
	    internal NumericAxisView[] rowAxis;
	    internal NumericAxisView[] colAxis;

		private MultiScatterPanel multiScatterPanel;

	    /// <summary>
	    /// Supplies the point labels shown in the detail plot; UpdateLabels changes which column it
	    /// names rows by.
	    /// </summary>
	    internal readonly RowNameInfo rowNameInfo;
	    internal readonly MultiScatterResult result;

		private Panel panel1;
		private SplitContainer splitContainer1;
		private ToolStrip toolStrip1;
		private ToolStripButton fitWidthButton;
		private ToolStripButton fitHeightButton;
		private ToolStripButton zoomInButton;
		private ToolStripButton zoomOutButton;
		private TableView categoriesTableView;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private TabPage tabPage2;
		private TableView pointsTableView;
		private ToolStrip toolStrip2;
		private ToolStrip toolStrip3;
		private ToolStripButton changeColorPointsButton;
		private ToolStripButton changeSizePointsButton;
		private ToolStripButton changeColorCategoriesButton;
		private ToolStripButton changeSizeCategoriesButton;
		private SplitContainer splitContainer2;
		private ScatterPlot scatterPlot1;
		private ToolStripButton exportImageButton;
		private ToolStripButton multipleColorsButton;
		private TabPage tabPage3;
		private TableView plotsTableView;
		private TabPage tabPage4;
		private TableView equationsTableView;
		private ToolStrip toolStrip4;
		private ToolStripComboBox correlationComboBox;
		private ToolStripButton newEquationButton;
		private ToolStripButton deleteEquationButton;
		private ToolStripButton equationPropertiesButton;
		private ToolStripButton equalRangesButton;
		private IContainer components = null;

	    /// <summary>
	    /// Order matters here: InitializeComponent must run first because InitializeComponent2 adds
	    /// the grid to panel1. Both result and rowNameInfo are assigned before the grid is built.
	    /// CalcDataRanges must precede SetRanges, since GetPlotMin and GetPlotMax read
	    /// result.dataMin and result.dataMax.
	    /// </summary>
	    public MultiScatterControlWf(MultiScatterResult result) {
			InitializeComponent();
			this.result = result;
			rowNameInfo = new RowNameInfo(result.mdata);
			InitializeComponent2();
			// Rows and cols may name the same data column, so duplicates are removed here;
			// CalcDataRanges fills dictionaries with Add, which throws on a repeated key.
			CalcDataRanges(ArrayUtils.UniqueValues(ArrayUtils.Concat(result.rows, result.cols)));
			SetRanges();
			plotsTableView.TableModel = result.plotsTable;
			plotsTableView.SelectionChanged += PlotsTableViewOnSelectionChanged;
			pointsTableView.TableModel = result.pointsTable;
			pointsTableView.SelectionChanged += PointsTableViewOnSelectionChanged;
			categoriesTableView.TableModel = result.catTable;
			categoriesTableView.SelectionChanged += CategoriesTableViewOnSelectionChanged;
			scatterPlot1.XLabel = "";
			scatterPlot1.YLabel = "";
			scatterPlot1.SelectionChanged += PlotDataSelectionChanged;
			scatterPlot1.InitScatterPlotData();
			// The detail plot takes colors from the points table but uses GetSymbolProperties2, so
			// per-point sizes from the size column do not affect it.
			scatterPlot1.GetPointProperties = GetSymbolProperties2;
			scatterPlot1.SetLabels(rowNameInfo.GetRowNames());
			scatterPlot1.SetLabelOptions(ArrayUtils.Concat(result.mdata.StringColumnNames, result.mdata.CategoryColumnNames), UpdateLabels);
			scatterPlot1.SelectionColor = Color.DarkOrange;
			scatterPlot1.DrawFunctions = DrawFunctions;
			// The same delegate is handed to the detail plot and the grid panel, so every equation
			// line appears in both.
			multiScatterPanel.drawFunctions = DrawFunctions;
			// "<None>" takes index 0, which makes DrawCorrelationIndex -1 for it and 0..n-1 for
			// the entries of CorrelationFormula.allNames.
			correlationComboBox.Items.Add("<None>");
			correlationComboBox.Items.AddRange(CorrelationFormula.allNames);
			correlationComboBox.SelectedIndex = 0;
			correlationComboBox.SelectedIndexChanged += CorrelationComboBoxSelectedIndexChanged;

			equationsTableView.TableModel = result.equationsTable;
			// Delete and Properties act only on the first selected row, so single selection keeps
			// that choice unambiguous.
			equationsTableView.MultiSelect = false;
		}

		/// <summary>
		/// Draws every equation held in result, using the coordinate converters supplied by
		/// whichever view is painting. Without properties the defaults are a black, solid line of
		/// width 1. A width of 0 skips the equation. The inverse branch passes viewToModelY to
		/// DrawFunctionInverse, while the normal branch passes viewToModelX to DrawFunction.
		/// </summary>
		private void DrawFunctions(IGraphics g, int width, int height, Func<double, int, int> modelToViewX, Func<double, int, int> modelToViewY, Func<int, int, double> viewToModelX, Func<int, int, double> viewToModelY) {
			for (int i = 0; i < result.GetEquationCount(); i++) {
				Function function = result.GetEquation(i);
				EquationProperties properties = result.GetEquationProperties(i);
				int lineWidth = 1;
				Color lineColor = Color.Black;
				System.Drawing.Drawing2D.DashStyle lineDashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
				if (properties != null) {
					lineWidth = properties.LineWidth;
					lineColor = properties.LineColor;
					lineDashStyle = properties.LineDashStyle;
				}
				if (lineWidth == 0) {
					continue;
				}
                bool inverse = properties.Inverse;
				if (inverse) {
                    function.DrawFunctionInverse(g, width, height, lineColor, lineWidth, lineDashStyle, properties.MinX,
					properties.MaxX, modelToViewX, modelToViewY, viewToModelY);
				} else {
				    function.DrawFunction(g, width, height, lineColor, lineWidth, lineDashStyle, properties.MinX,
				        properties.MaxX, modelToViewX, modelToViewY, viewToModelX);
				}
			}
		}

	    /// <summary>
	    /// The index is a data column index (the key used by CalcDataRanges), not an axis position.
	    /// With equal ranges on, every axis shares the overall minimum.
	    /// </summary>
	    internal double GetPlotMin(int ind) {
			return EqualRanges ? result.totalDataMin : result.dataMin[ind];
		}

		internal double GetPlotMax(int ind) {
			return EqualRanges ? result.totalDataMax : result.dataMax[ind];
		}

		private bool EqualRanges {
			get { return equalRangesButton.Checked; }
		}
	    private void CorrelationComboBoxSelectedIndexChanged(object sender, EventArgs e) {
			Invalidate(true);
		}

		/// <summary>
		/// Is -1 while "&lt;None&gt;" is selected; ShowCorrelation tests for that.
		/// </summary>
		internal int DrawCorrelationIndex {
			get { return correlationComboBox.SelectedIndex - 1; }
		}

		public bool ShowCorrelation {
			get { return DrawCorrelationIndex >= 0; }
		}

		/// <summary>
		/// Callback registered through SetLabelOptions. The index is passed unchanged to
		/// rowNameInfo, and the labels are reapplied only once the detail plot exists.
		/// </summary>
		private void UpdateLabels(int index) {
			if (result == null) {
				return;
			}
			if (result.mdata == null) {
				return;
			}

			rowNameInfo.NameColumnIndex = index;
			if (scatterPlot1 == null) {
				return;
			}
			scatterPlot1.SetLabels(rowNameInfo.GetRowNames());
		}

		/// <summary>
		/// Selection made in the detail plot is pushed to the points table, which also scrolls to
		/// it, and to the grid panel. The panel's selection plots are then redrawn.
		/// </summary>
		private void PlotDataSelectionChanged(object sender, EventArgs e) {
			pointsTableView.SetSelectedRowsAndMove(scatterPlot1.Selection);
			SetSelection(scatterPlot1.Selection);
			multiScatterPanel.InvalidateSelectionPlots();
			Invalidate(true);
		}

		/// <summary>
		/// Reads the point's color and size from the points table, whereas GetSymbolProperties2
		/// reads only the color and uses a fixed size of 7.
		/// </summary>
		internal SymbolProperties GetSymbolProperties(int index) {
			Color c = (Color) result.pointsTable.GetEntry(index, result.colorIndex);
			int size = (int) result.pointsTable.GetEntry(index, result.sizeIndex);
			return new SymbolProperties(c, size, 7);
		}

		internal SymbolProperties GetSymbolProperties2(int index) {
			Color c = (Color)result.pointsTable.GetEntry(index, result.colorIndex);
			return new SymbolProperties(c, 7, 1);
		}

		/// <summary>
		/// Mirror of PlotDataSelectionChanged: table selection is pushed to the detail plot and the
		/// grid panel.
		/// </summary>
		private void PointsTableViewOnSelectionChanged(object sender, EventArgs e) {
			int[] indices = pointsTableView.GetSelectedRows();
			scatterPlot1.Selection = indices;
			SetSelection(indices);
			multiScatterPanel.InvalidateSelectionPlots();
			Invalidate(true);
		}

		/// <summary>
		/// The detail plot is repainted, then SelectPlot reloads it from the plots table selection.
		/// </summary>
		private void PlotsTableViewOnSelectionChanged(object sender, EventArgs e) {
			scatterPlot1.Invalidate(true);
			SelectPlot();
		}

		/// <summary>
		/// Selecting categories selects in the points table the sorted union of their points.
		/// </summary>
		private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e) {
			int[] rows = categoriesTableView.GetSelectedRows();
			pointsTableView.SetSelectedRows(GetPointIndices(rows));
		}

		private void SetSelection(int[] indices) {
			multiScatterPanel.Selection = indices;
		}

		/// <summary>
		/// Resets both the total and zoom limits of every axis, so toggling equal ranges discards
		/// any zoom. Example: for a column with range [0, 10] and an overall range of [-2, 15], the
		/// axis shows 0..10, or -2..15 once equal ranges is on.
		/// </summary>
		private void SetRanges() {
			for (int i = 0; i < result.rows.Length; i++) {
				int ind = result.rows[i];
				rowAxis[i].TotalMin = GetPlotMin(ind);
				rowAxis[i].ZoomMin = GetPlotMin(ind);
				rowAxis[i].TotalMax = GetPlotMax(ind);
				rowAxis[i].ZoomMax = GetPlotMax(ind);
			}
			for (int i = 0; i < result.cols.Length; i++)
			{
				int ind = result.cols[i];
				colAxis[i].TotalMin = GetPlotMin(ind);
				colAxis[i].ZoomMin = GetPlotMin(ind);
				colAxis[i].TotalMax = GetPlotMax(ind);
				colAxis[i].ZoomMax = GetPlotMax(ind);
			}
		}

		/// <summary>
		/// Indices below ExpressionColumnCount are expression columns; larger ones are numerical
		/// columns offset by that count. With 5 expression columns, index 7 reads numerical column
		/// 2. The totals start at MaxValue and MinValue so the first column sets them; with no
		/// indices they keep those values.
		/// </summary>
		private void CalcDataRanges(IEnumerable<int> inds) {
			result.dataMin = new Dictionary<int, double>();
			result.dataMax = new Dictionary<int, double>();
			result.totalDataMin = double.MaxValue;
			result.totalDataMax = double.MinValue;
			foreach (int ind in inds) {
			    double min;
			    double max;
				if (ind < result.mdata.ExpressionColumnCount) {
					result.GetExpressionMinMax(ind, out min, out max);
				} else {
					result.GetNumericalMinMax(ind - result.mdata.ExpressionColumnCount, out min, out max);
				}
				if (min < result.totalDataMin) {
					result.totalDataMin = min;
				}
				if (max > result.totalDataMax) {
					result.totalDataMax = max;
				}
				result.dataMin.Add(ind, min);
				result.dataMax.Add(ind, max);
			}
		}

		/// <summary>
		/// Builds the grid panel with an axis-wide left header and bottom footer. The panel is
		/// sized to axisSize plus plotSize per plot: 3 columns at plotSize 200 give 636 pixels of
		/// width. The axes are only stored in the arrays here and are not added to any Controls
		/// collection.
		/// </summary>
		private void InitializeComponent2() {
			int rowCount = result.rows.Length;
			int colCount = result.cols.Length;
			rowAxis = new NumericAxisView[rowCount];
			colAxis = new NumericAxisView[colCount];
				multiScatterPanel = new MultiScatterPanel() {
					Result = result,
					ColumnHeaderHeight = 0,
					ColumnFooterHeight = axisSize,
					RowHeaderWidth = axisSize,
					RowFooterWidth = 0,
					MultiScatterControl = this,
				};
			multiScatterPanel.SuspendLayout();
			panel1.Controls.Add(multiScatterPanel);
			// tablePanel
			multiScatterPanel.BackColor = Color.White;
			multiScatterPanel.Dock = DockStyle.Fill;
			for (int i = 0; i < rowCount; i++) {
				NumericAxisView axis = CreateAxis(i, false);
				rowAxis[i] = axis;
			}
			for (int i = 0; i < colCount; i++) {
				NumericAxisView axis = CreateAxis(i, true);
				colAxis[i] = axis;
			}
			multiScatterPanel.Location = new Point(3, 3);
			multiScatterPanel.Name = "tablePanel";
			multiScatterPanel.Size = new Size(axisSize + colCount * result.plotSize, axisSize + rowCount * result.plotSize);
			multiScatterPanel.TabIndex = 1;
			multiScatterPanel.ResumeLayout(false);
		}

		/// <summary>
		/// Maps a grid cell to its plots table row through result.rectToTable; the dictionary
		/// indexer throws if that cell has no entry. The check is on the model row, so sorting the
		/// view does not change it.
		/// </summary>
		internal bool IsSelected(int row, int col) {
			int tableRow = result.rectToTable[new Tuple<int, int>(row, col)];
			return plotsTableView.ModelRowIsSelected(tableRow);
		}

		internal TableView PlotsTableView {
			get { return plotsTableView; }
		}

		private NumericAxisView CreateAxis(int i, bool isColumn) {
			NumericAxisView axis = new NumericAxisView() {
				BackColor = Color.White,
				ForeColor = Color.Black,
				Text = isColumn ? result.GetColName(i) : result.GetRowName(i),
				Positioning = isColumn ? AxisPositioning.Bottom : AxisPositioning.Left,
				Reverse = !isColumn,
			};
			return axis;
		}

		/// <summary>
		/// The detail plot shows a plot only when exactly one plots-table row is selected; none or
		/// several clear it. "Row index" and "Column index" are 1-based, so a Row index of 2 means
		/// result.rows[1], whose value then picks the data matrix row used for Y.
		/// </summary>
		internal void SelectPlot() {
			Invalidate(true);
			int[] rows = plotsTableView.GetSelectedRows();
			if (rows.Length != 1) {
				scatterPlot1.YLabel = "";
				scatterPlot1.XLabel = "";
				scatterPlot1.YValues = null;
				scatterPlot1.XValues = null;
				scatterPlot1.InitScatterPlotData();
				return;
			}
			int r = rows[0];
			DataRow2 row = result.plotsTable.GetRow(r);
			int rowInd = (int) row["Row index"] - 1;
			int colInd = (int) row["Column index"] - 1;
			scatterPlot1.YLabel = result.GetRowName(rowInd);
			scatterPlot1.XLabel = result.GetColName(colInd);
			scatterPlot1.YValues = new ScatterPlotValues(
			    ArrayUtils.ToDoubles(result.dataMatrix[result.rows[rowInd]]));
			scatterPlot1.XValues = new ScatterPlotValues(
			    ArrayUtils.ToDoubles(result.dataMatrix[result.cols[colInd]]));
			scatterPlot1.InitScatterPlotData();
		}

		/// <summary>
		/// Marks the grid plots for redraw, then resizes the panel with the same formula used in
		/// InitializeComponent2.
		/// </summary>
		private void SetSize() {
			multiScatterPanel.InvalidatePlots();
			multiScatterPanel.SuspendLayout();
			multiScatterPanel.Size = new Size(axisSize + result.cols.Length * result.plotSize, axisSize + result.rows.Length * result.plotSize);
			multiScatterPanel.ResumeLayout();
		}

		private void FitWidthButtonClick(object sender, EventArgs e) {
			// Divides the panel width, minus the axis and a 24-pixel margin, among the columns.
			// Example: width 700 and 4 columns give floor(640 / 4) = 160.
			result.plotSize = (int) Math.Floor((double) (panel1.Width - axisSize - 24)/result.cols.Length);
			SetSize();
		}

		private void FitHeightButtonClick(object sender, EventArgs e) {
			result.plotSize = (int) Math.Floor((double) (panel1.Height - axisSize - 24)/result.rows.Length);
			SetSize();
		}

		private void ZoomInButtonClick(object sender, EventArgs e) {
			// Grows by 20% but by at least one pixel, so small sizes still grow: 4 gives (int)4.8
			// = 4, and the Max lifts it to 5.
			result.plotSize = Math.Max((int) (result.plotSize*1.2), result.plotSize + 1);
			SetSize();
		}

		private void ZoomOutButtonClick(object sender, EventArgs e) {
			// Shrinks by 20% with a floor of 1: size 1 gives (int)0.8 = 0, which is lifted back to
			// 1.
			result.plotSize = Math.Max(1, (int) (result.plotSize*0.8));
			SetSize();
		}

		/// <summary>
		/// Resolves category table rows to point indices by their "Type" and "Name" entries. One
		/// row returns GetIndicesOf's array directly. Several rows are merged through a set, so a
		/// point in two categories appears once, and then sorted. No rows gives an empty array.
		/// </summary>
		private int[] GetPointIndices(IList<int> rows) {
            if (rows.Count == 0) 
            {
                return new int[0];
            }
            if (rows.Count == 1)
            {
                int index = rows[0];
                ITableModel model = categoriesTableView.TableModel;
                string type = (string) model.GetEntry(index, model.GetColumnIndex("Type"));
                string name = (string) model.GetEntry(index, model.GetColumnIndex("Name"));
                return PerseusPluginUtils.GetIndicesOf(result.mdata, type, name);
            }
            
			HashSet<int> set = new HashSet<int>();
			foreach (int index in rows) {
				ITableModel model = categoriesTableView.TableModel;
                string type = (string)model.GetEntry(index, model.GetColumnIndex("Type"));
                string name = (string)model.GetEntry(index, model.GetColumnIndex("Name"));
                int[] indices = PerseusPluginUtils.GetIndicesOf(result.mdata, type, name);
				foreach (int i in indices) {
					set.Add(i);
				}
			}

			int[] pointIndices = ArrayUtils.ToArray(set);
			Array.Sort(pointIndices);
			return pointIndices;
		}

		/// <summary>
		/// The views are invalidated even when the color dialog is cancelled; the table is changed
		/// only on OK.
		/// </summary>
		private void ChangeColorPointsButtonClick(object sender, EventArgs e) {
			int[] rows = pointsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
			} else {
				ColorDialog dialog = new ColorDialog();
				if (dialog.ShowDialog(ParentForm) == DialogResult.OK) {
					Color c = dialog.Color;
					foreach (int index in rows) {
						result.pointsTable.SetEntry(index, result.colorIndex, c);
					}
				}
				pointsTableView.Invalidate(true);
				multiScatterPanel.InvalidatePlots();
				scatterPlot1.InvalidateData();
				Invalidate(true);
			}
		}

		private void ChangeSizePointsButtonClick(object sender, EventArgs e) {
			int[] rows = pointsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
			} else {
				IntQueryWindow window = new IntQueryWindow(2, 0, 100);
				// ShowDialog here returns a nullable bool, so only an explicit true accepts the
				// value.
				if (window.ShowDialog() == true) {
					int size = window.Value;
					foreach (int index in rows) {
						result.pointsTable.SetEntry(index, result.sizeIndex, size);
					}
				}
				pointsTableView.Invalidate(true);
				multiScatterPanel.InvalidatePlots();
				scatterPlot1.InvalidateData();
				Invalidate(true);
			}
		}

		private void ChangeColorCategoriesButtonClick(object sender, EventArgs e) {
			int[] rows = categoriesTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
			} else {
				ColorDialog dialog = new ColorDialog();
				if (dialog.ShowDialog() == DialogResult.OK) {
					Color c = dialog.Color;
				    // Point indices are resolved only after the dialog is accepted.
				    int[] inds = GetPointIndices(rows);
					foreach (int index in inds) {
						result.pointsTable.SetEntry(index, result.colorIndex, c);
					}
				}
				pointsTableView.Invalidate(true);
				multiScatterPanel.InvalidatePlots();
				scatterPlot1.InvalidateData();
				Invalidate(true);
			}
		}

		private void ChangeSizeCategoriesButtonClick(object sender, EventArgs e) {
			int[] rows = categoriesTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select some rows.");
			} else {
				IntQueryWindow window = new IntQueryWindow(2, 0, 100);
				if (window.ShowDialog() == true) {
					int size = window.Value;
				    int[] inds = GetPointIndices(rows);
					foreach (int index in inds) {
						result.pointsTable.SetEntry(index, result.sizeIndex, size);
					}
				}
				pointsTableView.Invalidate(true);
				multiScatterPanel.InvalidatePlots();
				scatterPlot1.InvalidateData();
				Invalidate(true);
			}
		}

		private void ExportImageButtonClick(object sender, EventArgs e) {
			Printing.PrintFullSize(multiScatterPanel, "MultiScatter");
		}

		/// <summary>
		/// Gives each selected category one predefined color, in the order from
		/// GetPointIndexGroups, so the largest category gets color 0. A point in several categories
		/// keeps the color of the last group written, which is the smaller one.
		/// </summary>
		private void MultipleColorsButtonClick(object sender, EventArgs e) {
			int[] rows = categoriesTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
            }
            else {
                int[][] inds = GetPointIndexGroups(rows);
                for (int i = 0; i < inds.Length; i++) {
                    int[] group = inds[i];
                    Color color = FormUtil.GetPredefinedColor(i);
                    foreach (int index in group) {
                        result.pointsTable.SetEntry(index, result.colorIndex, color);
                    }
                }
                pointsTableView.Invalidate(true);
                multiScatterPanel.InvalidatePlots();
                scatterPlot1.InvalidateData();
            }
		}

        /// <summary>
        /// Unlike GetPointIndices, this keeps one index array per category without merging. Groups
        /// are ordered by descending size by sorting negated lengths ascending. Example: lengths 3,
        /// 10, 5 negate to -3, -10, -5, and their order 1, 2, 0 puts the 10-point group first.
        /// </summary>
        private int[][] GetPointIndexGroups(IList<int> rows) {
            if (rows.Count == 0) 
            {
                return new int[0][];
            }
            ITableModel model = categoriesTableView.TableModel;
            if (rows.Count == 1)
            {
                int index = rows[0];
                string type = (string)model.GetEntry(index, model.GetColumnIndex("Type"));
                string name = (string)model.GetEntry(index, model.GetColumnIndex("Name"));
                return new[]{PerseusPluginUtils.GetIndicesOf(result.mdata, type, name)};
            }

            int[][] groups = new int[rows.Count][];
            for (int i = 0; i < rows.Count; i++) {
                int index = rows[i];
                string type = (string)model.GetEntry(index, model.GetColumnIndex("Type"));
                string name = (string)model.GetEntry(index, model.GetColumnIndex("Name"));
                int[] inds = PerseusPluginUtils.GetIndicesOf(result.mdata, type, name);
                groups[i] = inds;
            }

            int[] negativeLengths = new int[groups.Length];
            for (int i = 0; i < negativeLengths.Length; i++) {
                negativeLengths[i] = -groups[i].Length;
            }
            int[] order = ArrayUtils.Order(negativeLengths);
            return ArrayUtils.SubArray(groups, order);
        }

	    /// <summary>
	    /// After adding, the last view row is selected and every view that draws equations is
	    /// repainted.
	    /// </summary>
	    private void NewEquationButtonClick(object sender, EventArgs e) {
			result.AddEquation();
			equationsTableView.SetSelectedRows(new []{equationsTableView.RowCount - 1});
			equationsTableView.Invalidate(true);
			multiScatterPanel.Invalidate(true);
			scatterPlot1.Invalidate(true);
		}

		/// <summary>
		/// Only the first selected row is deleted, and its view row index is passed to
		/// DeleteEquation as-is.
		/// </summary>
		private void DeleteEquationButtonClick(object sender, EventArgs e) {
			if (equationsTableView.RowCount < 1) {
				return;
			}
			int[] rows = equationsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select a row.");
			} else {
				int index = rows[0];
				result.DeleteEquation(index);
				equationsTableView.Invalidate(true);
				multiScatterPanel.Invalidate(true);
				scatterPlot1.Invalidate(true);
			}
		}

		/// <summary>
		/// Loads the six stored settings of the selected row into the dialog. On OK the equation
		/// text is parsed with x as its variable. The name and function are replaced only when
		/// parsing reports no message; otherwise the message is shown and the old equation stays.
		/// The color, width, style and x range are written back in either case.
		/// </summary>
		private void EquationPropertiesButtonClick(object sender, EventArgs e) {
			int[] rows = equationsTableView.GetSelectedRows();
			if (rows.Length == 0) {
				MessageBox.Show("Please select a row.");
			} else {
				int row = rows[0];
				string name = (string) result.equationsTable.GetEntry(row, result.equationNameIndex);
				Color lineColor = (Color) result.equationsTable.GetEntry(row, result.equationColorIndex);
				int lineWidth = (int) result.equationsTable.GetEntry(row, result.equationWidthIndex);
				int style = (int) result.equationsTable.GetEntry(row, result.equationStyleIndex);
				double minX = (double) result.equationsTable.GetEntry(row, result.equationMinXIndex);
				double maxX = (double) result.equationsTable.GetEntry(row, result.equationMaxXIndex);
                EquationPropertiesForm form = new EquationPropertiesForm(name, lineColor, lineWidth, style, minX, maxX, false, false);
				if (form.ShowDialog() == DialogResult.OK) {
					string s = form.Equation;
					string message;
                    Function parsed = Function.CreateFromString(s, "x", out message);
                    if (message == null) {
						result.equationsTable.SetEntry(row, result.equationNameIndex, s);
						result.SetEquation(parsed, row);
					} else {
						MessageBox.Show(message);
					}
                    result.equationsTable.SetEntry(row, result.equationColorIndex, form.LineColor);
                    result.equationsTable.SetEntry(row, result.equationWidthIndex, form.LineWidth);
                    result.equationsTable.SetEntry(row, result.equationStyleIndex, form.LineStyle);
                    result.equationsTable.SetEntry(row, result.equationMinXIndex, form.MinX);
                    result.equationsTable.SetEntry(row, result.equationMaxXIndex, form.MaxX);
				}
				equationsTableView.Invalidate(true);
				multiScatterPanel.Invalidate(true);
				scatterPlot1.Invalidate(true);
			}
		}

		/// <summary>
		/// CheckOnClick has already toggled Checked when Click fires, so SetRanges sees the new
		/// EqualRanges state.
		/// </summary>
		private void EqualRangesButtonClick(object sender, EventArgs e) {
			SetRanges();
			multiScatterPanel.Invalidate(true);
		}

		/// <summary>
		/// Only components is disposed here; child controls are disposed by the base class.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && components != null) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Designer layout of toolbars, tabs, tables and the detail plot. Its plot labels and red
		/// selection color are overwritten in the constructor.
		/// </summary>
		private void InitializeComponent() {
			components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager(typeof(MultiScatterControlWf));
			splitContainer1 = new SplitContainer();
			panel1 = new Panel();
			toolStrip1 = new ToolStrip();
			fitWidthButton = new ToolStripButton();
			fitHeightButton = new ToolStripButton();
			zoomInButton = new ToolStripButton();
			zoomOutButton = new ToolStripButton();
			correlationComboBox = new ToolStripComboBox();
			equalRangesButton = new ToolStripButton();
			exportImageButton = new ToolStripButton();
			splitContainer2 = new SplitContainer();
			tabControl1 = new TabControl();
			tabPage1 = new TabPage();
			pointsTableView = new TableView();
			toolStrip2 = new ToolStrip();
			changeColorPointsButton = new ToolStripButton();
			changeSizePointsButton = new ToolStripButton();
			tabPage2 = new TabPage();
			categoriesTableView = new TableView();
			toolStrip3 = new ToolStrip();
			changeColorCategoriesButton = new ToolStripButton();
			changeSizeCategoriesButton = new ToolStripButton();
			multipleColorsButton = new ToolStripButton();
			tabPage3 = new TabPage();
			plotsTableView = new TableView();
			tabPage4 = new TabPage();
			equationsTableView = new TableView();
			toolStrip4 = new ToolStrip();
			newEquationButton = new ToolStripButton();
			deleteEquationButton = new ToolStripButton();
			equationPropertiesButton = new ToolStripButton();
			scatterPlot1 = new ScatterPlot();
			((ISupportInitialize) splitContainer1).BeginInit();
			splitContainer1.Panel1.SuspendLayout();
			splitContainer1.Panel2.SuspendLayout();
			splitContainer1.SuspendLayout();
			toolStrip1.SuspendLayout();
			((ISupportInitialize) splitContainer2).BeginInit();
			splitContainer2.Panel1.SuspendLayout();
			splitContainer2.Panel2.SuspendLayout();
			splitContainer2.SuspendLayout();
			tabControl1.SuspendLayout();
			tabPage1.SuspendLayout();
			toolStrip2.SuspendLayout();
			tabPage2.SuspendLayout();
			toolStrip3.SuspendLayout();
			tabPage3.SuspendLayout();
			tabPage4.SuspendLayout();
			toolStrip4.SuspendLayout();
			SuspendLayout();
			// splitContainer1
			splitContainer1.Dock = DockStyle.Fill;
			splitContainer1.Location = new Point(0, 0);
			splitContainer1.Name = "splitContainer1";
			splitContainer1.Panel1.Controls.Add(panel1);
			splitContainer1.Panel1.Controls.Add(toolStrip1);
			splitContainer1.Panel2.Controls.Add(splitContainer2);
			splitContainer1.Size = new Size(916, 747);
			splitContainer1.SplitterDistance = 508;
			splitContainer1.TabIndex = 3;
			// panel1
			panel1.BackColor = Color.White;
			panel1.Dock = DockStyle.Fill;
			panel1.Location = new Point(0, 25);
			panel1.Name = "panel1";
			panel1.Size = new Size(508, 722);
			panel1.TabIndex = 2;
			// toolStrip1
			toolStrip1.Items.AddRange(new ToolStripItem[] {
				fitWidthButton,
				fitHeightButton,
				zoomInButton,
				zoomOutButton,
				correlationComboBox,
				equalRangesButton,
				exportImageButton});
			toolStrip1.Location = new Point(0, 0);
			toolStrip1.Name = "toolStrip1";
			toolStrip1.Size = new Size(508, 25);
			toolStrip1.TabIndex = 3;
			toolStrip1.Text = "toolStrip1";
			// fitWidthButton
			fitWidthButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			fitWidthButton.Image = (Image) resources.GetObject("fitWidthButton.Image");
			fitWidthButton.ImageTransparentColor = Color.Magenta;
			fitWidthButton.Name = "fitWidthButton";
			fitWidthButton.Size = new Size(23, 22);
			fitWidthButton.Text = "Fit width";
			fitWidthButton.Click += FitWidthButtonClick;
			// fitHeightButton
			fitHeightButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			fitHeightButton.Image = (Image) resources.GetObject("fitHeightButton.Image");
			fitHeightButton.ImageTransparentColor = Color.Magenta;
			fitHeightButton.Name = "fitHeightButton";
			fitHeightButton.Size = new Size(23, 22);
			fitHeightButton.Text = "Fit height";
			fitHeightButton.Click += FitHeightButtonClick;
			// zoomInButton
			zoomInButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			zoomInButton.Image = (Image) resources.GetObject("zoomInButton.Image");
			zoomInButton.ImageTransparentColor = Color.Magenta;
			zoomInButton.Name = "zoomInButton";
			zoomInButton.Size = new Size(23, 22);
			zoomInButton.Text = "Zoom in";
			zoomInButton.Click += ZoomInButtonClick;
			// zoomOutButton
			zoomOutButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			zoomOutButton.Image = (Image) resources.GetObject("zoomOutButton.Image");
			zoomOutButton.ImageTransparentColor = Color.Magenta;
			zoomOutButton.Name = "zoomOutButton";
			zoomOutButton.Size = new Size(23, 22);
			zoomOutButton.Text = "Zoom out";
			zoomOutButton.Click += ZoomOutButtonClick;
			// correlationComboBox
			correlationComboBox.DropDownStyle = ComboBoxStyle.DropDownList;
			correlationComboBox.Name = "correlationComboBox";
			correlationComboBox.Size = new Size(170, 25);
			correlationComboBox.ToolTipText = "Display in plots";
			// equalRangesButton
			equalRangesButton.CheckOnClick = true;
			equalRangesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			equalRangesButton.Image = (Image) resources.GetObject("equalRangesButton.Image");
			equalRangesButton.ImageTransparentColor = Color.Magenta;
			equalRangesButton.Name = "equalRangesButton";
			equalRangesButton.Size = new Size(23, 22);
			equalRangesButton.Text = "Equal ranges";
			equalRangesButton.Click += EqualRangesButtonClick;
			// exportImageButton
			exportImageButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			exportImageButton.Image = (Image) resources.GetObject("exportImageButton.Image");
			exportImageButton.ImageTransparentColor = Color.Magenta;
			exportImageButton.Name = "exportImageButton";
			exportImageButton.Size = new Size(23, 22);
			exportImageButton.Text = "Export image";
			exportImageButton.Click += ExportImageButtonClick;
			// splitContainer2
			splitContainer2.Dock = DockStyle.Fill;
			splitContainer2.Location = new Point(0, 0);
			splitContainer2.Name = "splitContainer2";
			splitContainer2.Orientation = Orientation.Horizontal;
			splitContainer2.Panel1.Controls.Add(tabControl1);
			splitContainer2.Panel2.Controls.Add(scatterPlot1);
			splitContainer2.Size = new Size(404, 747);
			splitContainer2.SplitterDistance = 432;
			splitContainer2.TabIndex = 2;
			// tabControl1
			tabControl1.Controls.Add(tabPage1);
			tabControl1.Controls.Add(tabPage2);
			tabControl1.Controls.Add(tabPage3);
			tabControl1.Controls.Add(tabPage4);
			tabControl1.Dock = DockStyle.Fill;
			tabControl1.Location = new Point(0, 0);
			tabControl1.Name = "tabControl1";
			tabControl1.SelectedIndex = 0;
			tabControl1.Size = new Size(404, 432);
			tabControl1.TabIndex = 1;
			// tabPage1
			tabPage1.Controls.Add(pointsTableView);
			tabPage1.Controls.Add(toolStrip2);
			tabPage1.Location = new Point(4, 22);
			tabPage1.Margin = new Padding(0);
			tabPage1.Name = "tabPage1";
			tabPage1.Size = new Size(396, 406);
			tabPage1.TabIndex = 0;
			tabPage1.Text = "Points";
			tabPage1.UseVisualStyleBackColor = true;
			// pointsTableView
			pointsTableView.ColumnFooterHeight = 0;
			pointsTableView.ColumnHeaderHeight = 47;
			pointsTableView.Dock = DockStyle.Fill;
			pointsTableView.HasHelp = true;
			pointsTableView.Location = new Point(0, 25);
			pointsTableView.Margin = new Padding(0);
			pointsTableView.MultiSelect = true;
			pointsTableView.Name = "pointsTableView";
			pointsTableView.RowFooterWidth = 0;
			pointsTableView.RowHeaderWidth = 70;
			pointsTableView.Size = new Size(396, 381);
			pointsTableView.Sortable = true;
			pointsTableView.TabIndex = 0;
			pointsTableView.TableModel = null;
			pointsTableView.VisibleX = 0;
			pointsTableView.VisibleY = 0;
			// toolStrip2
			toolStrip2.Items.AddRange(new ToolStripItem[] {
				changeColorPointsButton,
				changeSizePointsButton});
			toolStrip2.Location = new Point(0, 0);
			toolStrip2.Name = "toolStrip2";
			toolStrip2.Size = new Size(396, 25);
			toolStrip2.TabIndex = 1;
			toolStrip2.Text = "toolStrip2";
			// changeColorPointsButton
			changeColorPointsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			changeColorPointsButton.Image = (Image) resources.GetObject("changeColorPointsButton.Image");
			changeColorPointsButton.ImageTransparentColor = Color.Magenta;
			changeColorPointsButton.Name = "changeColorPointsButton";
			changeColorPointsButton.Size = new Size(23, 22);
			changeColorPointsButton.Text = "Symbol color";
			changeColorPointsButton.Click += ChangeColorPointsButtonClick;
			// changeSizePointsButton
			changeSizePointsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			changeSizePointsButton.Image = (Image) resources.GetObject("changeSizePointsButton.Image");
			changeSizePointsButton.ImageTransparentColor = Color.Magenta;
			changeSizePointsButton.Name = "changeSizePointsButton";
			changeSizePointsButton.Size = new Size(23, 22);
			changeSizePointsButton.Text = "Symbol size";
			changeSizePointsButton.Click += ChangeSizePointsButtonClick;
			// tabPage2
			tabPage2.Controls.Add(categoriesTableView);
			tabPage2.Controls.Add(toolStrip3);
			tabPage2.Location = new Point(4, 22);
			tabPage2.Margin = new Padding(0);
			tabPage2.Name = "tabPage2";
			tabPage2.Size = new Size(396, 406);
			tabPage2.TabIndex = 1;
			tabPage2.Text = "Categories";
			tabPage2.UseVisualStyleBackColor = true;
			// categoriesTableView
			categoriesTableView.ColumnFooterHeight = 0;
			categoriesTableView.ColumnHeaderHeight = 47;
			categoriesTableView.Dock = DockStyle.Fill;
			categoriesTableView.HasHelp = true;
			categoriesTableView.Location = new Point(0, 25);
			categoriesTableView.MultiSelect = true;
			categoriesTableView.Name = "categoriesTableView";
			categoriesTableView.RowFooterWidth = 0;
			categoriesTableView.RowHeaderWidth = 70;
			categoriesTableView.Size = new Size(396, 381);
			categoriesTableView.Sortable = true;
			categoriesTableView.TabIndex = 0;
			categoriesTableView.TableModel = null;
			categoriesTableView.VisibleX = 0;
			categoriesTableView.VisibleY = 0;
			// toolStrip3
			toolStrip3.Items.AddRange(new ToolStripItem[] {
				changeColorCategoriesButton,
				changeSizeCategoriesButton,
				multipleColorsButton});
			toolStrip3.Location = new Point(0, 0);
			toolStrip3.Name = "toolStrip3";
			toolStrip3.Size = new Size(396, 25);
			toolStrip3.TabIndex = 1;
			toolStrip3.Text = "toolStrip3";
			// changeColorCategoriesButton
			changeColorCategoriesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			changeColorCategoriesButton.Image = (Image) resources.GetObject("changeColorCategoriesButton.Image");
			changeColorCategoriesButton.ImageTransparentColor = Color.Magenta;
			changeColorCategoriesButton.Name = "changeColorCategoriesButton";
			changeColorCategoriesButton.Size = new Size(23, 22);
			changeColorCategoriesButton.Text = "Symbol color";
			changeColorCategoriesButton.Click += ChangeColorCategoriesButtonClick;
			// changeSizeCategoriesButton
			changeSizeCategoriesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			changeSizeCategoriesButton.Image = (Image) resources.GetObject("changeSizeCategoriesButton.Image");
			changeSizeCategoriesButton.ImageTransparentColor = Color.Magenta;
			changeSizeCategoriesButton.Name = "changeSizeCategoriesButton";
			changeSizeCategoriesButton.Size = new Size(23, 22);
			changeSizeCategoriesButton.Text = "Symbol size";
			changeSizeCategoriesButton.Click += ChangeSizeCategoriesButtonClick;
			// multipleColorsButton
			multipleColorsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			multipleColorsButton.Image = (Image) resources.GetObject("multipleColorsButton.Image");
			multipleColorsButton.ImageTransparentColor = Color.Magenta;
			multipleColorsButton.Name = "multipleColorsButton";
			multipleColorsButton.Size = new Size(23, 22);
			multipleColorsButton.Text = "Multiple colors";
			multipleColorsButton.Click += MultipleColorsButtonClick;
			// tabPage3
			tabPage3.Controls.Add(plotsTableView);
			tabPage3.Location = new Point(4, 22);
			tabPage3.Margin = new Padding(0);
			tabPage3.Name = "tabPage3";
			tabPage3.Size = new Size(396, 406);
			tabPage3.TabIndex = 2;
			tabPage3.Text = "Plots";
			tabPage3.UseVisualStyleBackColor = true;
			// plotsTableView
			plotsTableView.ColumnFooterHeight = 0;
			plotsTableView.ColumnHeaderHeight = 45;
			plotsTableView.Dock = DockStyle.Fill;
			plotsTableView.HasHelp = true;
			plotsTableView.Location = new Point(0, 0);
			plotsTableView.MultiSelect = true;
			plotsTableView.Name = "plotsTableView";
			plotsTableView.RowFooterWidth = 0;
			plotsTableView.RowHeaderWidth = 70;
			plotsTableView.Size = new Size(396, 406);
			plotsTableView.Sortable = true;
			plotsTableView.TabIndex = 0;
			plotsTableView.TableModel = null;
			plotsTableView.VisibleX = 0;
			plotsTableView.VisibleY = 0;
			// tabPage4
			tabPage4.Controls.Add(equationsTableView);
			tabPage4.Controls.Add(toolStrip4);
			tabPage4.Location = new Point(4, 22);
			tabPage4.Margin = new Padding(0);
			tabPage4.Name = "tabPage4";
			tabPage4.Size = new Size(396, 406);
			tabPage4.TabIndex = 3;
			tabPage4.Text = "Lines";
			tabPage4.UseVisualStyleBackColor = true;
			// equationsTableView
			equationsTableView.ColumnFooterHeight = 0;
			equationsTableView.ColumnHeaderHeight = 26;
			equationsTableView.Dock = DockStyle.Fill;
			equationsTableView.HasHelp = true;
			equationsTableView.Location = new Point(0, 25);
			equationsTableView.MultiSelect = true;
			equationsTableView.Name = "equationsTableView";
			equationsTableView.RowFooterWidth = 0;
			equationsTableView.RowHeaderWidth = 70;
			equationsTableView.Size = new Size(396, 381);
			equationsTableView.Sortable = true;
			equationsTableView.TabIndex = 3;
			equationsTableView.TableModel = null;
			equationsTableView.VisibleX = 0;
			equationsTableView.VisibleY = 0;
			// toolStrip4
			toolStrip4.Items.AddRange(new ToolStripItem[] {
				newEquationButton,
				deleteEquationButton,
				equationPropertiesButton});
			toolStrip4.Location = new Point(0, 0);
			toolStrip4.Name = "toolStrip4";
			toolStrip4.Size = new Size(396, 25);
			toolStrip4.TabIndex = 2;
			toolStrip4.Text = "toolStrip4";
			// newEquationButton
			newEquationButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			newEquationButton.Image = (Image) resources.GetObject("newEquationButton.Image");
			newEquationButton.ImageTransparentColor = Color.Magenta;
			newEquationButton.Name = "newEquationButton";
			newEquationButton.Size = new Size(23, 22);
			newEquationButton.Text = "New equation";
			newEquationButton.Click += NewEquationButtonClick;
			// deleteEquationButton
			deleteEquationButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			deleteEquationButton.Image = (Image) resources.GetObject("deleteEquationButton.Image");
			deleteEquationButton.ImageTransparentColor = Color.Magenta;
			deleteEquationButton.Name = "deleteEquationButton";
			deleteEquationButton.Size = new Size(23, 22);
			deleteEquationButton.Text = "Delete equation";
			deleteEquationButton.Click += DeleteEquationButtonClick;
			// equationPropertiesButton
			equationPropertiesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			equationPropertiesButton.Image = (Image) resources.GetObject("equationPropertiesButton.Image");
			equationPropertiesButton.ImageTransparentColor = Color.Magenta;
			equationPropertiesButton.Name = "equationPropertiesButton";
			equationPropertiesButton.Size = new Size(23, 22);
			equationPropertiesButton.Text = "Properties";
			equationPropertiesButton.Click += EquationPropertiesButtonClick;
			// scatterPlot1
			scatterPlot1.Dock = DockStyle.Fill;
			scatterPlot1.HasSelectButton = true;
			scatterPlot1.Location = new Point(0, 0);
			scatterPlot1.MenuStripVisible = true;
			scatterPlot1.Name = "scatterPlot1";
			scatterPlot1.SelectionColor = Color.Red;
			scatterPlot1.Size = new Size(404, 311);
			scatterPlot1.TabIndex = 0;
			scatterPlot1.XLabel = "m/z";
			scatterPlot1.YLabel = "Time";
			// MultiScatterControl
			AutoScaleDimensions = new SizeF(6F, 13F);
			AutoScaleMode = AutoScaleMode.Font;
			Controls.Add(splitContainer1);
			Name = "MultiScatterControl";
			Size = new Size(916, 747);
			splitContainer1.Panel1.ResumeLayout(false);
			splitContainer1.Panel1.PerformLayout();
			splitContainer1.Panel2.ResumeLayout(false);
			((ISupportInitialize) splitContainer1).EndInit();
			splitContainer1.ResumeLayout(false);
			toolStrip1.ResumeLayout(false);
			toolStrip1.PerformLayout();
			splitContainer2.Panel1.ResumeLayout(false);
			splitContainer2.Panel2.ResumeLayout(false);
			((ISupportInitialize) splitContainer2).EndInit();
			splitContainer2.ResumeLayout(false);
			tabControl1.ResumeLayout(false);
			tabPage1.ResumeLayout(false);
			tabPage1.PerformLayout();
			toolStrip2.ResumeLayout(false);
			toolStrip2.PerformLayout();
			tabPage2.ResumeLayout(false);
			tabPage2.PerformLayout();
			toolStrip3.ResumeLayout(false);
			toolStrip3.PerformLayout();
			tabPage3.ResumeLayout(false);
			tabPage4.ResumeLayout(false);
			tabPage4.PerformLayout();
			toolStrip4.ResumeLayout(false);
			toolStrip4.PerformLayout();
			ResumeLayout(false);
		}
	}
}
