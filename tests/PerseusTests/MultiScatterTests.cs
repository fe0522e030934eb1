using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data.Matrix;
using PluginBasic.ScatterMulti;
using Xunit;

namespace PerseusTests {
    /// <summary>
    /// MultiScatterResult's constructor adds persistent columns through an AddColumn whose
    /// signature names WPF's Visibility, which .NET 10 cannot bind here; so the rows and columns
    /// the analysis hands the result are checked in the analysis itself.
    /// </summary>
    public class MultiScatterTests {
        private static Parameters Parameters(MatrixData mdata, IMatrixAnalysis analysis) {
            string err = null;
            Parameters param = mdata.GetAnalysisParameters(analysis, ref err);
            Assert.Null(err);
            return param;
        }

        private static MatrixData Data() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2 }, { 3, 5 }, { 4, 9 } });
            mdata.AddNumericColumn("N", "", new double[] { 10, 20, 30 });
            return mdata;
        }

        [Fact]
        public void MultiScatterPlotsTheChosenRowColumnsAgainstTheChosenColumns() {
            MatrixData mdata = Data();
            Parameters param = Parameters(mdata, Plugins.Get<IMatrixAnalysis>("Multi scatter plot"));
            // Both lists offer Col0, Col1, N with the expression columns chosen; N is index 2,
            // which the result reads as numeric column 2 - ExpressionColumnCount = 0.
            MultiChoiceParam rowsParam = param.GetMultiChoiceParam("Rows");
            Assert.Equal(new[] { "Col0", "Col1", "N" }, rowsParam.Values);
            Assert.Equal(new[] { 0, 1 }, rowsParam.Value);
            Assert.Equal(new[] { 0, 1 }, param.GetMultiChoiceParam("Columns").Value);
            rowsParam.Value = new[] { 0, 2 };
            param.GetMultiChoiceParam("Columns").Value = new[] { 1, 2 };
            Assert.Null(MultiScatterAnalysis.GetRowsAndColumns(mdata, param, out int[] rows, out int[] cols));
            Assert.Equal(new[] { 0, 2 }, rows);
            Assert.Equal(new[] { 1, 2 }, cols);
            // One column against itself is no plot.
            rowsParam.Value = new[] { 2 };
            param.GetMultiChoiceParam("Columns").Value = new[] { 2 };
            Assert.Equal("Please select two different columns.", MultiScatterAnalysis.GetRowsAndColumns(mdata, param, out rows, out cols));
        }

        [Fact]
        public void MultiScatterNeedsColumnsForRowsAndColumns() {
            MatrixData mdata = Data();
            var analysis = Plugins.Get<IMatrixAnalysis>("Multi scatter plot");
            Parameters param = Parameters(mdata, analysis);
            param.GetMultiChoiceParam("Rows").Value = new int[0];
            var pinfo = new ProcessInfo(new Settings(), s => { }, i => { }, 1, null);
            Assert.Null(mdata.CreateAnalysisAction(analysis, param, pinfo)());
            Assert.Equal("Please select at least one column for the rows and one for the columns.", pinfo.ErrString);
        }
    }
}
