using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Base;
using BaseLib.Forms.Table;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Util;
using PluginBasic.Scatter3D;
using Utils.Num.Calc;
using Utils.Num.Corr;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// What a scatter plot shows. With rows false the points are the matrix rows and the axes
    /// are its expression, numeric and multi-numeric columns; with rows true the points are the
    /// expression columns and the axes are the expression rows followed by the numeric rows.
    /// It also keeps what the user adds to the plot (point looks, correlations computed,
    /// equations, polygons). Serializable, so everything held here must be serializable as well.
    /// </summary>
    [Serializable]
    public class ScatterPlotResult : IAnalysisResult
    {
        internal readonly IMatrixData mdata;
        internal readonly bool rows;
        /// <summary>
        /// The names of the axes the plot can show, in the order GetCol1 and GetNumColName take.
        /// </summary>
        internal readonly string[] colNames;
        /// <summary>
        /// One row per point: its colour, symbol type and size, then its annotations.
        /// </summary>
        internal readonly DataTable2 pointsTable;
        internal int colorIndex;
        internal int typeIndex;
        internal int sizeIndex;
        /// <summary>
        /// The correlations of the two axes shown: column 0 the value, column 1 the formula.
        /// </summary>
        internal readonly DataTable2 correlationsTable;
        internal readonly Dictionary<Tuple<int, int>, float[]> correlationCache = new Dictionary<Tuple<int, int>, float[]>();
        /// <summary>
        /// The formulas computed as soon as two axes are chosen (Pearson, Spearman), sorted; the
        /// slower ones (Kendall's tau) only on request.
        /// </summary>
        internal readonly int[] precalcCorrInds = {0, 1};
        internal readonly DataTable2 equationsTable;
        /// <summary>
        /// Parallel to the rows of equationsTable.
        /// </summary>
        internal readonly List<Function> equations = new List<Function>();
        internal int equationNameIndex;
        internal int equationColorIndex;
        internal int equationWidthIndex;
        internal int equationStyleIndex;
        internal int equationMinXIndex;
        internal int equationMaxXIndex;
        internal int equationInverseIndex;
        /// <summary>
        /// One row per polygon, parallel to polygonTables.
        /// </summary>
        internal readonly DataTable2 polygonSummaryTable;
        /// <summary>
        /// The points of each polygon: x, y, x err up, x err down, y err up, y err down, labels.
        /// </summary>
        internal readonly IList<DataTable2> polygonTables = new List<DataTable2>();
        internal readonly List<string> polygonNames = new List<string>();
        internal int polygonNameIndex;
        internal int polygonLineColorIndex;
        internal int polygonLineWidthIndex;
        internal int polygonLineStyleIndex;
        internal int polygonSymbolColorIndex;
        internal int polygonSymbolTypeIndex;
        internal int polygonSymbolSizeIndex;
        internal int polygonHorizErrIndex;
        internal int polygonVertErrIndex;
        internal int polygonErrLineWidthIndex;
        internal int polygonErrSizeIndex;

        public ScatterPlotResult(IMatrixData mdata, bool rows)
        {
            this.mdata = mdata;
            this.rows = rows;
            colNames = rows
                ? ArrayUtils.Concat(GetExpressionRowNames(), mdata.NumericRowNames)
                : ArrayUtils.Concat(ArrayUtils.Concat(mdata.ExpressionColumnNames, mdata.NumericColumnNames), mdata.MultiNumericColumnNames);
            pointsTable = rows ? InitColumnPointsTable() : InitRowPointsTable();
            correlationsTable = new DataTable2("Correlations", "");
            correlationsTable.AddColumn("Value", 80, ColumnType.Numeric);
            correlationsTable.AddColumn("Correlation", 200, ColumnType.Text);
            equationsTable = InitEquationsTable();
            polygonSummaryTable = InitPolygonSummaryTable();
        }

        public string Heading
        {
            get { return "Scatter plot"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix)
        {
            return new WindowsFormsHost {Child = new ScatterPlotControl(this, newMatrix)};
        }

        /// <summary>
        /// The names of the matrix rows: the first text column, or "Row 1", "Row 2"... without one.
        /// </summary>
        internal string[] GetExpressionRowNames()
        {
            var names = new string[mdata.RowCount];
            for (int i = 0; i < names.Length; i++)
            {
                names[i] = mdata.StringColumnCount > 0 ? mdata.StringColumns[0][i] : "Row " + (i + 1);
            }
            return names;
        }

        internal string GetNumColName(int index)
        {
            if (!rows)
            {
                return ScatterPlot3DResult.GetNumColName(mdata, index);
            }
            return index < 0 ? "" : colNames[index];
        }

        /// <summary>
        /// The values of axis index, one (or several, multi-numeric) per point; none for a
        /// negative index (while an axis box has no choice yet).
        /// </summary>
        internal ScatterPlotValues GetCol1(int index)
        {
            if (index < 0)
            {
                return new ScatterPlotValues(new double[0]);
            }
            if (!rows)
            {
                return ScatterPlot3DResult.GetNumCol(mdata, index);
            }
            if (index < mdata.RowCount)
            {
                return new ScatterPlotValues(ArrayUtils.ToDoubles(mdata.GetExpressionRow(index)));
            }
            return new ScatterPlotValues(mdata.NumericRows[index - mdata.RowCount]);
        }

        /// <summary>
        /// A column of the matrix as numbers, one per row: the expression columns, then the
        /// numeric ones.
        /// </summary>
        internal double[] GetCol(int index)
        {
            if (index < mdata.ExpressionColumnCount)
            {
                return ArrayUtils.ToDoubles(mdata.GetExpressionColumn(index));
            }
            return (double[])mdata.NumericColumns[index - mdata.ExpressionColumnCount].Clone();
        }

        internal SymbolProperties GetPointProperties(int index)
        {
            return new SymbolProperties((Color)pointsTable.GetEntry(index, colorIndex), (int)pointsTable.GetEntry(index, sizeIndex),
                (int)pointsTable.GetEntry(index, typeIndex));
        }

        /// <summary>
        /// Points are the matrix rows: their text, expression, numeric and category values.
        /// </summary>
        private DataTable2 InitRowPointsTable()
        {
            DataTable2 table = NewPointsTable();
            MatrixRowsTable.AddRows(table, mdata, () => NewPointRow(table));
            return table;
        }

        /// <summary>
        /// Points are the expression columns: their name, numeric and category row values.
        /// </summary>
        private DataTable2 InitColumnPointsTable()
        {
            DataTable2 table = NewPointsTable();
            int nameCol = table.ColumnCount;
            table.AddColumn("Column", 100, ColumnType.Text);
            int[] numericRows = MatrixRowsTable.AddColumns(table, mdata.NumericRowNames, ColumnType.Numeric);
            int[] categoryRows = MatrixRowsTable.AddColumns(table, mdata.CategoryRowNames, ColumnType.Text);
            for (int col = 0; col < mdata.ExpressionColumnCount; col++)
            {
                DataRow2 r = NewPointRow(table);
                r[nameCol] = mdata.ExpressionColumnNames[col];
                for (int i = 0; i < numericRows.Length; i++)
                {
                    r[numericRows[i]] = mdata.NumericRows[i][col];
                }
                for (int i = 0; i < categoryRows.Length; i++)
                {
                    r[categoryRows[i]] = StringUtils.Concat(";", mdata.GetCategoryRowEntryAt(i, col));
                }
                table.AddRow(r);
            }
            return table;
        }

        private DataTable2 NewPointsTable()
        {
            var table = new DataTable2("Table", "");
            table.AddColumn("Symbol color", 60, ColumnType.Color);
            table.AddColumn("Symbol type", 60, ColumnType.Integer);
            table.AddColumn("Symbol size", 60, ColumnType.Integer);
            colorIndex = table.GetColumnIndex("Symbol color");
            typeIndex = table.GetColumnIndex("Symbol type");
            sizeIndex = table.GetColumnIndex("Symbol size");
            return table;
        }

        /// <summary>
        /// Every point starts as a black filled circle (symbol type 1) of size 5.
        /// </summary>
        private DataRow2 NewPointRow(DataTable2 table)
        {
            DataRow2 r = table.NewRow();
            r[colorIndex] = Color.Black;
            r[typeIndex] = 1;
            r[sizeIndex] = 5;
            return r;
        }


        private DataTable2 InitEquationsTable()
        {
            var table = new DataTable2("Table", "");
            table.AddColumn("Equation", 100, ColumnType.Text);
            table.AddColumn("Line color", 70, ColumnType.Color);
            table.AddColumn("Line width", 70, ColumnType.Integer);
            table.AddColumn("Line style", 70, ColumnType.Category);
            table.AddColumn("Min. x", 70, ColumnType.Numeric);
            table.AddColumn("Max. x", 70, ColumnType.Numeric);
            table.AddColumn("Inverse", 60, ColumnType.Text);
            equationNameIndex = table.GetColumnIndex("Equation");
            equationColorIndex = table.GetColumnIndex("Line color");
            equationWidthIndex = table.GetColumnIndex("Line width");
            equationStyleIndex = table.GetColumnIndex("Line style");
            equationMinXIndex = table.GetColumnIndex("Min. x");
            equationMaxXIndex = table.GetColumnIndex("Max. x");
            equationInverseIndex = table.GetColumnIndex("Inverse");
            return table;
        }

        /// <summary>
        /// A new equation is the identity "x", a solid black line of width 1 over the whole x range.
        /// </summary>
        internal void AddEquation()
        {
            DataRow2 row = equationsTable.NewRow();
            row[equationNameIndex] = "x";
            row[equationColorIndex] = Color.Black;
            row[equationWidthIndex] = 1;
            row[equationStyleIndex] = 0;
            row[equationMinXIndex] = double.NaN;
            row[equationMaxXIndex] = double.NaN;
            row[equationInverseIndex] = false;
            equationsTable.AddRow(row);
            string error;
            equations.Add(Function.CreateFromString("x", "x", out error));
        }

        internal void DeleteEquation(int index)
        {
            equationsTable.RemoveRow(index);
            equations.RemoveAt(index);
        }

        internal void SetEquation(Function function, int index)
        {
            equations[index] = function;
        }

        internal int GetEquationCount()
        {
            return equations.Count;
        }

        internal Function GetEquation(int index)
        {
            return equations[index];
        }

        internal EquationProperties GetEquationProperties(int index)
        {
            return new EquationProperties((Color)equationsTable.GetEntry(index, equationColorIndex),
                (int)equationsTable.GetEntry(index, equationWidthIndex),
                DashStyles.DashStyleFromIndex((int)equationsTable.GetEntry(index, equationStyleIndex)),
                (double)equationsTable.GetEntry(index, equationMinXIndex), (double)equationsTable.GetEntry(index, equationMaxXIndex),
                (bool)equationsTable.GetEntry(index, equationInverseIndex));
        }

        private DataTable2 InitPolygonSummaryTable()
        {
            var table = new DataTable2("Table", "");
            table.AddColumn("Name", 100, ColumnType.Text);
            table.AddColumn("Line color", 70, ColumnType.Color);
            table.AddColumn("Line width", 70, ColumnType.Integer);
            table.AddColumn("Line style", 70, ColumnType.Integer);
            table.AddColumn("Symbol color", 70, ColumnType.Color);
            table.AddColumn("Symbol type", 70, ColumnType.Integer);
            table.AddColumn("Symbol size", 70, ColumnType.Integer);
            table.AddColumn("Horizontal error bars", 70, ColumnType.Text);
            table.AddColumn("Vertical error bars", 70, ColumnType.Text);
            table.AddColumn("Error bar line width", 70, ColumnType.Integer);
            table.AddColumn("Error bar size", 70, ColumnType.Integer);
            polygonNameIndex = table.GetColumnIndex("Name");
            polygonLineColorIndex = table.GetColumnIndex("Line color");
            polygonLineWidthIndex = table.GetColumnIndex("Line width");
            polygonLineStyleIndex = table.GetColumnIndex("Line style");
            polygonSymbolColorIndex = table.GetColumnIndex("Symbol color");
            polygonSymbolTypeIndex = table.GetColumnIndex("Symbol type");
            polygonSymbolSizeIndex = table.GetColumnIndex("Symbol size");
            polygonHorizErrIndex = table.GetColumnIndex("Horizontal error bars");
            polygonVertErrIndex = table.GetColumnIndex("Vertical error bars");
            polygonErrLineWidthIndex = table.GetColumnIndex("Error bar line width");
            polygonErrSizeIndex = table.GetColumnIndex("Error bar size");
            return table;
        }

        /// <summary>
        /// Appends the polygon as the last row of the summary. It is drawn in a predefined colour
        /// of its own, with filled circles of size 5, and with error bars in the directions it
        /// has any error for.
        /// </summary>
        internal void AddPolygon(double[] x, double[] xErrUp, double[] xErrDown, double[] y, double[] yErrUp, double[] yErrDown,
            string[] labels, string name)
        {
            var table = new DataTable2(name, "");
            table.AddColumn("x", 70, ColumnType.Numeric);
            table.AddColumn("y", 70, ColumnType.Numeric);
            table.AddColumn("x err up", 70, ColumnType.Numeric);
            table.AddColumn("x err down", 70, ColumnType.Numeric);
            table.AddColumn("y err up", 70, ColumnType.Numeric);
            table.AddColumn("y err down", 70, ColumnType.Numeric);
            table.AddColumn("labels", 100, ColumnType.Text);
            for (int i = 0; i < x.Length; i++)
            {
                DataRow2 r = table.NewRow();
                r[0] = x[i];
                r[1] = y[i];
                r[2] = xErrUp[i];
                r[3] = xErrDown[i];
                r[4] = yErrUp[i];
                r[5] = yErrDown[i];
                r[6] = labels[i];
                table.AddRow(r);
            }
            polygonTables.Add(table);
            Color color = FormUtil.GetPredefinedColor(polygonSummaryTable.RowCount);
            DataRow2 row = polygonSummaryTable.NewRow();
            row[polygonNameIndex] = name;
            row[polygonLineColorIndex] = color;
            row[polygonLineWidthIndex] = 1;
            row[polygonLineStyleIndex] = 0;
            row[polygonSymbolColorIndex] = color;
            row[polygonSymbolTypeIndex] = 1;
            row[polygonSymbolSizeIndex] = 5;
            row[polygonHorizErrIndex] = HasFinite(xErrUp) || HasFinite(xErrDown);
            row[polygonVertErrIndex] = HasFinite(yErrUp) || HasFinite(yErrDown);
            row[polygonErrLineWidthIndex] = 1;
            row[polygonErrSizeIndex] = 4;
            polygonSummaryTable.AddRow(row);
        }

        internal void DeletePolygon(int index)
        {
            polygonSummaryTable.RemoveRow(index);
            polygonTables.RemoveAt(index);
            polygonNames.RemoveAt(index);
        }

        internal int GetPolygonCount()
        {
            return polygonTables.Count;
        }

        /// <summary>
        /// The x and y values of the polygon's points, in their order.
        /// </summary>
        internal double[][] GetPolygon(int index)
        {
            return new[] {GetPolygonColumn(index, 0), GetPolygonColumn(index, 1)};
        }

        /// <summary>
        /// Column col of the polygon's points (see polygonTables).
        /// </summary>
        internal double[] GetPolygonColumn(int index, int col)
        {
            DataTable2 table = polygonTables[index];
            var values = new double[table.RowCount];
            for (int i = 0; i < values.Length; i++)
            {
                values[i] = (double)table.GetEntry(i, col);
            }
            return values;
        }

        internal SymbolLineProperties GetPolygonProperties(int index)
        {
            var symbol = new SymbolProperties((Color)polygonSummaryTable.GetEntry(index, polygonSymbolColorIndex),
                (int)polygonSummaryTable.GetEntry(index, polygonSymbolSizeIndex), (int)polygonSummaryTable.GetEntry(index, polygonSymbolTypeIndex));
            var line = new LineProperties((Color)polygonSummaryTable.GetEntry(index, polygonLineColorIndex),
                (int)polygonSummaryTable.GetEntry(index, polygonLineWidthIndex),
                DashStyles.DashStyleFromIndex((int)polygonSummaryTable.GetEntry(index, polygonLineStyleIndex)));
            return new SymbolLineProperties(symbol, line);
        }

        private static bool HasFinite(IEnumerable<double> values)
        {
            foreach (double v in values)
            {
                if (!double.IsNaN(v) && !double.IsInfinity(v))
                {
                    return true;
                }
            }
            return false;
        }
    }
}
