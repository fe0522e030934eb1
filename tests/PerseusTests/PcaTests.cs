using System;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data.Matrix;
using PluginBasic.Pca;
using Xunit;

namespace PerseusTests {
    public class PcaTests {
        private static PcaResult Run(MatrixData mdata, Action<Parameters> setParameters, out ProcessInfo pinfo) {
            return (PcaResult)ProcessingTests.Analyze("Principal component analysis", mdata, setParameters, out pinfo);
        }

        private static double[] Column(double[,] x, int col) {
            var ret = new double[x.GetLength(0)];
            for (int i = 0; i < ret.Length; i++) {
                ret[i] = x[i, col];
            }
            return ret;
        }

        private static void Near(double[] expected, double[] actual) {
            Assert.Equal(expected.Length, actual.Length);
            for (int i = 0; i < expected.Length; i++) {
                Assert.Equal(expected[i], actual[i], 4);
            }
        }

        [Fact]
        public void PcaOfColumnsOnOneLineGivesOneComponentWithAllTheVariance() {
            // Row i is means[i] + a[i]*b with means (5, 0, 1), a (1, 2, 2) and b (-1, -1, 2), so
            // the columns lie on one line. Centred, Y = a bᵀ and YᵀY = |a|² b bᵀ has the one
            // eigenvalue 9*6 = 54 (s = 3√6) with eigenvector b/√6: the projections are s*b/√6 =
            // 3b and the loadings Y b/√6/s = a/3. The row with NaN is left out.
            MatrixData mdata = ProcessingTests.Matrix(new float[,] {
                { 4, 4, 7 }, { -2, -2, 4 }, { 9, float.NaN, 1 }, { -1, -1, 5 } });
            PcaResult result = Run(mdata, p => { }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(3, result.mdata.RowCount);
            Assert.Equal(4, mdata.RowCount);
            Near(new double[] { 5, 0, 1 }, result.means);
            Near(new double[] { 100, 0, 0 }, new[] { result.w[result.order[0]], result.w[result.order[1]], result.w[result.order[2]] });
            Near(new double[] { -3, -3, 6 }, Column(result.v, result.order[0]));
            Near(new double[] { 1 / 3.0, 2 / 3.0, 2 / 3.0 }, Column(result.u, result.order[0]));
            Assert.Equal(1 / 3.0, (double)result.loadingsTable.GetEntry(0, result.loadingsTable.GetColumnIndex("Component 1")), 4);
            Assert.Equal(6, (double)result.projectionsTable.GetEntry(2, result.projectionsTable.GetColumnIndex("Component 1")), 4);
            // Subtracting component 1 leaves each row at its mean; subtracting the empty component
            // 2 gives back the data.
            Near(new double[] { 5, 5, 5, 0, 0, 0, 1, 1, 1 }, Flat(result.SubtractComponents(new[] { 0 })));
            Near(new double[] { 4, 4, 7, -2, -2, 4, -1, -1, 5 }, Flat(result.SubtractComponents(new[] { 1 })));
            Near(new double[] { 4, 4, 7, -2, -2, 4, -1, -1, 5 }, Flat(result.mdata));
            // The result is saved with the session.
            new BinaryFormatter().Serialize(new MemoryStream(), result);
        }

        private static double[] Flat(IMatrixData data) {
            var ret = new double[data.RowCount * data.ExpressionColumnCount];
            for (int i = 0; i < data.RowCount; i++) {
                for (int j = 0; j < data.ExpressionColumnCount; j++) {
                    ret[i * data.ExpressionColumnCount + j] = data[i, j];
                }
            }
            return ret;
        }

        [Fact]
        public void PcaNeedsTwoColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1 }, { 3 } });
            Assert.Null(Run(mdata, p => { }, out ProcessInfo pinfo));
            Assert.Equal("The matrix needs at least two expression columns.", pinfo.ErrString);
        }
    }
}
