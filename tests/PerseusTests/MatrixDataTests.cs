/*
 * Checks MatrixData, the table of expression values that carries annotation columns alongside. The
 * tests cover adding columns of the four annotation kinds and the rule for clashing names,
 * extracting rows so that every per-row structure is reordered alike, and cloning into a copy that
 * shares nothing the test changes with its source. Each test builds its own matrix through
 * CreateMatrix, so changes made in one test never reach another.
 */
using System.Collections.Generic;
using PerseusLib.Data.Matrix;
using Xunit;

namespace PerseusTests {
    public class MatrixDataTests {
        /// <summary>
        /// Three rows, two expression columns and one annotation column of each kind.
        /// </summary>
        internal static MatrixData CreateMatrix() {
            MatrixData mdata = new MatrixData();
            // Clear runs before any column is set, in the same order ProcessingTests.Matrix uses.
            mdata.Clear();
            mdata.Name = "test";
            mdata.ExpressionColumnNames = new List<string> { "A", "B" };
            mdata.ExpressionColumnDescriptions = new List<string> { "", "" };
            mdata.ExpressionValues = new float[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } };
            // The imputed flags need the same three-by-two shape as the values; a new bool array
            // starts all false.
            mdata.IsImputed = new bool[3, 2];
            // Row 2 holds two categories at once, so the extraction test can find both at row 0
            // after moving it.
            mdata.AddCategoryColumn("Group", "", new[] { new[] { "x" }, new[] { "y" }, new[] { "x", "y" } });
            mdata.AddNumericColumn("Score", "", new double[] { 0.1, 0.2, 0.3 });
            mdata.AddStringColumn("Gene", "", new[] { "g1", "g2", "g3" });
            // Row 2 gets an empty array, a row with no masses at all.
            mdata.AddMultiNumericColumn("Masses", "", new[] { new double[] { 1 }, new double[] { 2, 3 }, new double[0] });
            return mdata;
        }

        [Fact]
        public void AddedColumnsOfEachKindAreCountedAndNamedUniquely() {
            MatrixData mdata = CreateMatrix();
            Assert.Equal(1, mdata.CategoryColumnCount);
            Assert.Equal(1, mdata.NumericColumnCount);
            Assert.Equal(1, mdata.StringColumnCount);
            Assert.Equal(1, mdata.MultiNumericColumnCount);
            // Entry (column 0, row 2) is the row's own pair; the column's values list x and y once
            // each, although each occurs in two rows.
            Assert.Equal(new[] { "x", "y" }, mdata.GetCategoryColumnEntryAt(0, 2));
            Assert.Equal(new[] { "x", "y" }, mdata.GetCategoryColumnValuesAt(0));
            // A name taken by a column of any other kind gets "_" added.
            mdata.AddNumericColumn("Gene", "", new double[3]);
            mdata.AddStringColumn("A", "", new string[3]);
            Assert.Equal("Gene_", mdata.NumericColumnNames[1]);
            Assert.Equal("A_", mdata.StringColumnNames[1]);
        }

        [Fact]
        public void ExtractedRowsKeepEveryPerRowStructureInStep() {
            MatrixData mdata = CreateMatrix();
            // The index order decides the new order: row 0 becomes old row 2, row 1 old row 0, and
            // old row 1 is dropped.
            mdata.ExtractExpressionRows(new[] { 2, 0 });
            Assert.Equal(2, mdata.RowCount);
            Assert.Equal(new float[] { 5, 6 }, mdata.GetExpressionRow(0));
            Assert.Equal(new float[] { 1, 2 }, mdata.GetExpressionRow(1));
            Assert.Equal(new[] { "x", "y" }, mdata.GetCategoryColumnEntryAt(0, 0));
            Assert.Equal(new[] { 0.3, 0.1 }, mdata.NumericColumns[0]);
            Assert.Equal(new[] { "g3", "g1" }, mdata.StringColumns[0]);
            // Old row 0's masses, {1}, now sit at row 1.
            Assert.Equal(new double[] { 1 }, mdata.MultiNumericColumns[0][1]);
        }

        [Fact]
        public void CloneIsIndependentOfItsSource() {
            MatrixData mdata = CreateMatrix();
            // The clone gets a new Id but keeps the Name.
            MatrixData clone = (MatrixData)mdata.Clone();
            Assert.NotEqual(mdata.Id, clone.Id);
            Assert.Equal(mdata.Name, clone.Name);
            // Each line below changes a different structure of the clone: values, numeric, string
            // and category columns, column names and finally the row count.
            clone[0, 0] = 100;
            clone.NumericColumns[0][0] = 100;
            clone.StringColumns[0][0] = "changed";
            clone.GetCategoryColumnAt(0)[0][0] = "changed";
            clone.ExpressionColumnNames[0] = "changed";
            clone.ExtractExpressionRows(new[] { 1 });
            Assert.Equal(1, mdata[0, 0]);
            Assert.Equal(0.1, mdata.NumericColumns[0][0]);
            Assert.Equal("g1", mdata.StringColumns[0][0]);
            Assert.Equal("x", mdata.GetCategoryColumnAt(0)[0][0]);
            Assert.Equal("A", mdata.ExpressionColumnNames[0]);
            Assert.Equal(3, mdata.RowCount);
        }
    }
}
