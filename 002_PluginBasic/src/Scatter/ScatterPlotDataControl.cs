/*
 * A three-tab panel beside a scatter plot: Points, Categories and Correlations, each a table view
 * with its own toolbar, all backed by the ScatterPlotResult that ScatterPlotControl exposes.
 * Selecting categories is turned into point indices and pushed into the points table; selecting
 * points sets the plot's selection directly. The toolbar buttons write colour, symbol type or size
 * into columns of the shared points table, then ask the plot to reread its data and repaint. The
 * correlation tab fills a per-axis-pair cache, computing some formulas at once and others only on
 * request. ScatterPlotControl must be assigned before Init, because Init and every handler read
 * Result through it.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Table;
using BaseLib.Forms.Scroll;
using BaseLib.Forms.Colors;
using BaseLib.Query;
using BaseLib.Util;
using Utils.Num.Corr;
using Utils.Forms;
using PluginBasic.Histo;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using BaseLib.Symbol;
using String = System.String;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// Provides the GUI for the scatter plot.
    /// </summary>
    public class ScatterPlotDataControl : UserControl
    {
        /// <summary>
        /// Controls built in InitializeComponent: three tab pages, each holding a table view docked
        /// under a tool strip.
        /// </summary>
        private TabControl tabControl3;
        private TabPage tabPage1;
        private TableView pointsTableView;
        private ToolStrip toolStrip2;
        private ToolStripButton changeColorPointsButton;
        private ToolStripButton changeTypePointsButton;
        private ToolStripButton changeSizePointsButton;
        private ToolStripButton exportSelectionFullMatrixButton;
        private ToolStripButton exportSelectionReducedMatrixButton;
        private TabPage tabPage2;
        private TableView categoriesTableView;
        private ToolStrip toolStrip3;
        private ToolStripButton changeColorCategoriesButton;
        private ToolStripButton changeTypeCategoriesButton;
        private ToolStripButton changeSizeCategoriesButton;
        private ToolStripButton multipleColorsButton;
        private ToolStripButton multipleSymbolsButton;
        private TabPage tabPage6;
        private TableView correlationsTableView;
        private ToolStrip toolStrip7;
        private ToolStripButton calculateButton;

        /// <summary>
        /// Supplies both the plotted view and the shared result. Result returns null while this is
        /// unset, so any handler that reads Result would throw.
        /// </summary>
        private ScatterPlotControl scatterPlotControl;
        private ScatterPlotDataView scatterPlotDataPanel;

        public ScatterPlotControl ScatterPlotControl
        {
            get { return scatterPlotControl; }
            set { scatterPlotControl = value; }
        }

        public ScatterPlotDataView ScatterPlotDataPanel
        {
            get { return scatterPlotDataPanel; }
            set { scatterPlotDataPanel = value; }
        }

        /// <summary>
        /// Not otherwise used here; Init only switches its colour scale to linear.
        /// </summary>
        internal readonly ColorsForm colorsForm = new ColorsForm();

        public ScatterPlotDataControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Binds the three views. The correlation and points tables are shared objects owned by the
        /// result, while the categories table is rebuilt here from the matrix. Selection handlers
        /// are attached only in this method, so selections do nothing until it has run.
        /// </summary>
        public void Init()
        {
            correlationsTableView.TableModel = Result.correlationsTable;
            categoriesTableView.TableModel = InitCategoriesTable();
            categoriesTableView.SelectionChanged += CategoriesTableViewOnSelectionChanged;
            pointsTableView.TableModel = Result.pointsTable;
            pointsTableView.SelectionChanged += PointsTableViewOnSelectionChanged;
            colorsForm.ColorScale.IsLogarithmic = false;
        }

        /// <summary>
        /// Dereferences ScatterPlotControl without a check, so it throws while the control is
        /// unset.
        /// </summary>
        private ScatterPlotView ScatterPlot
        {
            get { return ScatterPlotControl.ScatterPlot; }
        }

        private ScatterPlotResult Result
        {
            get { return ScatterPlotControl != null ? ScatterPlotControl.result : null; }
        }

        /// <summary>
        /// Treats row indices of the points table as point indices of the plot. Invalidate(true)
        /// repaints the plot together with its child controls.
        /// </summary>
        private void PointsTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            int[] rows = pointsTableView.GetSelectedRows();
            ScatterPlot.Selection = rows;
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Builds one row per distinct value of each categorical annotation, with its occurrence
        /// count. For example, entries {"a"}, {"a","b"} and {} under type "Group" flatten to a, a,
        /// b and yield rows (Group, a, 2) and (Group, b, 1). An empty entry adds nothing.
        /// </summary>
        private DataTable2 InitCategoriesTable()
        {
            var t = new DataTable2("FileTable", "");
            t.AddColumn("Type", 80, ColumnType.String);
            t.AddColumn("Name", 250, ColumnType.String);
            t.AddColumn("Size", 100, ColumnType.Int32);
            // When rows is set, the points are expression columns, so their categories are read
            // from category rows; otherwise the points are matrix rows, and category columns are
            // used.
            if (Result.rows)
            {
                for (int i = 0; i < Result.mdata.CategoryRowCount; i++)
                {
                    string[][] values = Result.mdata.GetCategoryRowAt(i);
                    int[] counts;
                    string[] uniqueValues = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(values), out counts);
                    for (int j = 0; j < uniqueValues.Length; j++)
                    {
                        // Values counted below one are skipped, so no row ever has Size 0.
                        if (counts[j] < 1)
                        {
                            continue;
                        }
                        DataRow2 r = t.NewRow();
                        r["Type"] = Result.mdata.CategoryRowNames[i];
                        r["Name"] = uniqueValues[j];
                        r["Size"] = counts[j];
                        t.AddRow(r);
                    }
                }
            }
            else
            {
                for (int i = 0; i < Result.mdata.CategoryColumnCount; i++)
                {
                    string[][] values = Result.mdata.GetCategoryColumnAt(i);
                    int[] counts;
                    string[] uniqueValues = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(values), out counts);
                    for (int j = 0; j < uniqueValues.Length; j++)
                    {
                        if (counts[j] < 1)
                        {
                            continue;
                        }
                        DataRow2 r = t.NewRow();
                        r["Type"] = Result.mdata.CategoryColumnNames[i];
                        r["Name"] = uniqueValues[j];
                        r["Size"] = counts[j];
                        t.AddRow(r);
                    }
                }
            }
            return t;
        }

        /// <summary>
        /// Category selection does not reach the plot directly. It becomes a row selection in the
        /// points table, and the plot follows through that table.
        /// </summary>
        private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            pointsTableView.SetSelectedRows(GetPointIndices(sel));
        }

        /// <summary>
        /// Turns selected category rows into a sorted list of distinct point indices. Empty input
        /// gives an empty array, and a single row is looked up directly. For several rows, names
        /// are first grouped by type, and the indices found for every type are combined. For
        /// example, selecting (G,a), (G,b) and (H,x) groups them as {G:{a,b}, H:{x}}. Points
        /// carrying any of these values are returned once each, in ascending order.
        /// </summary>
        private int[] GetPointIndices(IList<int> rows)
        {
            if (rows.Count == 0)
            {
                return new int[0];
            }
            ITableModel t = categoriesTableView.TableModel;
            if (rows.Count == 1)
            {
                int i = rows[0];
                string type = (string)t.GetEntry(i, t.GetColumnIndex("Type"));
                string name = (string)t.GetEntry(i, t.GetColumnIndex("Name"));
                return Result.rows ? PerseusPluginUtils.GetIndicesOfCol(Result.mdata, type, name) : PerseusPluginUtils.GetIndicesOf(Result.mdata, type, name);
            }
            // Grouping by type allows the column-oriented branch to look up all names of one type
            // in a single call.
            var namesByType = new Dictionary<string, HashSet<string>>();
            foreach (int i in rows)
            {
                string type = (string)t.GetEntry(i, t.GetColumnIndex("Type"));
                string name = (string)t.GetEntry(i, t.GetColumnIndex("Name"));
                if (!namesByType.ContainsKey(type))
                {
                    namesByType.Add(type, new HashSet<string>());
                }
                namesByType[type].Add(name);
            }
            // The HashSet removes duplicates when a point matches several selected values or
            // types, and the sort restores ascending order.
            var set = new HashSet<int>();
            foreach (string type in namesByType.Keys)
            {
                int[] typeIndices = Result.rows ? namesByType[type].SelectMany(name => PerseusPluginUtils.GetIndicesOfCol(Result.mdata, type, name)).ToArray()
                    : PerseusPluginUtils.GetIndicesOf(Result.mdata, type, namesByType[type]);
                foreach (int i in typeIndices)
                {
                    set.Add(i);
                }
            }
            var indices = ArrayUtils.ToArray(set);
            Array.Sort(indices);
            return indices;
        }

        /// <summary>
        /// Gives each point the value that GetIndicesOf maps from its category, or -1 when it
        /// matches none of the selected category rows. With nothing selected, every point gets -1.
        /// The result always has one entry per row of the points table.
        /// </summary>
        private int[] GetSelectionIndexPerPoint(IList<int> rows)
        {
            int n = Result.pointsTable.RowCount;
            if (rows.Count == 0)
            {
                return ArrayUtils.FillArray(-1, n);
            }
            ITableModel t = categoriesTableView.TableModel;
            int typeIndex = t.GetColumnIndex("Type");
            int nameIndex = t.GetColumnIndex("Name");
            var names = new string[rows.Count];
            var vals = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++)
            {
                int ind = rows[i];
                names[i] = (string)t.GetEntry(ind, typeIndex);
                vals[i] = (string)t.GetEntry(ind, nameIndex);
            }
            // names and vals run in parallel: entry i of each comes from the same selected row.
            return GetIndicesOf(Result.mdata, names, vals);
        }

        /// <summary>
        /// Starts every point at -1, then scans each mapped category across all points. A point
        /// takes the mapped value of the first of its entries that the map contains. Categories are
        /// handled one after another, so a later category overwrites a value set by an earlier one
        /// for the same point. inds is sized by the points table, so that table must have at least
        /// as many rows as the points scanned here.
        /// </summary>
        public int[] GetIndicesOf(IMatrixData data, string[] categoryNames, string[] values)
        {
            Dictionary<string, Dictionary<string, int>> map = HistogramControl.CreateMap(categoryNames, values);
            int n = Result.pointsTable.RowCount;
            var inds = ArrayUtils.FillArray(-1, n);
            foreach (string columnName in map.Keys)
            {
                // The index is resolved by name, among category rows or category columns as the
                // rows flag selects.
                var columnIndex = Result.rows ? PerseusPluginUtils.GetIndexOfCol(data, columnName) : PerseusPluginUtils.GetIndexOf(data, columnName);
                Dictionary<string, int> d = map[columnName];
                for (int i = 0; i < (Result.rows ? data.ExpressionColumnCount : data.RowCount); i++)
                {
                    foreach (string val in Result.rows ? data.GetCategoryRowEntryAt(columnIndex, i) : data.GetCategoryColumnEntryAt(columnIndex, i))
                    {
                        if (d.ContainsKey(val))
                        {
                            inds[i] = d[val];
                            // Stops at the first matching entry of this point, so the order of the
                            // point's values decides between two selected values of one category.
                            break;
                        }
                    }
                }
            }
            return inds;
        }

        /// <summary>
        /// Paints every selected point in one chosen colour. Cancelling the dialog changes nothing,
        /// but the views are still refreshed.
        /// </summary>
        private void ChangeColorPointsButtonClick(object sender, EventArgs e)
        {
            int[] sel = pointsTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                Color c = cd.Color;
                foreach (int si in sel)
                {
                    Result.pointsTable.SetEntry(si, Result.colorIndex, c);
                }
            }
            pointsTableView.Invalidate(true);
            // The plot is told its data changed before the repaint, so that it reads the edited
            // table rather than whatever it has already drawn.
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        private void ChangeTypePointsButtonClick(object sender, EventArgs e)
        {
            int[] sel = pointsTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var f = new SymbolTypeQueryForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                int type = f.SymbolTypeIndex;
                foreach (int si in sel)
                {
                    Result.pointsTable.SetEntry(si, Result.typeIndex, type);
                }
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        private void ChangeSizePointsButtonClick(object sender, EventArgs e)
        {
            int[] sel = pointsTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var f = new IntQueryWindow(4, 0, 100);
            // This dialog's ShowDialog returns a nullable bool, so only an explicit true applies
            // the value.
            if (f.ShowDialog() == true)
            {
                int size = f.Value;
                foreach (int si in sel)
                {
                    Result.pointsTable.SetEntry(si, Result.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Same as the points version, but the targets are every point carrying any selected
        /// category value, found through GetPointIndices. The current point selection is ignored.
        /// </summary>
        private void ChangeColorCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var cd = new ColorDialog();
            if (cd.ShowDialog() == DialogResult.OK)
            {
                Color c = cd.Color;
                // The expansion happens only after the dialog is confirmed, so cancelling skips
                // the lookup.
                int[] ri = GetPointIndices(sel);
                foreach (int si in ri)
                {
                    Result.pointsTable.SetEntry(si, Result.colorIndex, c);
                }
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        private void ChangeTypeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var f = new SymbolTypeQueryForm();
            if (f.ShowDialog() == DialogResult.OK)
            {
                int type = f.SymbolTypeIndex;
                int[] ri = GetPointIndices(sel);
                foreach (int si in ri)
                {
                    Result.pointsTable.SetEntry(si, Result.typeIndex, type);
                }
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        private void ChangeSizeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            var f = new IntQueryWindow(4, 1, 100);
            if (f.ShowDialog() == true)
            {
                int size = f.Value;
                int[] ri = GetPointIndices(sel);
                foreach (int si in ri)
                {
                    Result.pointsTable.SetEntry(si, Result.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Gives each point a predefined colour chosen by its mapped category value, so all points
        /// of one value share a colour. Points mapped to -1 keep their colour. Row i of the points
        /// table is written for point i.
        /// </summary>
        private void MultipleColorsButtonClick(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] ri = GetSelectionIndexPerPoint(sel);
            for (int i = 0; i < ri.Length; i++)
            {
                int index = ri[i];
                if (index < 0)
                {
                    continue;
                }
                Color c = FormUtil.GetPredefinedColor(index);
                Result.pointsTable.SetEntry(i, Result.colorIndex, c);
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Works like the multiple-colours button but sets the symbol type. Points that match no
        /// selected category keep their symbol.
        /// </summary>
        private void MultipleSymbolsButtonClick(object sender, EventArgs e)
        {
            int[] sel = categoriesTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] ri = GetSelectionIndexPerPoint(sel);
            for (int i = 0; i < ri.Length; i++)
            {
                int index = ri[i];
                if (index < 0)
                {
                    continue;
                }
                // The symbol cycles with the mapped value, as the colour does, so the points of one
                // category share a symbol. For example, with 10 symbol names, value 23 gets type 3.
                int type = index % SymbolType.allNames.Length;
                Result.pointsTable.SetEntry(i, Result.typeIndex, type);
            }
            pointsTableView.Invalidate(true);
            ScatterPlot.InvalidateData();
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Shows correlations between the current X and Y columns. It clears the table when both
        /// axes are the same column or when either column holds several values per point. Results
        /// are cached by the ordered pair, so (1,2) and (2,1) are stored separately. Table rows are
        /// added in the order of CorrelationFormula.allTypes, so row i always shows formula i.
        /// </summary>
        internal void UpdateCorrelationTable()
        {
            int colInd0 = ScatterPlotDataPanel.XIndex;
            int colInd1 = ScatterPlotDataPanel.YIndex;
            if (colInd0 == colInd1)
            {
                EmptyCorrelationTable();
                return;
            }
            ScatterPlotValues colVec0 = Result.GetCol1(colInd0);
            if (colVec0.IsMulti)
            {
                EmptyCorrelationTable();
                return;
            }
            ScatterPlotValues colVec1 = Result.GetCol1(colInd1);
            if (colVec1.IsMulti)
            {
                EmptyCorrelationTable();
                return;
            }
            var pair = new Tuple<int, int>(colInd0, colInd1);
            float[] resultVec;
            // A cache hit reuses the stored array, including any entries the Calculate button has
            // filled in since.
            if (Result.correlationCache.ContainsKey(pair))
            {
                resultVec = Result.correlationCache[pair];
            }
            else
            {
                List<double> x = colVec0.SingleValues;
                List<double> y = colVec1.SingleValues;
                resultVec = Calculate(x, y);
                Result.correlationCache.Add(pair, resultVec);
            }
            Result.correlationsTable.Clear();
            for (int i = 0; i < CorrelationFormula.allTypes.Length; i++)
            {
                CorrelationFormula f = CorrelationFormula.allTypes[i];
                AddRow(Result.correlationsTable, f.Name, resultVec[i]);
            }
        }

        /// <summary>
        /// Column 0 holds the value and column 1 holds the formula name; the value is narrowed to
        /// float.
        /// </summary>
        private static void AddRow(IDataTable t, string name, double value)
        {
            DataRow2 r = t.NewRow();
            r[1] = name;
            r[0] = (float)value;
            t.AddRow(r);
        }

        private void EmptyCorrelationTable()
        {
            Result.correlationsTable.Clear();
        }

        /// <summary>
        /// Produces one float per formula. CalcIntersect runs once, and its x0 and y0 are shared by
        /// all formulas. A formula is computed only if its index is in precalcCorrInds; the others
        /// are set to NaN, which the Calculate button reads as not yet computed. BinarySearch
        /// requires precalcCorrInds to be sorted in ascending order.
        /// </summary>
        private float[] Calculate(IList<double> x, IList<double> y)
        {
            var result = new float[CorrelationFormula.allTypes.Length];
            double[] x0, y0;
            CorrelationFormula.CalcIntersect(x, y, out x0, out y0);
            for (int i = 0; i < CorrelationFormula.allTypes.Length; i++)
            {
                CorrelationFormula f = CorrelationFormula.allTypes[i];
                if (Array.BinarySearch(Result.precalcCorrInds, i) >= 0)
                {
                    result[i] = (float)f.Calculate(x, y, x0, y0);
                }
                else
                {
                    result[i] = float.NaN;
                }
            }
            return result;
        }

        /// <summary>
        /// Computes the selected formulas that are still NaN for the current axis pair. It returns
        /// silently for the same cases in which UpdateCorrelationTable clears the table. Selected
        /// row indices are used directly as formula indices, which relies on the table order set by
        /// UpdateCorrelationTable.
        /// </summary>
        private void CalculateButtonClick(object sender, EventArgs e)
        {
            int[] sel = correlationsTableView.GetSelectedRows();
            if (sel.Length == 0)
            {
                System.Windows.MessageBox.Show("Please select a row.");
                return;
            }
            int colInd0 = ScatterPlotDataPanel.XIndex;
            int colInd1 = ScatterPlotDataPanel.YIndex;
            if (colInd0 == colInd1)
            {
                return;
            }
            ScatterPlotValues colVec0 = Result.GetCol1(colInd0);
            if (colVec0.IsMulti)
            {
                return;
            }
            ScatterPlotValues colVec1 = Result.GetCol1(colInd1);
            if (colVec1.IsMulti)
            {
                return;
            }
            var pair = new Tuple<int, int>(colInd0, colInd1);
            // The indexer throws if this pair was never cached, so UpdateCorrelationTable must
            // have run for the current axes first.
            float[] resultVec = Result.correlationCache[pair];
            List<double> x = colVec0.SingleValues;
            List<double> y = colVec1.SingleValues;
            double[] x0, y0;
            CorrelationFormula.CalcIntersect(x, y, out x0, out y0);
            // Entries already holding a number are skipped. A formula whose result is itself NaN
            // is therefore recomputed on every click.
            foreach (int index in sel)
            {
                if (!float.IsNaN(resultVec[index]))
                {
                    continue;
                }
                CorrelationFormula f = CorrelationFormula.allTypes[index];
                // Writes into the cached array in place, so the cache is updated without being
                // stored again.
                resultVec[index] = (float)f.Calculate(x, y, x0, y0);
            }
            // Rebuilds the table from the cache, which now holds the new values.
            UpdateCorrelationTable();
            correlationsTableView.Invalidate(true);
        }

        /// <summary>
        /// Exports a copy of the whole matrix with one new categorical annotation named
        /// "Selection". Selected points get the single value "+", and all other points get an empty
        /// value list. The original matrix is not modified, because only the clone is changed.
        /// </summary>
        private void ExportSelectionFullMatrixButtonClick(object sender, EventArgs e)
        {
            IMatrixData data = (IMatrixData)Result.mdata.Clone();
            // One entry per point: expression columns when rows is set, otherwise matrix rows.
            var values = new string[Result.rows ? data.ExpressionColumnCount : data.RowCount][];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = new String[0];
            }
            for (int i = 0; i < values.Length; i++)
            {
                if (ScatterPlot.IsSelected(i))
                {
                    values[i] = new[] {"+"};
                }
            }
            if (Result.rows)
            {
                data.AddCategoryRow("Selection", "This row indicates which data points were selcted in the scatter plot.", values);
            }
            else
            {
                data.AddCategoryColumn("Selection", "This column indicates which data points were selcted in the scatter plot.", values);
            }
            ScatterPlotControl.createNewMatrix(data);
        }

        /// <summary>
        /// Exports a copy that keeps only the selected points, as expression columns or as rows
        /// depending on the rows flag, in their original order. With nothing selected, an empty
        /// index array is passed to the extraction.
        /// </summary>
        private void ExportSelectionReducedMatrixButtonClick(object sender, EventArgs e)
        {
            IMatrixData data = (IMatrixData)Result.mdata.Clone();
            var inds = new List<int>();
            for (int i = 0; i < (Result.rows ? data.ExpressionColumnCount : data.RowCount); i++)
            {
                if (ScatterPlot.IsSelected(i))
                {
                    inds.Add(i);
                }
            }
            if (Result.rows)
            {
                data.ExtractExpressionColumns(inds.ToArray());
            }
            else
            {
                data.ExtractExpressionRows(inds.ToArray());
            }
            ScatterPlotControl.createNewMatrix(data);
        }

        public TableView CorrelationsTableView
        {
            get { return correlationsTableView; }
        }

        /// <summary>
        /// Passes through to the points table view, where the category-driven selection also goes.
        /// </summary>
        public void SetSelectedRowsAndMove(int[] selection)
        {
            pointsTableView.SetSelectedRowsAndMove(selection);
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only for an explicit dispose, not during
            // finalization, and then lets the base class release the child controls.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private IContainer components = null;

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScatterPlotDataControl));
            this.tabControl3 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pointsTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.changeColorPointsButton = new System.Windows.Forms.ToolStripButton();
            this.changeTypePointsButton = new System.Windows.Forms.ToolStripButton();
            this.changeSizePointsButton = new System.Windows.Forms.ToolStripButton();
            this.exportSelectionFullMatrixButton = new System.Windows.Forms.ToolStripButton();
            this.exportSelectionReducedMatrixButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.categoriesTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.changeColorCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.changeTypeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.changeSizeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.multipleColorsButton = new System.Windows.Forms.ToolStripButton();
            this.multipleSymbolsButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage6 = new System.Windows.Forms.TabPage();
            this.correlationsTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip7 = new System.Windows.Forms.ToolStrip();
            this.calculateButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl3.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabPage6.SuspendLayout();
            this.toolStrip7.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl3
            // 
            this.tabControl3.Controls.Add(this.tabPage1);
            this.tabControl3.Controls.Add(this.tabPage2);
            this.tabControl3.Controls.Add(this.tabPage6);
            this.tabControl3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl3.Location = new System.Drawing.Point(0, 0);
            this.tabControl3.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl3.Name = "tabControl3";
            this.tabControl3.Padding = new System.Drawing.Point(0, 0);
            this.tabControl3.SelectedIndex = 0;
            this.tabControl3.Size = new System.Drawing.Size(586, 761);
            this.tabControl3.TabIndex = 6;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pointsTableView);
            this.tabPage1.Controls.Add(this.toolStrip2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(578, 735);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Points";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pointsTableView
            // 
            this.pointsTableView.ColumnFooterHeight = 0;
            this.pointsTableView.ColumnHeaderHeight = 47;
            this.pointsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointsTableView.HasHelp = true;
            this.pointsTableView.HasShowInPerseus = false;
            this.pointsTableView.Location = new System.Drawing.Point(0, 25);
            this.pointsTableView.Margin = new System.Windows.Forms.Padding(0);
            this.pointsTableView.MultiSelect = true;
            this.pointsTableView.Name = "pointsTableView";
            this.pointsTableView.RowFooterWidth = 0;
            this.pointsTableView.RowHeaderWidth = 70;
            this.pointsTableView.Size = new System.Drawing.Size(578, 710);
            this.pointsTableView.Sortable = true;
            this.pointsTableView.TabIndex = 1;
            this.pointsTableView.TableModel = null;
            this.pointsTableView.VisibleX = 0;
            this.pointsTableView.VisibleY = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeColorPointsButton,
            this.changeTypePointsButton,
            this.changeSizePointsButton,
            this.exportSelectionFullMatrixButton,
            this.exportSelectionReducedMatrixButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(578, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // changeColorPointsButton
            // 
            this.changeColorPointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeColorPointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeColorPointsButton.Image")));
            this.changeColorPointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeColorPointsButton.Name = "changeColorPointsButton";
            this.changeColorPointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeColorPointsButton.Text = "Symbol color";
            this.changeColorPointsButton.Click += new System.EventHandler(this.ChangeColorPointsButtonClick);
            // 
            // changeTypePointsButton
            // 
            this.changeTypePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeTypePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeTypePointsButton.Image")));
            this.changeTypePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeTypePointsButton.Name = "changeTypePointsButton";
            this.changeTypePointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeTypePointsButton.Text = "Symbol type";
            this.changeTypePointsButton.Click += new System.EventHandler(this.ChangeTypePointsButtonClick);
            // 
            // changeSizePointsButton
            // 
            this.changeSizePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeSizePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeSizePointsButton.Image")));
            this.changeSizePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeSizePointsButton.Name = "changeSizePointsButton";
            this.changeSizePointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeSizePointsButton.Text = "Symbol size";
            this.changeSizePointsButton.Click += new System.EventHandler(this.ChangeSizePointsButtonClick);
            // 
            // exportSelectionFullMatrixButton
            // 
            this.exportSelectionFullMatrixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSelectionFullMatrixButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSelectionFullMatrixButton.Image")));
            this.exportSelectionFullMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSelectionFullMatrixButton.Name = "exportSelectionFullMatrixButton";
            this.exportSelectionFullMatrixButton.Size = new System.Drawing.Size(23, 22);
            this.exportSelectionFullMatrixButton.Text = "Export selection";
            this.exportSelectionFullMatrixButton.ToolTipText = "Export selection (indicate in full matrix)";
            this.exportSelectionFullMatrixButton.Click += new System.EventHandler(this.ExportSelectionFullMatrixButtonClick);
            // 
            // exportSelectionReducedMatrixButton
            // 
            this.exportSelectionReducedMatrixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSelectionReducedMatrixButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSelectionReducedMatrixButton.Image")));
            this.exportSelectionReducedMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSelectionReducedMatrixButton.Name = "exportSelectionReducedMatrixButton";
            this.exportSelectionReducedMatrixButton.Size = new System.Drawing.Size(23, 22);
            this.exportSelectionReducedMatrixButton.Text = "exportSelectionReducedMatrixButton";
            this.exportSelectionReducedMatrixButton.ToolTipText = "Export selection (reduce matrix)";
            this.exportSelectionReducedMatrixButton.Click += new System.EventHandler(this.ExportSelectionReducedMatrixButtonClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.categoriesTableView);
            this.tabPage2.Controls.Add(this.toolStrip3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(578, 710);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Categories";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // categoriesTableView
            // 
            this.categoriesTableView.ColumnFooterHeight = 0;
            this.categoriesTableView.ColumnHeaderHeight = 47;
            this.categoriesTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesTableView.HasHelp = true;
            this.categoriesTableView.HasShowInPerseus = false;
            this.categoriesTableView.Location = new System.Drawing.Point(0, 25);
            this.categoriesTableView.Margin = new System.Windows.Forms.Padding(0);
            this.categoriesTableView.MultiSelect = true;
            this.categoriesTableView.Name = "categoriesTableView";
            this.categoriesTableView.RowFooterWidth = 0;
            this.categoriesTableView.RowHeaderWidth = 70;
            this.categoriesTableView.Size = new System.Drawing.Size(578, 685);
            this.categoriesTableView.Sortable = true;
            this.categoriesTableView.TabIndex = 0;
            this.categoriesTableView.TableModel = null;
            this.categoriesTableView.VisibleX = 0;
            this.categoriesTableView.VisibleY = 0;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeColorCategoriesButton,
            this.changeTypeCategoriesButton,
            this.changeSizeCategoriesButton,
            this.multipleColorsButton,
            this.multipleSymbolsButton});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(578, 25);
            this.toolStrip3.TabIndex = 1;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // changeColorCategoriesButton
            // 
            this.changeColorCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeColorCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeColorCategoriesButton.Image")));
            this.changeColorCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeColorCategoriesButton.Name = "changeColorCategoriesButton";
            this.changeColorCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeColorCategoriesButton.Text = "Symbol color";
            this.changeColorCategoriesButton.Click += new System.EventHandler(this.ChangeColorCategoriesButtonClick);
            // 
            // changeTypeCategoriesButton
            // 
            this.changeTypeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeTypeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeTypeCategoriesButton.Image")));
            this.changeTypeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeTypeCategoriesButton.Name = "changeTypeCategoriesButton";
            this.changeTypeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeTypeCategoriesButton.Text = "Symbol type";
            this.changeTypeCategoriesButton.Click += new System.EventHandler(this.ChangeTypeCategoriesButtonClick);
            // 
            // changeSizeCategoriesButton
            // 
            this.changeSizeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeSizeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeSizeCategoriesButton.Image")));
            this.changeSizeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeSizeCategoriesButton.Name = "changeSizeCategoriesButton";
            this.changeSizeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeSizeCategoriesButton.Text = "Symbol size";
            this.changeSizeCategoriesButton.Click += new System.EventHandler(this.ChangeSizeCategoriesButtonClick);
            // 
            // multipleColorsButton
            // 
            this.multipleColorsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.multipleColorsButton.Image = ((System.Drawing.Image)(resources.GetObject("multipleColorsButton.Image")));
            this.multipleColorsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.multipleColorsButton.Name = "multipleColorsButton";
            this.multipleColorsButton.Size = new System.Drawing.Size(23, 22);
            this.multipleColorsButton.Text = "Multiple colors";
            this.multipleColorsButton.Click += new System.EventHandler(this.MultipleColorsButtonClick);
            // 
            // multipleSymbolsButton
            // 
            this.multipleSymbolsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.multipleSymbolsButton.Image = ((System.Drawing.Image)(resources.GetObject("multipleSymbolsButton.Image")));
            this.multipleSymbolsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.multipleSymbolsButton.Name = "multipleSymbolsButton";
            this.multipleSymbolsButton.Size = new System.Drawing.Size(23, 22);
            this.multipleSymbolsButton.Text = "Multiple symbols";
            this.multipleSymbolsButton.Click += new System.EventHandler(this.MultipleSymbolsButtonClick);
            // 
            // tabPage6
            // 
            this.tabPage6.Controls.Add(this.correlationsTableView);
            this.tabPage6.Controls.Add(this.toolStrip7);
            this.tabPage6.Location = new System.Drawing.Point(4, 22);
            this.tabPage6.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage6.Name = "tabPage6";
            this.tabPage6.Size = new System.Drawing.Size(578, 710);
            this.tabPage6.TabIndex = 3;
            this.tabPage6.Text = "Correlations";
            this.tabPage6.UseVisualStyleBackColor = true;
            // 
            // correlationsTableView
            // 
            this.correlationsTableView.ColumnFooterHeight = 0;
            this.correlationsTableView.ColumnHeaderHeight = 26;
            this.correlationsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.correlationsTableView.HasHelp = true;
            this.correlationsTableView.HasShowInPerseus = false;
            this.correlationsTableView.Location = new System.Drawing.Point(0, 25);
            this.correlationsTableView.MultiSelect = true;
            this.correlationsTableView.Name = "correlationsTableView";
            this.correlationsTableView.RowFooterWidth = 0;
            this.correlationsTableView.RowHeaderWidth = 0;
            this.correlationsTableView.Size = new System.Drawing.Size(578, 685);
            this.correlationsTableView.Sortable = true;
            this.correlationsTableView.TabIndex = 3;
            this.correlationsTableView.TableModel = null;
            this.correlationsTableView.VisibleX = 0;
            this.correlationsTableView.VisibleY = 0;
            // 
            // toolStrip7
            // 
            this.toolStrip7.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.calculateButton});
            this.toolStrip7.Location = new System.Drawing.Point(0, 0);
            this.toolStrip7.Name = "toolStrip7";
            this.toolStrip7.Size = new System.Drawing.Size(578, 25);
            this.toolStrip7.TabIndex = 4;
            this.toolStrip7.Text = "toolStrip7";
            // 
            // calculateButton
            // 
            this.calculateButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.calculateButton.Image = ((System.Drawing.Image)(resources.GetObject("calculateButton.Image")));
            this.calculateButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.calculateButton.Name = "calculateButton";
            this.calculateButton.Size = new System.Drawing.Size(23, 22);
            this.calculateButton.Text = "Calculate selected rows";
            this.calculateButton.Click += new System.EventHandler(this.CalculateButtonClick);
            // 
            // ScatterPlotDataControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl3);
            this.Name = "ScatterPlotDataControl";
            this.Size = new System.Drawing.Size(586, 761);
            this.tabControl3.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabPage6.ResumeLayout(false);
            this.tabPage6.PerformLayout();
            this.toolStrip7.ResumeLayout(false);
            this.toolStrip7.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
