using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Util;

namespace PluginBasic.Scatter3D
{
    /// <summary>
    /// The matrix a 3D scatter plot shows and pointsTable with one row per matrix row:
    /// the look given to each point (colour, symbol type, size) and the row's values.
    /// Serializable, so everything held here must be serializable as well.
    /// </summary>
    [Serializable]
    public class ScatterPlot3DResult : IAnalysisResult
    {
        internal readonly IMatrixData matrixData;
        internal readonly DataTable2 pointsTable;
        internal int colorIndex;
        internal int typeIndex;
        internal int sizeIndex;

        public ScatterPlot3DResult(IMatrixData matrixData)
        {
            this.matrixData = matrixData;
            pointsTable = InitPointsTable();
        }

        public string Heading
        {
            get { return "3D scatter plot"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix)
        {
            return new WindowsFormsHost {Child = new ScatterPlot3DControl(this, newMatrix)};
        }

        /// <summary>
        /// One row per matrix row. Every point starts as a black filled circle (symbol type 1) of
        /// size 4; the row's text, expression, numeric and category values follow.
        /// </summary>
        private DataTable2 InitPointsTable()
        {
            var table = new DataTable2("Table", "");
            table.AddColumn("Symbol color", 60, ColumnType.Color);
            table.AddColumn("Symbol type", 60, ColumnType.Integer);
            table.AddColumn("Symbol size", 60, ColumnType.Integer);
            colorIndex = table.GetColumnIndex("Symbol color");
            typeIndex = table.GetColumnIndex("Symbol type");
            sizeIndex = table.GetColumnIndex("Symbol size");
            MatrixRowsTable.AddRows(table, matrixData, () =>
            {
                DataRow2 r = table.NewRow();
                r[colorIndex] = Color.Black;
                r[typeIndex] = 1;
                r[sizeIndex] = 4;
                return r;
            });
            return table;
        }


        /// <summary>
        /// A copy of the matrix with the category column "Selection", "+" for the rows isSelected
        /// gives true for.
        /// </summary>
        internal IMatrixData ExportSelection(Func<int, bool> isSelected)
        {
            IMatrixData data = (IMatrixData)matrixData.Clone();
            var selection = new string[data.RowCount][];
            for (int i = 0; i < selection.Length; i++)
            {
                // Every row needs a non-null entry. Unselected rows get an empty value list and
                // selected rows get "+".
                selection[i] = new string[0];
            }
            for (int i = 0; i < selection.Length; i++)
            {
                if (isSelected(i))
                {
                    selection[i] = new[] {"+"};
                }
            }
            data.AddCategoryColumn("Selection", "This column indicates which data points were selcted in the scatter plot.", selection);
            return data;
        }

        /// <summary>
        /// Turns a combined list index into a column name. A negative index (no selection) gives
        /// "". Example with 3 expression and 2 numeric columns: index 4 gives
        /// NumericColumnNames[1], and index 5 gives MultiNumericColumnNames[0].
        /// </summary>
        public static string GetNumColName(IMatrixData data, int i)
        {
            if (i < 0)
            {
                return "";
            }
            if (i < data.ExpressionColumnCount)
            {
                return data.ExpressionColumnNames[i];
            }
            i -= data.ExpressionColumnCount;
            if (i < data.NumericColumnCount)
            {
                return data.NumericColumnNames[i];
            }
            i -= data.NumericColumnCount;
            return data.MultiNumericColumnNames[i];
        }

        /// <summary>
        /// Same index decoding as GetNumColName. Expression values are copied row by row into a new
        /// array, while numeric and multi-numeric columns are passed in directly.
        /// </summary>
        public static ScatterPlotValues GetNumCol(IMatrixData data, int index)
        {
            if (index < data.ExpressionColumnCount)
            {
                double[] values = new double[data.RowCount];
                for (int i = 0; i < values.Length; i++)
                {
                    values[i] = data[i, index];
                }
                return new ScatterPlotValues(values);
            }
            index = index - data.ExpressionColumnCount;
            if (index < data.NumericColumnCount)
            {
                return new ScatterPlotValues(data.NumericColumns[index]);
            }
            index = index - data.NumericColumnCount;
            return new ScatterPlotValues(data.MultiNumericColumns[index]);
        }
    }
}
