using System;
using System.Collections.Generic;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Matrix;

namespace PluginBasic.Util {
    /// <summary>
    /// The part of a points table that shows a matrix: columns named like the matrix's own, and
    /// one row per matrix row with its values.
    /// </summary>
    internal static class MatrixRowsTable {
        /// <summary>
        /// Adds a column per name and returns their indices in the table.
        /// </summary>
        internal static int[] AddColumns(DataTable2 table, IList<string> names, ColumnType type) {
            int[] indices = new int[names.Count];
            for (int i = 0; i < indices.Length; i++) {
                indices[i] = table.ColumnCount;
                table.AddColumn(names[i], 70, type);
            }
            return indices;
        }

        /// <summary>
        /// Adds the matrix's text, expression, numeric and category columns (the categories of a
        /// row joined by ';'), and a row per matrix row: newRow begins it with the table's
        /// columns before these, and the row's values complete it.
        /// </summary>
        internal static void AddRows(DataTable2 table, IMatrixData mdata, Func<DataRow2> newRow) {
            int[] stringCols = AddColumns(table, mdata.StringColumnNames, ColumnType.Text);
            int[] expressionCols = AddColumns(table, mdata.ExpressionColumnNames, ColumnType.Numeric);
            int[] numericCols = AddColumns(table, mdata.NumericColumnNames, ColumnType.Numeric);
            int[] categoryCols = AddColumns(table, mdata.CategoryColumnNames, ColumnType.Text);
            for (int row = 0; row < mdata.RowCount; row++) {
                DataRow2 r = newRow();
                for (int i = 0; i < stringCols.Length; i++) {
                    r[stringCols[i]] = mdata.StringColumns[i][row];
                }
                for (int i = 0; i < expressionCols.Length; i++) {
                    r[expressionCols[i]] = (double) mdata[row, i];
                }
                for (int i = 0; i < numericCols.Length; i++) {
                    r[numericCols[i]] = mdata.NumericColumns[i][row];
                }
                for (int i = 0; i < categoryCols.Length; i++) {
                    r[categoryCols[i]] = StringUtils.Concat(";", mdata.GetCategoryColumnEntryAt(i, row));
                }
                table.AddRow(r);
            }
        }
    }
}
