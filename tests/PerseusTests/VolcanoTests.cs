using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Volcano;
using Xunit;

namespace PerseusTests {
    public class VolcanoTests {
        // Columns 0-4 are the first group, 5-9 the second (the default split in halves). Rows 1-4
        // differ strongly, with the spread of 0..4 in each group; rows 5-11 hold values of about
        // 1..10, whose statistic no split of the columns takes beyond 5.4.
        private static readonly float[,] values = {
            { 1, 2, 3, 4, 5, 3, 4, 5, 6, 7 }, { 10, 11, 12, 13, 14, 0, 1, 2, 3, 4 }, { 20, 21, 22, 23, 24, 0, 1, 2, 3, 4 },
            { 0, 1, 2, 3, 4, 12, 13, 14, 15, 16 }, { 5, 6, 7, 8, 9, 20, 21, 22, 23, 24 }, { 1, 4, 6, 9, 10, 2, 3, 7, 8, 10 },
            { 1, 3, 6, 8, 10, 2, 4, 5, 7, 9 }, { 2, 3, 6, 9, 7, 1, 4, 5, 8, 10 }, { 1, 2, 9, 10, 5, 3, 4, 6, 7, 8 },
            { 4, 5, 6, 7, 1, 2, 3, 8, 9, 10 }, { 10, 2, 4, 5, 8, 1, 3, 6, 7, 9 }, { 9, 8, 2, 1, 3, 4, 5, 6, 7, 10 }
        };

        private static VolcanoPlotResult Run(Action<Parameters> setParameters, out ProcessInfo pinfo) {
            return (VolcanoPlotResult) ProcessingTests.Analyze("Volcano plot", ProcessingTests.Matrix(values), setParameters, out pinfo);
        }

        [Fact]
        public void VolcanoPlotTestsTheRowsAndMarksThoseWithinTheFdr() {
            VolcanoPlotResult result = Run(p => p.GetDoubleParam("s0").Value = 0, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            // With s0 = 0 the statistic is Student's t: row 0 has means 3 and 5, squared
            // deviations 10 + 10, so s = sqrt(20 / 8 * (1/5 + 1/5)) = 1 and t = -2. For 8 degrees
            // of freedom, with x = |t| / sqrt(8 + t^2) and q = 1 - x^2,
            // p = 1 - x (1 + q/2 + 3/8 q^2 + 5/16 q^3); here x = 1/sqrt(3), p = 1 - 43 / (27 sqrt(3)).
            S0Data s0Data = result.GetS0Data();
            Assert.Equal(-2, result.diffs[0], 10);
            Assert.Equal(-2, s0Data.statS0[0], 10);
            Assert.Equal(-Math.Log10(1 - 43 / (27 * Math.Sqrt(3))), result.lgPvals[0], 8);
            // Row 1: s = 1, t = 10, x = 10 / sqrt(108), q = 2/27.
            double x = 10 / Math.Sqrt(108);
            double q = 2 / 27.0;
            Assert.Equal(10, result.diffs[1], 10);
            Assert.Equal(10, s0Data.statS0[1], 10);
            Assert.Equal(-Math.Log10(1 - x * (1 + q / 2 + 3 / 8.0 * q * q + 5 / 16.0 * q * q * q)), result.lgPvals[1], 6);
            // Row 5 has equal means: t = 0, p = 1.
            Assert.Equal(0, result.diffs[5], 10);
            Assert.Equal(0, s0Data.statS0[5], 10);
            Assert.Equal(0, result.lgPvals[5], 10);
            // Only the splits that keep the groups (2 of the 252 splits of 10 columns into 5 + 5)
            // give null statistics as large as those of rows 1-4, so at |t| = 10 of row 1, the
            // weakest of them, the FDR is about 2 / 252 < 0.05; any lower threshold takes in rows
            // whose statistic the random splits reach often.
            bool[] expected = { false, true, true, true, true, false, false, false, false, false, false, false };
            Assert.Equal(expected, Enumerable.Range(0, 12).Select(i => "+".Equals(result.pointsTable.GetEntry(i, 0))));
            // The curves for s0 = 0 are the lines at -log p of that threshold, row 1's.
            Assert.Equal(2, result.GetPolygonCount());
            Assert.All(result.curve[1], y => Assert.Equal(result.lgPvals[1], y, 8));
            // With s0 = 1 the statistic is d = diff / (s + 1): -1 for row 0. Row 1 (d = 5) stays
            // the weakest significant row and so lies on the curve, whose right branch starts
            // beyond x = 5 * s0.
            result.s0 = 1;
            s0Data = result.GetS0Data();
            Assert.Equal(-1, s0Data.statS0[0], 10);
            result.CalcCurve(out bool[] pSel, s0Data);
            Assert.Equal(expected, pSel);
            double[][] right = result.GetPolygon(1);
            int k = Array.FindIndex(right[0], v => v >= 10);
            double yAt10 = right[1][k - 1] + (right[1][k] - right[1][k - 1]) * (10 - right[0][k - 1]) / (right[0][k] - right[0][k - 1]);
            Assert.Equal(result.lgPvals[1], yAt10, 2);
            Assert.All(right[0], v => Assert.True(v > 5));
            // The result is saved with the session.
            new BinaryFormatter().Serialize(new MemoryStream(), result);
        }

        [Fact]
        public void VolcanoPlotNeedsTwoColumnsInEachGroup() {
            VolcanoPlotResult result = Run(p => p.GetMultiChoiceParam("First group").Value = new[] { 0 }, out ProcessInfo pinfo);
            Assert.Null(result);
            Assert.Equal("Please select at least two columns in each group.", pinfo.ErrString);
        }
    }
}
