using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Util;

namespace PluginBasic.Profile
{
    /// <summary>
    /// The matrix whose expression rows a profile plot shows, each row a profile across the
    /// expression columns. profilesTable has one row per matrix row: its distance and q-value to
    /// the reference profile (columns 0 and 1, written by "Select neighbours"), the look of the
    /// profile, and the row's values. columnsTable has one row per expression column: its name,
    /// the colour of its label and its value in the reference profile (NaN = unset).
    /// Serializable, so everything held here must be serializable as well.
    /// </summary>
    [Serializable]
    public class ProfilePlotResult : IAnalysisResult
    {
        internal readonly IMatrixData matrixData;
        internal readonly DataTable2 profilesTable;
        internal readonly DataTable2 columnsTable;
        internal int lineColorIndex;
        internal int lineWidthIndex;
        internal int symbolColorIndex;
        internal int symbolTypeIndex;
        internal int symbolSizeIndex;
        internal int columnColorIndex;
        internal int profileIndex;
        internal int boxPlotLineWidth = 1;

        public ProfilePlotResult(IMatrixData matrixData)
        {
            this.matrixData = matrixData;
            this.profilesTable = this.InitProfilesTable();
            this.columnsTable = this.InitColumnsTable();
        }

        public string Heading
        {
            get { return "Profile plot"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix)
        {
            return new WindowsFormsHost {Child = new ProfilePlotControl(this, newMatrix)};
        }

        /// <summary>
        /// Every profile starts as a grey line of width 1 without symbols (type -1; a chosen
        /// symbol gets size 4). Distance and q-value are NaN until neighbours are searched. The
        /// row's text, expression, numeric and category values follow.
        /// </summary>
        private DataTable2 InitProfilesTable()
        {
            DataTable2 table = new DataTable2("Profiles", "");
            table.AddColumn("Distance", 70, ColumnType.Numeric, "Distance to the reference profile.");
            table.AddColumn("q-value", 70, ColumnType.Numeric, "Estimated false discovery rate of the distance.");
            table.AddColumn("Line color", 60, ColumnType.Color);
            table.AddColumn("Line width", 60, ColumnType.Integer);
            table.AddColumn("Symbol color", 60, ColumnType.Color);
            table.AddColumn("Symbol type", 60, ColumnType.Integer);
            table.AddColumn("Symbol size", 60, ColumnType.Integer);
            this.lineColorIndex = 2;
            this.lineWidthIndex = 3;
            this.symbolColorIndex = 4;
            this.symbolTypeIndex = 5;
            this.symbolSizeIndex = 6;
            MatrixRowsTable.AddRows(table, this.matrixData, () =>
            {
                DataRow2 r = table.NewRow();
                r[0] = double.NaN;
                r[1] = double.NaN;
                r[this.lineColorIndex] = Color.Gray;
                r[this.lineWidthIndex] = 1;
                r[this.symbolColorIndex] = Color.Gray;
                r[this.symbolTypeIndex] = -1;
                r[this.symbolSizeIndex] = 4;
                return r;
            });
            return table;
        }

        /// <summary>
        /// Labels start black and the reference profile unset. The column's category and numeric
        /// row values follow.
        /// </summary>
        private DataTable2 InitColumnsTable()
        {
            DataTable2 table = new DataTable2("Columns", "");
            table.AddColumn("Name", 150, ColumnType.Text);
            table.AddColumn("Color", 60, ColumnType.Color);
            table.AddColumn("Profile", 70, ColumnType.Numeric, "Value of the column in the reference profile.");
            this.columnColorIndex = 1;
            this.profileIndex = 2;
            int[] categoryRows = MatrixRowsTable.AddColumns(table, this.matrixData.CategoryRowNames, ColumnType.Text);
            int[] numericRows = MatrixRowsTable.AddColumns(table, this.matrixData.NumericRowNames, ColumnType.Numeric);
            for (int col = 0; col < this.matrixData.ExpressionColumnCount; col++)
            {
                DataRow2 r = table.NewRow();
                r[0] = this.matrixData.ExpressionColumnNames[col];
                r[this.columnColorIndex] = Color.Black;
                // The control reads this entry back with a cast to float.
                r[this.profileIndex] = float.NaN;
                for (int i = 0; i < categoryRows.Length; i++)
                    r[categoryRows[i]] = StringUtils.Concat(";", this.matrixData.GetCategoryRowEntryAt(i, col));
                for (int i = 0; i < numericRows.Length; i++)
                    r[numericRows[i]] = this.matrixData.NumericRows[i][col];
                table.AddRow(r);
            }
            return table;
        }


        /// <summary>
        /// The box plot of an expression column over all rows: minimum, lower quartile, median,
        /// upper quartile and maximum of its values that are not NaN, the quartiles interpolated
        /// between the sorted values (the p-quantile lies at position p·(n-1)). Null when the column
        /// has no value.
        /// </summary>
        internal double[] GetBoxPlot(int col)
        {
            List<double> values = new List<double>();
            foreach (float f in this.matrixData.GetExpressionColumn(col))
            {
                if (!float.IsNaN(f) && !float.IsInfinity(f))
                    values.Add(f);
            }
            if (values.Count == 0)
                return null;
            values.Sort();
            return new[] {values[0], Quantile(values, 0.25), Quantile(values, 0.5), Quantile(values, 0.75), values[values.Count - 1]};
        }

        private static double Quantile(IList<double> sorted, double p)
        {
            double pos = p * (sorted.Count - 1);
            int lower = (int) Math.Floor(pos);
            int upper = Math.Min(lower + 1, sorted.Count - 1);
            return sorted[lower] + (pos - lower) * (sorted[upper] - sorted[lower]);
        }
    }
}
