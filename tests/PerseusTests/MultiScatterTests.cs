using System;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.ScatterMulti;
using Xunit;

namespace PerseusTests {
    public class MultiScatterTests {
        private static MatrixData Data() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2 }, { 3, 5 }, { 4, 9 } });
            mdata.AddNumericColumn("N", "", new double[] { 10, 20, 30 });
            return mdata;
        }

        [Fact]
        public void MultiScatterPlotsTheChosenRowColumnsAgainstTheChosenColumns() {
            MatrixData mdata = Data();
            var result = (MultiScatterResult)ProcessingTests.Analyze("Multi scatter plot", mdata, param => {
                // Both lists offer Col0, Col1, N with the expression columns chosen; N is index 2,
                // which the result reads as numeric column 2 - ExpressionColumnCount = 0.
                MultiChoiceParam rowsParam = param.GetMultiChoiceParam("Rows");
                Assert.Equal(new[] { "Col0", "Col1", "N" }, rowsParam.Values);
                Assert.Equal(new[] { 0, 1 }, rowsParam.Value);
                rowsParam.Value = new[] { 0, 2 };
                param.GetMultiChoiceParam("Columns").Value = new[] { 1, 2 };
            }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(new[] { 0, 2 }, result.rows);
            Assert.Equal(new[] { 1, 2 }, result.cols);
            Assert.Equal(new float[] { 10, 20, 30 }, result.dataMatrix[2]);
            // Four cells less the diagonal one of N against N.
            Assert.Equal(3, result.plotsTable.RowCount);
            Assert.False(result.rectToTable.ContainsKey(Tuple.Create(1, 1)));
            // Col0 (1, 3, 4) against N (10, 20, 30): deviations (-5/3, 1/3, 4/3) and (-10, 0, 10)
            // give the sum of products 30 and the sums of squares 14/3 and 200.
            Assert.Equal(30 / Math.Sqrt(14.0 / 3 * 200), result.GetCorrelation(0, 1, 0), 5);
            // Spearman: both rise together, so the ranks agree.
            Assert.Equal(1, result.GetCorrelation(0, 1, 1), 5);
            Assert.True(float.IsNaN(result.GetCorrelation(1, 1, 0)));
        }

        [Fact]
        public void MultiScatterNeedsColumnsForRowsAndColumns() {
            MatrixData mdata = Data();
            Assert.Null(ProcessingTests.Analyze("Multi scatter plot", mdata, p => p.GetMultiChoiceParam("Rows").Value = new int[0],
                out ProcessInfo pinfo));
            Assert.Equal("Please select at least one column for the rows and one for the columns.", pinfo.ErrString);
        }
    }
}
