using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Histo;
using Xunit;

namespace PerseusTests {
    public class HistogramTests {
        private static HistogramResult Run(MatrixData mdata, Action<Parameters> setParameters, out ProcessInfo pinfo) {
            return (HistogramResult)ProcessingTests.Analyze("Histogram", mdata, setParameters, out pinfo);
        }

        private static int[] Row(int[,] x, int row) {
            var ret = new int[x.GetLength(1)];
            for (int j = 0; j < ret.Length; j++) {
                ret[j] = x[row, j];
            }
            return ret;
        }

        [Fact]
        public void HistogramCountsTheValuesOfEachColumnInBins() {
            // The range defaults to the values' span [0, 4]; with four bins 4 falls in the last
            // bin, NaN in none.
            MatrixData mdata = ProcessingTests.Matrix(new float[,] {
                { 0, 2 }, { 1.5f, 2 }, { 1.7f, 2 }, { 3.9f, 2 }, { 4, 2 }, { float.NaN, 2 } });
            mdata.IsImputed[1, 0] = true;
            HistogramResult result = Run(mdata, p => p.GetIntParam("Number of bins").Value = 4, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(2, result.HistCount);
            Assert.Equal(0, result.minVal);
            Assert.Equal(4, result.maxVal);
            var all = new[] { new[] { 0, 1, 2, 3, 4, 5 } };
            Assert.Equal(new[] { 1, 2, 0, 2 }, Row(result.GetFillings(0, all, 4, 0, 4), 0));
            Assert.Equal(new[] { 0, 0, 6, 0 }, Row(result.GetFillings(1, all, 4, 0, 4), 0));
            // Two colour groups are counted apart.
            int[,] groups = result.GetFillings(0, new[] { new[] { 0, 1 }, new[] { 2, 3, 4, 5 } }, 4, 0, 4);
            Assert.Equal(new[] { 1, 1, 0, 0 }, Row(groups, 0));
            Assert.Equal(new[] { 0, 1, 0, 2 }, Row(groups, 1));
            Assert.Equal(new[] { 1 }, result.GetImputedRows(0));
            Assert.Equal(0.5, HistogramResult.GetXValue(0, 4, 0, 4));
            // On the log scale a bin of 1 beside a highest bin of 2 reaches log 2 / log 3 of the
            // height, on the linear scale half; an empty bin stays at zero.
            Assert.Equal(Math.Log(2) / Math.Log(3), HistogramResult.ScaleCount(1, 2, true), 10);
            Assert.Equal(0.5, HistogramResult.ScaleCount(1, 2, false), 10);
            Assert.Equal(0, HistogramResult.ScaleCount(0, 2, true));
            // The result is saved with the session.
            var stream = new MemoryStream();
            new BinaryFormatter().Serialize(stream, result);
        }

        [Fact]
        public void HistogramNeedsAColumn() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1 }, { 2 } });
            HistogramResult result = Run(mdata, p => p.GetMultiChoiceParam("Columns").Value = new int[0], out ProcessInfo pinfo);
            Assert.Null(result);
            Assert.Equal("Please select at least one column.", pinfo.ErrString);
        }
    }
}
