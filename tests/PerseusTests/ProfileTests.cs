/*
 * Runs the "Profile plot" analysis on four rows and checks what the result holds: a copy of the
 * matrix reduced to the chosen columns, a profiles table with one row per matrix row, the string
 * columns and the line style of each row, a table of the plotted columns, and box-plot values. Run
 * first checks that all expression columns are chosen by default and then sets the test's own
 * choice.
 */
using System.Drawing;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Profile;
using Xunit;

namespace PerseusTests {
    public class ProfileTests {
        private static ProfilePlotResult Run(MatrixData mdata, int[] columns, out ProcessInfo pinfo) {
            return (ProfilePlotResult)ProcessingTests.Analyze("Profile plot", mdata, p => {
                Assert.Equal(new[] { 0, 1, 2 }, p.GetMultiChoiceParam("Columns").Value);
                p.GetMultiChoiceParam("Columns").Value = columns;
            }, out pinfo);
        }

        [Fact]
        public void ProfilePlotHoldsTheRowsAcrossTheChosenColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 5, 2 }, { 4, float.NaN, 0 }, { 3, 7, 8 }, { 2, 6, 9 } });
            mdata.AddStringColumn("Name", "", new[] { "a", "b", "c", "d" });
            // Col1, the only column with a NaN, is not chosen.
            ProfilePlotResult result = Run(mdata, new[] { 0, 2 }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            // The plot keeps Col0 and Col2; the matrix it came from keeps all three.
            Assert.Equal(3, mdata.ExpressionColumnCount);
            Assert.Equal(new[] { "Col0", "Col2" }, result.matrixData.ExpressionColumnNames);
            Assert.Equal(new float[] { 4, 0 }, result.matrixData.GetExpressionRow(1));
            var profiles = result.profilesTable;
            Assert.Equal(4, profiles.RowCount);
            Assert.Equal(-1, profiles.GetColumnIndex("Col1"));
            Assert.Equal("b", profiles.GetEntry(1, profiles.GetColumnIndex("Name")));
            Assert.Equal(4.0, profiles.GetEntry(1, profiles.GetColumnIndex("Col0")));
            Assert.Equal(9.0, profiles.GetEntry(3, profiles.GetColumnIndex("Col2")));
            Assert.Equal(double.NaN, profiles.GetEntry(0, 0));
            // Unhighlighted rows start grey, one unit wide and with symbol type -1.
            Assert.Equal(Color.Gray, profiles.GetEntry(2, result.lineColorIndex));
            Assert.Equal(1, profiles.GetEntry(2, result.lineWidthIndex));
            Assert.Equal(-1, profiles.GetEntry(2, result.symbolTypeIndex));
            // One row per plotted column; the reference profile starts unset.
            Assert.Equal(2, result.columnsTable.RowCount);
            Assert.Equal("Col2", result.columnsTable.GetEntry(1, 0));
            Assert.Equal(float.NaN, result.columnsTable.GetEntry(1, result.profileIndex));
            // Col2 sorted is 0, 2, 8, 9: the quartiles lie at positions 0.75, 1.5 and 2.25.
            Assert.Equal(new[] { 0, 1.5, 5, 8.25, 9 }, result.GetBoxPlot(1));
        }

        [Fact]
        public void ProfilePlotNeedsTwoColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2, 3 } });
            // Run still checks the default choice of all three columns before replacing it with
            // the single column.
            Assert.Null(Run(mdata, new[] { 1 }, out ProcessInfo pinfo));
            Assert.Equal("Please select at least two columns.", pinfo.ErrString);
        }
    }
}
