/*
 * Runs the "Numerical Venn diagram" analysis on a seven-row matrix and reads the counts the result
 * keeps in private fields through Plugins.Field. Each chosen column defines one set, and every row
 * falls into exactly one combination of sets. The second test expects an error when fewer than two
 * columns are chosen.
 */
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.NumVenn;
using Xunit;

namespace PerseusTests {
    public class NumVennTests {
        /// <summary>
        /// The column indices count the expression columns first and the category columns after
        /// them, so Significant is index 2.
        /// </summary>
        private static VennResult Run(MatrixData mdata, int[] columns, out ProcessInfo pinfo) {
            return (VennResult)ProcessingTests.Analyze("Numerical Venn diagram", mdata, p => p.GetMultiChoiceParam("Columns").Value = columns, out pinfo);
        }

        [Fact]
        public void VennCountsTheRowsOfEachRegion() {
            // Sets A and B are the valid values of two expression columns, set C the rows with an
            // entry in a category column. Row masks (bit 0 = A): 7, 1, 2, 3, 0, 6, 1.
            const float nan = float.NaN;
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 1 }, { 1, nan }, { nan, 1 }, { 1, 1 }, { nan, nan }, { nan, 1 }, { 1, nan } });
            mdata.AddCategoryColumn("Significant", "", new[] {
                new[] { "+" }, new string[0], new string[0], new string[0], new string[0], new[] { "+" }, new string[0] });
            VennResult result = Run(mdata, new[] { 0, 1, 2 }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(new[] { "Col0", "Col1", "Significant" }, Plugins.Field<string[]>(result, "colNames"));
            // From the masks: A holds rows 0, 1, 3, 6; B holds rows 0, 2, 3, 5; C holds rows 0, 5.
            Assert.Equal(new[] { 4, 4, 2 }, Plugins.Field<int[]>(result, "totalCounts"));
            // Only mask 1 (rows 1 and 6) is A alone, only mask 2 (row 2) is B alone, and no row
            // has mask 4.
            Assert.Equal(new[] { 2, 1, 0 }, Plugins.Field<int[]>(result, "exclusiveCounts"));
            // Indexed by how many sets a row is in: row 4 in none, rows 1, 2, 6 in one, rows 3, 5
            // in two, row 0 in all three.
            Assert.Equal(new[] { 1, 3, 2, 1 }, Plugins.Field<int[]>(result, "countStat"));
            // The set count of each row in turn, the number of bits in its mask.
            Assert.Equal(new double[] { 3, 1, 1, 2, 0, 2, 1 }, Plugins.Field<double[]>(result, "countCol"));
            Assert.Equal(new[] { new[] { 0, 1, 3, 6 }, new[] { 0, 2, 3, 5 }, new[] { 0, 5 } }, Plugins.Field<int[][]>(result, "totalsInds"));
            Assert.Equal(new[] { new[] { 1, 6 }, new[] { 2 }, new int[0] }, Plugins.Field<int[][]>(result, "exclusiveInds"));
            Assert.Equal(new[] { new[] { 4 }, new[] { 1, 2, 6 }, new[] { 3, 5 }, new[] { 0 } }, Plugins.Field<int[][]>(result, "occurenceInds"));
            // Indexed by the mask itself, 0 to 7, so masks 4 and 5, which no row has, are empty.
            Assert.Equal(new[] { new[] { 4 }, new[] { 1, 6 }, new[] { 2 }, new[] { 3 }, new int[0], new int[0], new[] { 5 }, new[] { 0 } },
                Plugins.Field<int[][]>(result, "combinationsInds"));
        }

        [Fact]
        public void VennNeedsTwoColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] { { 1, 2 } });
            // A single column, index 1, is fewer than two.
            Assert.Null(Run(mdata, new[] { 1 }, out ProcessInfo pinfo));
            Assert.Equal("Please select at least two columns.", pinfo.ErrString);
        }
    }
}
