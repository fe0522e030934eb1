/*
 * Shows a two-group test result as a scatter plot of difference against -log p, next to a points
 * table and a categories table, and keeps the plot and the tables in step. Selecting in the plot
 * selects the same rows in the points table and vice versa, since row index and point index are
 * the same number. Selecting categories selects every point that carries them. The style buttons
 * write color, symbol type or size into the result's points table and then redraw the table and
 * the plot. Refresh recomputes the significance curve from the edited FDR and s0 values. The
 * export buttons pass new matrices to the createNewMatrix callback.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Forms;
using BaseLib.Forms.Scatter;
using BaseLib.Forms.Table;
using BaseLib.Query;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusPluginLib.Utils;
using PerseusApi.Matrix;
using PerseusApi.Generic;
using BaseLib.Forms.Scroll;

namespace PluginBasic.Volcano {
    public partial class VolcanoPlotControl : UserControl {
        /// <summary>
        /// Shared by every handler: the source matrix, the points table that holds per-point style
        /// and the significance flag, and the computed curve.
        /// </summary>
        private readonly VolcanoPlotResult result;
        /// <summary>
        /// Receives each matrix built by the two export handlers.
        /// </summary>
        private readonly Action<IData> createNewMatrix;
        /// <summary>
        /// Source of the plot's point labels; UpdateLabels changes which column it reads names
        /// from.
        /// </summary>
        private readonly INameInfo nameInfo;

        /// <summary>
        /// InitializeComponent must run first because every later line sets properties on controls
        /// it creates. A null result throws at the RowNameInfo line, before any of the null guards
        /// in UpdateLabels can apply.
        /// </summary>
        public VolcanoPlotControl(VolcanoPlotResult result, Action<IData> createNewMatrix) {
            InitializeComponent();
            this.result = result;
            this.createNewMatrix = createNewMatrix;
            nameInfo = new RowNameInfo(result.matrixData);

            categoriesTableView.TableModel = InitCategoriesTable();
            categoriesTableView.SelectionChanged += CategoriesTableViewOnSelectionChanged;
            pointsTableView.TableModel = result.pointsTable;
            pointsTableView.SelectionChanged += PointsTableViewOnSelectionChanged;
            scatterPlot1.SelectionChanged += PlotDataSelectionChanged;
            scatterPlot1.XLabel = "Difference";
            scatterPlot1.XValues = new ScatterPlotValues(result.diffs);
            scatterPlot1.YLabel = "-Log p";
            scatterPlot1.YValues = new ScatterPlotValues(result.lgPvals);
            // The values are written as text here and read back with Double.Parse in
            // RefreshButtonClick, so both directions use the current culture's number format.
            fdrTextBox.Text = "" + result.fdr;
            s0TextBox.Text = "" + result.s0;
            scatterPlot1.InitScatterPlotData();
            scatterPlot1.GetPointProperties = result.GetPointProperties;
            scatterPlot1.GetPolygonProperties = result.GetPolygonProperties;
            scatterPlot1.GetPolygonCount = result.GetPolygonCount;
            scatterPlot1.GetPolygon = result.GetPolygon;
            // The label choices are the string column names followed by the category column names.
            // The index of the picked entry in this combined list goes to UpdateLabels.
            scatterPlot1.SetLabelOptions(
                ArrayUtils.Concat(result.matrixData.StringColumnNames, result.matrixData.CategoryColumnNames),
                UpdateLabels);
            scatterPlot1.SetLabels(nameInfo.GetRowNames());
        }

        /// <summary>
        /// Returns early if the result, its matrix or nameInfo is null. The chosen column index is
        /// stored on nameInfo before the plot is checked, so the choice is kept even when there is
        /// no plot to relabel.
        /// </summary>
        private void UpdateLabels(int index) {
            if (result == null) {
                return;
            }
            if (result.matrixData == null) {
                return;
            }
            if (nameInfo == null) {
                return;
            }
            nameInfo.NameColumnIndex = index;
            if (scatterPlot1 == null) {
                return;
            }
            scatterPlot1.SetLabels(nameInfo.GetRowNames());
        }

        /// <summary>
        /// Plot to table. This works because point i in the plot is row i of the points table.
        /// </summary>
        private void PlotDataSelectionChanged(object sender, EventArgs e) {
            pointsTableView.SetSelectedRowsAndMove(scatterPlot1.Selection);
        }

        /// <summary>
        /// Table to plot. The new selection is assigned first and the plot is then invalidated so
        /// it redraws with it.
        /// </summary>
        private void PointsTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] selectedIndices = pointsTableView.GetSelectedRows();
            scatterPlot1.Selection = selectedIndices;
            scatterPlot1.Invalidate(true);
        }

        /// <summary>
        /// Translates the selected category rows into point rows and selects those rows in the
        /// points table.
        /// </summary>
        private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] selectedCategories = categoriesTableView.GetSelectedRows();
            pointsTableView.SetSelectedRows(GetPointIndices(selectedCategories));
        }

        /// <summary>
        /// Empty input gives an empty array. One row returns the matches from GetIndicesOf as they
        /// are. Several rows are merged in a HashSet, so a point in more than one selected category
        /// appears once, and the result is sorted. Example: categories matching {5, 2} and {2, 9}
        /// give {2, 5, 9}.
        /// </summary>
        private int[] GetPointIndices(IList<int> rows) {
            if (rows.Count == 0) {
                return new int[0];
            }
            if (rows.Count == 1) {
                int row = rows[0];
                ITableModel tableModel = categoriesTableView.TableModel;
                // Type and Name are looked up by column name, and these names must match the
                // columns created in InitCategoriesTable.
                string type = (string) tableModel.GetEntry(row, tableModel.GetColumnIndex("Type"));
                string name = (string) tableModel.GetEntry(row, tableModel.GetColumnIndex("Name"));
                return PerseusPluginUtils.GetIndicesOf(result.matrixData, type, name);
            } else {
                var ret = new HashSet<int>();
                foreach (int row in rows) {
                    ITableModel tableModel = categoriesTableView.TableModel;
                    string type = (string) tableModel.GetEntry(row, tableModel.GetColumnIndex("Type"));
                    string name = (string) tableModel.GetEntry(row, tableModel.GetColumnIndex("Name"));
                    int[] matchingPoints = PerseusPluginUtils.GetIndicesOf(result.matrixData, type, name);
                    foreach (int i in matchingPoints) {
                        ret.Add(i);
                    }
                }
                int[] indices = ArrayUtils.ToArray(ret);
                Array.Sort(indices);
                return indices;
            }
        }

        /// <summary>
        /// Builds one row per distinct value in each category column. A cell's value arrays are
        /// flattened first, so a cell with several values counts once for each of them. Size is the
        /// number of occurrences. Example: cells ["a"], ["a","b"] and [] give a with Size 2 and b
        /// with Size 1.
        /// </summary>
        private DataTable2 InitCategoriesTable() {
            var categoriesTable = new DataTable2("FileTable", "");
            categoriesTable.AddColumn("Type", 70, ColumnType.String);
            categoriesTable.AddColumn("Name", 250, ColumnType.String);
            categoriesTable.AddColumn("Size", 40, ColumnType.Numeric);
            for (int i = 0; i < result.matrixData.CategoryColumnCount; i++) {
                string[][] col = result.matrixData.GetCategoryColumnAt(i);
                int[] count;
                string[] v = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(col), out count);
                for (int j = 0; j < v.Length; j++) {
                    if (count[j] < 1) {
                        continue;
                    }
                    DataRow2 row = categoriesTable.NewRow();
                    row["Type"] = result.matrixData.CategoryColumnNames[i];
                    row["Name"] = v[j];
                    row["Size"] = count[j];
                    categoriesTable.AddRow(row);
                }   
            }
            return categoriesTable;
        }

        /// <summary>
        /// Double.Parse throws on text that is not a number. Both values are stored on result
        /// before GetS0Data and CalcCurve run, so the new curve uses them.
        /// </summary>
        private void RefreshButtonClick(object sender, EventArgs e) {
            result.s0 = Double.Parse(s0TextBox.Text);
            result.fdr = Double.Parse(fdrTextBox.Text);
            bool[] pSel;
            S0Data s0Data = result.GetS0Data();
            result.CalcCurve(out pSel, s0Data);
            scatterPlot1.InitScatterPlotData();
            // Column 0 of the points table gets "+" for each point that CalcCurve flags and is
            // cleared for the rest. This expects pSel to have one entry per table row.
            for (int i = 0; i < pSel.Length; i++) {
                result.pointsTable.SetEntry(i, 0, pSel[i] ? "+" : "");
            }
            pointsTableView.Invalidate(true);
        }

        /// <summary>
        /// Recomputes the curve from the s0 and FDR already stored on result, so text typed but not
        /// applied with Refresh is ignored. Adds a "Significant" category column and a "Test
        /// statistic" column taken from statS0 to a clone of the matrix.
        /// </summary>
        private void ExportSignificantButtonClick(object sender, EventArgs e) {
            IMatrixData exportMatrix = (IMatrixData)result.matrixData.Clone();
            var symbol = new string[exportMatrix.RowCount][];
            for (int i = 0; i < symbol.Length; i++) {
                // Every row starts with no category values, so only significant rows end up
                // holding "+".
                symbol[i] = new string[0];
            }
            double[] testValues = new double[exportMatrix.RowCount];
            bool[] pSel;
            S0Data s0Data = result.GetS0Data();
            result.CalcCurve(out pSel, s0Data);
            for (int i = 0; i < symbol.Length; i++) {
                if (pSel[i]) {
                    symbol[i] = new[] {"+"};
                }
                testValues[i] = s0Data.statS0[i];
            }
            exportMatrix.AddCategoryColumn("Significant", "This column indicates which data points were significant in " +
                "the two groups test.", symbol);
            exportMatrix.AddNumericColumn("Test statistic", "This is the test statistic taking into account the effect " +
                "of s0.", testValues);
            createNewMatrix(exportMatrix);
        }

        /// <summary>
        /// Needs at least one selected row. The color is written only if the dialog returns OK, but
        /// the table and the plot are invalidated either way.
        /// </summary>
        private void ColorPointsButtonClick(object sender, EventArgs e) {
            int[] indices = pointsTableView.GetSelectedRows();
            if (indices.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var dialog = new ColorDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                System.Drawing.Color c = dialog.Color;
                foreach (int index in indices) {
                    result.pointsTable.SetEntry(index, result.colorIndex, c);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        /// <summary>
        /// Same flow as the color button, but it writes the chosen symbol type index into the
        /// typeIndex column.
        /// </summary>
        private void TypePointsButtonClick(object sender, EventArgs e) {
            int[] indices = pointsTableView.GetSelectedRows();
            if (indices.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var queryForm = new Utils.Forms.SymbolTypeQueryForm();
            if (queryForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                int index = queryForm.SymbolTypeIndex;
                foreach (int i in indices) {
                    result.pointsTable.SetEntry(i, result.typeIndex, index);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        /// <summary>
        /// Same flow again, writing the entered integer into the sizeIndex column of each selected
        /// row.
        /// </summary>
        private void SizePointsButtonClick(object sender, EventArgs e) {
            int[] indices = pointsTableView.GetSelectedRows();
            if (indices.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var query = new IntQueryWindow(4, 0, 100);
            if (query.ShowDialog() == true) {
                int size = query.Value;
                foreach (int index in indices) {
                    result.pointsTable.SetEntry(index, result.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        /// <summary>
        /// The category variants work like the point buttons. They resolve the selected categories
        /// to point rows through GetPointIndices, and only after the dialog returns OK.
        /// </summary>
        private void ColorCategoriesButtonClick(object sender, EventArgs e) {
            var tableSelection = categoriesTableView.GetSelectedRows();
            if (tableSelection.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var dialog = new ColorDialog();
            if (dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                System.Drawing.Color c = dialog.Color;
                int[] indices = GetPointIndices(tableSelection);
                foreach (int index in indices) {
                    result.pointsTable.SetEntry(index, result.colorIndex, c);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        private void TypeCategoriesButtonClick(object sender, EventArgs e) {
            var tableSelection = categoriesTableView.GetSelectedRows();
            if (tableSelection.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var queryForm = new Utils.Forms.SymbolTypeQueryForm();
            if (queryForm.ShowDialog() == System.Windows.Forms.DialogResult.OK) {
                int index = queryForm.SymbolTypeIndex;
                int[] indices = GetPointIndices(tableSelection);
                foreach (int i in indices) {
                    result.pointsTable.SetEntry(i, result.typeIndex, index);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        private void SizeCategoriesButtonClick(object sender, EventArgs e) {
            var tableSelection = categoriesTableView.GetSelectedRows();
            if (tableSelection.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var query = new IntQueryWindow(4, 1, 100);
            if (query.ShowDialog() == true) {
                int size = query.Value;
                int[] indices = GetPointIndices(tableSelection);
                foreach (int i in indices) {
                    result.pointsTable.SetEntry(i, result.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot1.InvalidateData();
            scatterPlot1.Invalidate(true);
        }

        /// <summary>
        /// Builds a new empty matrix of the same type with two expression columns, x from curve[0]
        /// and y from curve[1], narrowed to float. Its row count comes from curve[0], so curve[1]
        /// must be at least that long.
        /// </summary>
        private void ExportCurvesButtonClick(object sender, EventArgs e) {
            IMatrixData exportMatrix = (IMatrixData) result.matrixData.CreateNewInstance();
            var expr = new float[result.curve[0].Length, 2];
            for (int i = 0; i < result.curve[0].Length; i++) {
                expr[i, 0] = (float) result.curve[0][i];
                expr[i, 1] = (float) result.curve[1][i];
            }
            exportMatrix.ExpressionValues = expr;
            exportMatrix.ExpressionColumnNames = new List<string>(new[] {"x", "y"});
            exportMatrix.ExpressionColumnDescriptions = new List<string>(new[] {"x", "y"});
            createNewMatrix(exportMatrix);
        }
    }
}
