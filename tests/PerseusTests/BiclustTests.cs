/*
 * Runs the Biclustering analysis through the shared ProcessingTests helpers. One theory plants a
 * block of raised values and, for both bicluster types, checks that the single bicluster asked for
 * is exactly that block. One fact checks that a one-column matrix is refused with a message and no
 * result.
 */
using System;
using System.Linq;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Biclust;
using Xunit;

namespace PerseusTests {
    public class BiclustTests {
        [Theory]
        [InlineData(BiclusterType.Unrestricted)]
        [InlineData(BiclusterType.TimeSeries)]
        public void APlantedBlockIsFoundAgain(BiclusterType type) {
            // Noise of at most 0.3 around zero; rows 5 to 12 are raised by 3 in columns 2 to 5.
            var random = new Random(7);
            var values = new float[30, 8];
            for (int i = 0; i < 30; i++) {
                for (int j = 0; j < 8; j++) {
                    // Noise lies in [-0.3, 0.3), so any cell in the block is at least 3 - 0.3 -
                    // 0.3 = 2.4 above any cell outside it.
                    values[i, j] = (float) (0.6 * random.NextDouble() - 0.3) + (i >= 5 && i <= 12 && j >= 2 && j <= 5 ? 3 : 0);
                }
            }
            MatrixData mdata = ProcessingTests.Matrix(values);
            var result = (BiclusterResult) ProcessingTests.Analyze("Biclustering", mdata, p => {
                p.GetIntParam("Number of biclusters").Value = 1;
                p.GetSingleChoiceParam("Bicluster type").Value = (int) type;
            }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            // Range(5, 8) is rows 5 to 12 and Range(2, 4) is columns 2 to 5, the planted block
            // exactly.
            Assert.Equal(Enumerable.Range(5, 8), result.rows[0]);
            Assert.Equal(Enumerable.Range(2, 4), result.columns[0]);
            // The block's rows come first in the display order.
            Assert.Equal(Enumerable.Range(5, 8), result.rowItemOrderInv.Take(8));
        }

        [Fact]
        public void BiclusteringNeedsTwoColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] {{1}, {2}, {3}});
            IAnalysisResult result = ProcessingTests.Analyze("Biclustering", mdata, p => { }, out ProcessInfo pinfo);
            // A refused input gives a null result, and the reason is in pinfo.
            Assert.Null(result);
            Assert.Equal("At least two expression columns are needed.", pinfo.ErrString);
        }
    }
}
