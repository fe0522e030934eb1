using System.Drawing;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib.Symbol;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Scatter;
using Xunit;

namespace PerseusTests {
    public class ScatterTests {
        private static ScatterPlotResult Run(MatrixData mdata, int plot, out ProcessInfo pinfo) {
            return (ScatterPlotResult)ProcessingTests.Analyze("Scatter plot", mdata, p => p.GetSingleChoiceParam("Plot").Value = plot, out pinfo);
        }

        private static MatrixData Data() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2 }, { 3, 5 }, { 4, float.NaN } });
            mdata.AddStringColumn("Name", "", new[] { "a", "b", "c" });
            mdata.AddNumericColumn("N", "", new double[] { 10, 20, 30 });
            mdata.AddNumericRow("R", "", new double[] { 7, 8 });
            return mdata;
        }

        [Fact]
        public void ScatterPlotHandsThePlotColumnsOrRows() {
            // Columns against each other: the rows are the points, the axes Col0, Col1, N.
            ScatterPlotResult result = Run(Data(), 0, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(new[] { "Col0", "Col1", "N" }, result.colNames);
            Assert.Equal("N", result.GetNumColName(2));
            Assert.Equal(new double[] { 2, 5, double.NaN }, result.GetCol1(1).SingleValues);
            Assert.Equal(new double[] { 10, 20, 30 }, result.GetCol1(2).SingleValues);
            Assert.Equal(3, result.pointsTable.RowCount);
            SymbolProperties point = result.GetPointProperties(2);
            Assert.Equal((Color.Black.ToArgb(), 5, 1), (point.Color.ToArgb(), point.Size, point.Type));

            // Rows against each other: the expression columns are the points, the axes the rows
            // (named by the text column) and then the numeric row.
            result = Run(Data(), 1, out pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(new[] { "a", "b", "c", "R" }, result.colNames);
            Assert.Equal("b", result.GetNumColName(1));
            Assert.Equal(new double[] { 3, 5 }, result.GetCol1(1).SingleValues);
            Assert.Equal(new double[] { 7, 8 }, result.GetCol1(3).SingleValues);
            Assert.Equal(2, result.pointsTable.RowCount);
            Assert.Equal("Col1", result.pointsTable.GetEntry(1, result.pointsTable.GetColumnIndex("Column")));

            // A polygon from two columns is handed to the plot as its x and y values; deleting
            // the first keeps the summary, the point tables and the names parallel.
            double[] nan = { double.NaN, double.NaN, double.NaN };
            result.AddPolygon(result.GetCol(0), nan, nan, result.GetCol(2), nan, nan, new[] { "", "", "" }, "polygon1");
            result.polygonNames.Add("polygon1");
            result.AddPolygon(new double[] { 0 }, new double[] { 1 }, new double[] { 2 }, new double[] { 0 }, new double[] { 3 }, new double[] { 4 },
                new[] { "p" }, "polygon2");
            result.polygonNames.Add("polygon2");
            Assert.Equal(new[] { new double[] { 1, 3, 4 }, new double[] { 10, 20, 30 } }, result.GetPolygon(0));
            Assert.False((bool)result.polygonSummaryTable.GetEntry(0, result.polygonHorizErrIndex));
            result.DeletePolygon(0);
            Assert.Equal(1, result.GetPolygonCount());
            Assert.Equal("polygon2", result.polygonSummaryTable.GetEntry(0, result.polygonNameIndex));
            Assert.Equal(new[] { "polygon2" }, result.polygonNames);
            Assert.Equal(new double[] { 1 }, result.GetPolygonColumn(0, 2));
            Assert.True((bool)result.polygonSummaryTable.GetEntry(0, result.polygonVertErrIndex));
            // An equation starts as y = x; with both the result is saved with the session.
            result.AddEquation();
            Assert.Equal(2.5, result.GetEquation(0).Evaluate(2.5));
            Assert.False(result.GetEquationProperties(0).Inverse);
            new BinaryFormatter().Serialize(new MemoryStream(), result);
        }

        [Fact]
        public void ScatterPlotNeedsAColumnToPlot() {
            MatrixData mdata = ProcessingTests.Matrix(new float[2, 0]);
            mdata.AddStringColumn("Name", "", new[] { "a", "b" });
            Assert.Null(Run(mdata, 0, out ProcessInfo pinfo));
            Assert.Equal("The matrix has no expression, numeric or multi-numeric column to plot.", pinfo.ErrString);
        }
    }
}
