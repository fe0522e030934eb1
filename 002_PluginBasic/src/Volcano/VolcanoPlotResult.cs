using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Table;
using BaseLib.Num;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Volcano {
    /// <summary>
    /// The two-group test of every row (TwoGroupsTest: Student's t with s0 added to the
    /// denominator) shown as a volcano plot: difference of the group means against -log10 of the
    /// p-value. A row is significant when its statistic |d| reaches the threshold at which the
    /// permutation-based FDR is at most fdr; the significance curves are the points of the plot
    /// where |d| equals that threshold. Saved with the session, so serializable.
    /// </summary>
    [Serializable]
    public class VolcanoPlotResult : IAnalysisResult {
        /// <summary>
        /// The seed of the randomizations, so that every computation of the null statistics, and
        /// so every threshold, is the same for the same data.
        /// </summary>
        private const int seed = 7;
        /// <summary>
        /// The points of one branch of the significance curve.
        /// </summary>
        private const int curvePointCount = 300;
        private static readonly Color significantColor = Color.RoyalBlue;
        private static readonly Color otherColor = Color.DarkGray;

        internal readonly IMatrixData matrixData;
        internal readonly int[] group1;
        internal readonly int[] group2;
        internal readonly int nrand;
        internal double fdr;
        internal double s0;
        /// <summary>
        /// Mean of the first group minus mean of the second, one per row.
        /// </summary>
        internal readonly double[] diffs;
        /// <summary>
        /// -log10 of the p-value of the plain t-test (s0 = 0), one per row.
        /// </summary>
        internal readonly double[] lgPvals;
        /// <summary>
        /// The threshold on |d| that CalcCurve found last; infinite when no row is significant.
        /// </summary>
        internal double threshold = double.PositiveInfinity;
        /// <summary>
        /// The significance curves: curve[0] the x values, curve[1] the y values, the left branch
        /// (ascending x) followed by the right one, each curvePointCount long; empty without a
        /// threshold.
        /// </summary>
        internal double[][] curve = { new double[0], new double[0] };
        /// <summary>
        /// A row per matrix row: column 0 "+" for significant rows, then difference, -log p, the
        /// text columns of the matrix and the symbol of the point. An empty symbol colour stands
        /// for the colour of its significance.
        /// </summary>
        internal readonly DataTable2 pointsTable;
        internal readonly int colorIndex;
        internal readonly int typeIndex;
        internal readonly int sizeIndex;

        public VolcanoPlotResult(IMatrixData matrixData, int[] group1, int[] group2, double fdr, double s0, int nrand) {
            this.matrixData = matrixData;
            this.group1 = group1;
            this.group2 = group2;
            this.fdr = fdr;
            this.s0 = s0;
            this.nrand = nrand;
            int n = matrixData.RowCount;
            diffs = new double[n];
            lgPvals = new double[n];
            float[,] x = matrixData.ExpressionValues;
            for (int i = 0; i < n; i++) {
                double s;
                int df;
                TwoGroupsTest.Calc(x, i, group1, group2, out diffs[i], out s, out df);
                lgPvals[i] = -Math.Log10(TwoGroupsTest.PValue(diffs[i] / s, df));
            }
            pointsTable = new DataTable2("Points", "");
            pointsTable.AddColumn("Significant", 60, ColumnType.String);
            pointsTable.AddColumn("Difference", 80, ColumnType.Numeric);
            pointsTable.AddColumn("-Log p", 80, ColumnType.Numeric);
            foreach (string name in matrixData.StringColumnNames) {
                pointsTable.AddColumn(name, 150, ColumnType.String);
            }
            pointsTable.AddColumn("Symbol color", 60, ColumnType.Color);
            pointsTable.AddColumn("Symbol type", 60, ColumnType.Integer);
            pointsTable.AddColumn("Symbol size", 60, ColumnType.Integer);
            colorIndex = pointsTable.GetColumnIndex("Symbol color");
            typeIndex = pointsTable.GetColumnIndex("Symbol type");
            sizeIndex = pointsTable.GetColumnIndex("Symbol size");
            bool[] pSel;
            CalcCurve(out pSel, GetS0Data());
            for (int i = 0; i < n; i++) {
                DataRow2 row = pointsTable.NewRow();
                row[0] = pSel[i] ? "+" : "";
                row[1] = diffs[i];
                row[2] = lgPvals[i];
                for (int j = 0; j < matrixData.StringColumnCount; j++) {
                    row[3 + j] = matrixData.StringColumns[j][i];
                }
                row[typeIndex] = 1;
                row[sizeIndex] = 4;
                pointsTable.AddRow(row);
            }
        }

        public string Heading {
            get { return "Volcano plot"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatus, Action<IData> newData) {
            return new WindowsFormsHost { Child = new VolcanoPlotControl(this, newData) };
        }

        /// <summary>
        /// The statistics for the current s0: those of the rows and, for the null distribution,
        /// those of nrand randomizations, each of which deals the chosen columns anew to two
        /// groups of the same sizes.
        /// </summary>
        public S0Data GetS0Data() {
            float[,] x = matrixData.ExpressionValues;
            int n = matrixData.RowCount;
            double[] statS0 = new double[n];
            for (int i = 0; i < n; i++) {
                statS0[i] = Statistic(x, i, group1, group2);
            }
            int[] cols = group1.Concat(group2).ToArray();
            Random2 random = new Random2(seed);
            double[] nullStats = new double[nrand * n];
            int count = 0;
            for (int r = 0; r < nrand; r++) {
                cols = cols.SubArray(random.NextPermutation(cols.Length));
                int[] g1 = cols.Take(group1.Length).ToArray();
                int[] g2 = cols.Skip(group1.Length).ToArray();
                for (int i = 0; i < n; i++) {
                    double d = Math.Abs(Statistic(x, i, g1, g2));
                    if (!double.IsNaN(d)) {
                        nullStats[count++] = d;
                    }
                }
            }
            Array.Resize(ref nullStats, count);
            Array.Sort(nullStats);
            return new S0Data(s0, statS0, nullStats, nrand);
        }

        /// <summary>
        /// Finds the threshold for fdr, marks the rows that reach it in pSel and computes the
        /// curves for it. The FDR of a threshold T is the mean number of null statistics per
        /// randomization with |d| >= T divided by the number of rows with |d| >= T; the threshold is
        /// the smallest |d| of a row for which that is at most fdr.
        /// </summary>
        public void CalcCurve(out bool[] pSel, S0Data s0Data) {
            double[] obs = s0Data.statS0.Where(d => !double.IsNaN(d)).Select(Math.Abs).OrderByDescending(d => d).ToArray();
            threshold = double.PositiveInfinity;
            for (int k = 0; k < obs.Length; k++) {
                // Ties are counted together, at the last of them.
                if (k + 1 < obs.Length && obs[k + 1] == obs[k]) {
                    continue;
                }
                double falsePositives = s0Data.CountNullAtLeast(obs[k]) / (double) s0Data.nrand;
                if (falsePositives / (k + 1) <= fdr) {
                    threshold = obs[k];
                }
            }
            pSel = new bool[s0Data.statS0.Length];
            for (int i = 0; i < pSel.Length; i++) {
                pSel[i] = Math.Abs(s0Data.statS0[i]) >= threshold;
            }
            curve = CalcCurvePoints(threshold, s0Data.s0, group1.Length + group2.Length - 2);
        }

        /// <summary>
        /// The points with |d| = t: x = +-t (s + s0) and y = -log10 p(x / s), for s from nearly 0
        /// (where the curve rises towards x = +-t s0) to where x reaches twice the largest
        /// difference. With s0 = 0 they lie on the line y = -log10 p(t). df is that of a row
        /// without missing values.
        /// </summary>
        private double[][] CalcCurvePoints(double t, double s0Value, int df) {
            if (double.IsInfinity(t) || t <= 0) {
                return new[] { new double[0], new double[0] };
            }
            double maxDiff = diffs.Where(d => !double.IsNaN(d) && !double.IsInfinity(d)).Select(Math.Abs).DefaultIfEmpty(0).Max();
            double sMax = (maxDiff > 0 ? 2 * maxDiff : 1) / t;
            double sMin = sMax * 1e-6;
            double[] xs = new double[2 * curvePointCount];
            double[] ys = new double[2 * curvePointCount];
            for (int k = 0; k < curvePointCount; k++) {
                double s = sMin * Math.Pow(sMax / sMin, k / (curvePointCount - 1.0));
                double xk = t * (s + s0Value);
                double yk = -Math.Log10(TwoGroupsTest.PValue(xk / s, df));
                xs[curvePointCount - 1 - k] = -xk;
                ys[curvePointCount - 1 - k] = yk;
                xs[curvePointCount + k] = xk;
                ys[curvePointCount + k] = yk;
            }
            return new[] { xs, ys };
        }

        public int GetPolygonCount() {
            return curve[0].Length > 0 ? 2 : 0;
        }

        /// <summary>
        /// Polygon 0 is the left branch of the curves, 1 the right one.
        /// </summary>
        public double[][] GetPolygon(int index) {
            int half = curve[0].Length / 2;
            return new[] { curve[0].Skip(index * half).Take(half).ToArray(), curve[1].Skip(index * half).Take(half).ToArray() };
        }

        public SymbolLineProperties GetPolygonProperties(int index) {
            return new SymbolLineProperties(new SymbolProperties(Color.Black, 0, -1), new LineProperties(Color.Black, 1, DashStyle.Solid));
        }

        /// <summary>
        /// The symbol of point i as the points table holds it; without a colour of its own it has
        /// the colour of its significance.
        /// </summary>
        public SymbolProperties GetPointProperties(int index) {
            object color = pointsTable.GetEntry(index, colorIndex);
            Color c = color is Color ? (Color) color : "+".Equals(pointsTable.GetEntry(index, 0)) ? significantColor : otherColor;
            return new SymbolProperties(c, (int) pointsTable.GetEntry(index, sizeIndex), (int) pointsTable.GetEntry(index, typeIndex));
        }

        private double Statistic(float[,] x, int row, int[] g1, int[] g2) {
            double diff, s;
            int df;
            TwoGroupsTest.Calc(x, row, g1, g2, out diff, out s, out df);
            return TwoGroupsTest.Statistic(diff, s, s0);
        }
    }
}
