/*
 * Runs the "Sequence logos" analysis on three-letter windows grouped by a category column. It
 * reads the result's private fields to check, for each group, the letter frequencies at each
 * position, the entropy-based scale factor per position, and p-values tested against all windows.
 * The second test shows the error raised when no category column exists for grouping.
 */
using System;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.SeqLogo;
using Xunit;

namespace PerseusTests {
    public class SeqLogoTests {
        private static IAnalysisResult Run(MatrixData mdata, out ProcessInfo pinfo) {
            // Width 3 matches the length of the windows below, so positions run 0 to 2.
            return ProcessingTests.Analyze("Sequence logos", mdata, p => p.GetIntParam("Width").Value = 3, out pinfo);
        }

        /// <summary>
        /// Gives a letter's row in the frequency and p-value tables, or -1 for a character not in
        /// the string, such as '_'.
        /// </summary>
        private static int Aa(char c) => "ACDEFGHIKLMNPQRSTVWY".IndexOf(c);

        [Fact]
        public void LogosCountTheLettersOfEachGroupAndTestThemAgainstAllWindows() {
            MatrixData mdata = ProcessingTests.Matrix(new float[5, 0]);
            mdata.AddStringColumn("Sequence window", "", new[] { "KSP", "RSP", "ASG", "GTA", "_SL" });
            // The fifth window has no category, so it joins no group, yet it still counts among
            // the five windows the p-values are drawn against.
            mdata.AddCategoryColumn("Motif", "", new[] { new[] { "a" }, new[] { "a" }, new[] { "b" }, new[] { "b" }, new string[0] });
            var result = (SequenceLogoResult)Run(mdata, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            Assert.Equal(new[] { "a", "b" }, Plugins.Field<string[]>(result, "plotNames"));
            // Each group holds two windows: a has KSP and RSP, b has ASG and GTA.
            Assert.Equal(new[] { 2, 2 }, Plugins.Field<int[]>(result, "sums"));
            float[][,] freqs = Plugins.Field<float[][,]>(result, "plotDatas");
            float[][] scales = Plugins.Field<float[][]>(result, "scaleFactors");
            float[][,] pvals = Plugins.Field<float[][,]>(result, "pvals");
            float[,] a = freqs[0];
            // At position 0 group a has K once and R once, a share of 0.5 each.
            Assert.Equal(0.5f, a[Aa('K'), 0]);
            Assert.Equal(0.5f, a[Aa('R'), 0]);
            Assert.Equal(1f, a[Aa('S'), 1]);
            Assert.Equal(1f, a[Aa('P'), 2]);
            Assert.Equal(0.5f, freqs[1][Aa('G'), 2]);
            // Two letters of equal share: 1 bit of entropy out of log2(20).
            Assert.Equal(1 - 1 / Math.Log(20, 2), scales[0][0], 5);
            // Both windows of group a have S at position 1, so there is no entropy and the scale
            // factor is 1.
            Assert.Equal(1f, scales[0][1]);
            // Both P of the 2 P among 5 windows fall in group a: 1 of the C(5,2) = 10 draws.
            Assert.Equal(0.1, pvals[0][Aa('P'), 2], 6);
            // S: C(4,2)/C(5,2). K at -1, where '_' is no letter: 1 - C(3,2)/C(4,2).
            Assert.Equal(0.6, pvals[0][Aa('S'), 1], 6);
            Assert.Equal(0.5, pvals[0][Aa('K'), 0], 6);
            // A does not occur at position 0 in group a, and its p-value is 1.
            Assert.Equal(1f, pvals[0][Aa('A'), 0]);
        }

        [Fact]
        public void LogosNeedACategoryColumnForTheGroups() {
            MatrixData mdata = ProcessingTests.Matrix(new float[1, 0]);
            mdata.AddStringColumn("Sequence window", "", new[] { "KSP" });
            Assert.Null(Run(mdata, out ProcessInfo pinfo));
            Assert.Equal("Please select a category column for the grouping.", pinfo.ErrString);
        }
    }
}
