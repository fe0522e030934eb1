/*
 * Displays an IMatrixData set in the WPF TableView by building a VirtualDataTable2 from it.
 * Columns are added group by group in a fixed order: expression, category, numeric, string, then
 * multi-numeric. A "Type" annotation row is added first, followed by one annotation row per
 * category row and per numeric row. Cell values come from the GetRowData delegate, which builds
 * each row from the matrix in that same group order. CreateColumns, CreateTypeRow and the delegate
 * must therefore keep identical group sequences.
 */
using BaseLib.Forms.Table;
using BaseLib.Num;
using BaseLib.Util;
using BaseLib.Wpf;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;

namespace PerseusLib.Data.Matrix {
    /// <summary>
    /// Interaction logic for MatrixControl.xaml
    /// </summary>
    public partial class MatrixControl : UserControl {
        public MatrixControl() {
            InitializeComponent();
        }

        public void SetData(IData data) {
            // The explicit cast throws InvalidCastException when the data is not an IMatrixData,
            // so only matrix data may be passed here.
            TableView.TableModel = CreateMatrixTable((IMatrixData) data);
        }

        private static ITableModel CreateMatrixTable(IMatrixData mdata) {
            var table = new VirtualDataTable2(mdata.Name, mdata.Description, mdata.RowCount);
            CreateColumns(mdata, table);
            CreateAnnotationRows(mdata, table);
            // The delegate captures mdata itself, so every call reads the matrix's current values
            // for the given row index rather than a snapshot.
            table.GetRowData = delegate(int row) {
                var rowData = new List<object>();
                for (int col = 0; col < mdata.ExpressionColumnCount; col++)
                    rowData.Add(NumUtils.RoundSignificantDigits(mdata[row, col], 6));
                for (int col = 0; col < mdata.CategoryColumnCount; col++)
                    rowData.Add(StringUtils.Concat(";", mdata.GetCategoryColumnEntryAt(col, row) ?? new string[0]));
                for (int col = 0; col < mdata.NumericColumnCount; col++)
                    rowData.Add(NumUtils.RoundSignificantDigits(mdata.NumericColumns[col][row], 6));
                for (int col = 0; col < mdata.StringColumnCount; col++)
                    rowData.Add(mdata.StringColumns[col][row]);
                for (int col = 0; col < mdata.MultiNumericColumnCount; col++)
                    rowData.Add(StringUtils.Concat(";", mdata.MultiNumericColumns[col][row] ?? new double[0]));
                return rowData.ToArray();
            };
            return table;
        }

        private static void CreateColumns(IMatrixData mdata, TableModelImpl table) { 
            for (int col = 0; col < mdata.ExpressionColumnCount; col++) {
                // A description list shorter than the column count is allowed: missing
                // descriptions fall back to the column name. For example, 3 names with 1
                // description give columns 1 and 2 their names as descriptions.
                string description = col < mdata.ExpressionColumnDescriptions.Count
                    ? mdata.ExpressionColumnDescriptions[col]
                    : mdata.ExpressionColumnNames[col];
                // Every column is created with width 60, whatever its type.
                table.AddColumn(mdata.ExpressionColumnNames[col], 60, ColumnType.Double, description);
            }
            for (int col = 0; col < mdata.CategoryColumnCount; col++) {
                string description = col < mdata.CategoryColumnDescriptions.Count
                    ? mdata.CategoryColumnDescriptions[col]
                    : mdata.CategoryColumnNames[col];
                table.AddColumn(mdata.CategoryColumnNames[col], 60, ColumnType.CategoryMulti, description);
            }
            for (int col = 0; col < mdata.NumericColumnCount; col++) {
                string description = col < mdata.NumericColumnDescriptions.Count
                    ? mdata.NumericColumnDescriptions[col]
                    : mdata.NumericColumnNames[col];
                table.AddColumn(mdata.NumericColumnNames[col], 60, ColumnType.Numeric, description);
            }
            for (int col = 0; col < mdata.StringColumnCount; col++) {
                string description = col < mdata.StringColumnDescriptions.Count
                    ? mdata.StringColumnDescriptions[col]
                    : mdata.StringColumnNames[col];
                table.AddColumn(mdata.StringColumnNames[col], 60, ColumnType.String, description);
            }
            for (int col = 0; col < mdata.MultiNumericColumnCount; col++) {
                string description = col < mdata.MultiNumericColumnDescriptions.Count
                    ? mdata.MultiNumericColumnDescriptions[col]
                    : mdata.MultiNumericColumnNames[col];
                table.AddColumn(mdata.MultiNumericColumnNames[col], 60, ColumnType.MultiNumeric, description);
            }
        }

        private static void CreateAnnotationRows(IMatrixData mdata, TableModelImpl table) {
            // The type row is added before the category and numeric annotation rows.
            CreateTypeRow(mdata, table);
            for (int i = 0; i < mdata.CategoryRowCount; i++) {
                var annotations = table.NewAnnotationRow();
                // Only the expression columns get category-row values. The other columns keep
                // whatever NewAnnotationRow put in them.
                for (int col = 0; col < mdata.ExpressionColumnCount; col++)
                    annotations[col] = StringUtils.Concat(";", mdata.GetCategoryRowAt(i)[col] ?? new string[0]);
                // Unlike the column descriptions, row names and descriptions are indexed directly
                // with no fallback.
                table.AddAnnotationRow(annotations, mdata.CategoryRowNames[i], mdata.CategoryRowDescriptions[i]);
            }
            for (int i = 0; i < mdata.NumericRowCount; i++) {
                var annotations = table.NewAnnotationRow();
                for (int col = 0; col < mdata.ExpressionColumnCount; col++)
                    annotations[col] = "" + mdata.NumericRows[i][col];
                table.AddAnnotationRow(annotations, mdata.NumericRowNames[i], mdata.NumericRowDescriptions[i]);
            }
        }

        private static void CreateTypeRow(IMatrixData mdata, TableModelImpl table) {
            var annotations = table.NewAnnotationRow();
            // index runs across all groups so entry k labels the k-th column added by
            // CreateColumns. For example, 2 expression and 1 category column give "Expression",
            // "Expression", "Category".
            int index = 0;
            for (int i = 0; i < mdata.ExpressionColumnCount; i++)
                annotations[index++] = "Expression";
            for (int i = 0; i < mdata.CategoryColumnCount; i++)
                annotations[index++] = "Category";
            for (int i = 0; i < mdata.NumericColumnCount; i++)
                annotations[index++] = "Numeric";
            for (int i = 0; i < mdata.StringColumnCount; i++)
                annotations[index++] = "Text";
            for (int i = 0; i < mdata.MultiNumericColumnCount; i++)
                annotations[index++] = "Multi-numeric";
            table.AddAnnotationRow(annotations, "Type", "Type of the column.");
        }
    }
}
