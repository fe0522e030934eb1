/*
 * Runs the "3D scatter plot" analysis with its default parameters and reads the result back by
 * axis index, through the static helpers on ScatterPlot3DResult. The axis indices cover expression
 * columns, then numeric ones, then multi-numeric ones. The first test also exports a row selection
 * into a new matrix. The second test shows that a matrix with only a text column gives a null
 * result and an error message.
 */
using System.Drawing;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data.Matrix;
using PluginBasic.Scatter3D;
using Xunit;

namespace PerseusTests {
    public class Scatter3DTests {
        /// <summary>
        /// No parameter is changed, because the lambda is empty. When the analysis fails it returns
        /// null, and the cast passes null through, so the caller checks pinfo.ErrString.
        /// </summary>
        private static ScatterPlot3DResult Run(MatrixData mdata, out ProcessInfo pinfo) {
            return (ScatterPlot3DResult)ProcessingTests.Analyze("3D scatter plot", mdata, p => { }, out pinfo);
        }

        [Fact]
        public void Scatter3DPlotsTheChosenColumnsAndExportsTheSelection() {
            // Three rows by two expression columns: Col0 holds 1, 3, 5 and Col1 holds 2, 4, 6, as
            // the single-value asserts below read back.
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2 }, { 3, 4 }, { 5, 6 } });
            mdata.AddNumericColumn("N", "", new double[] { 10, 20, 30 });
            // The middle row's multi-numeric entry is empty and must come back as an empty array,
            // not be dropped or shift the third row.
            mdata.AddMultiNumericColumn("M", "", new[] { new double[] { 1, 2 }, new double[0], new double[] { 3 } });
            // The axis list is Col0, Col1, N, M; the view starts with X Col0, Y Col1, Z N and the
            // colour None, and the user picks M for Z and Col0 for the colour.
            ScatterPlot3DResult result = Run(mdata, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            IMatrixData data = result.matrixData;
            // Index 2 names N because the two expression columns take indices 0 and 1, and numeric
            // columns follow them.
            Assert.Equal("N", ScatterPlot3DResult.GetNumColName(data, 2));
            Assert.Equal(new double[] { 10, 20, 30 }, ScatterPlot3DResult.GetNumCol(data, 2).SingleValues);
            Assert.Equal(new double[] { 2, 4, 6 }, ScatterPlot3DResult.GetNumCol(data, 1).SingleValues);
            Assert.Equal(new[] { new double[] { 1, 2 }, new double[0], new double[] { 3 } },
                ScatterPlot3DResult.GetNumCol(data, 3).MultiValues);
            Assert.Equal(new double[] { 1, 3, 5 }, ScatterPlot3DResult.GetNumCol(data, 0).SingleValues);
            Assert.Equal(Color.Black, result.pointsTable.GetEntry(2, result.colorIndex));
            Assert.Equal(30.0, result.pointsTable.GetEntry(2, result.pointsTable.GetColumnIndex("N")));

            // The predicate selects rows 0 and 2. Selected rows get "+" in the new category column
            // and row 1 gets an empty entry.
            IMatrixData exported = result.ExportSelection(i => i != 1);
            // The input still has no category column, so the selection lands on a separate matrix
            // and mdata is not changed.
            Assert.Equal(0, mdata.CategoryColumnCount);
            Assert.Equal("Selection", exported.CategoryColumnNames[0]);
            Assert.Equal(new[] { new[] { "+" }, new string[0], new[] { "+" } }, exported.GetCategoryColumnAt(0));
        }

        [Fact]
        public void Scatter3DNeedsANumericColumn() {
            MatrixData mdata = ProcessingTests.Matrix(new float[2, 0]);
            mdata.AddStringColumn("Name", "", new[] { "a", "b" });
            Assert.Null(Run(mdata, out ProcessInfo pinfo));
            Assert.Equal("The matrix has no expression, numeric or multi-numeric column to plot.", pinfo.ErrString);
        }
    }
}
