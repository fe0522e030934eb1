using System;
using MathNet.Numerics;

namespace PluginBasic.Volcano {
    /// <summary>
    /// Student's two-sample t-test (equal variances, pooled standard deviation), with s0 added to
    /// the denominator of the statistic as in significance analysis of microarrays:
    /// d = (mean1 - mean2) / (s + s0), s = sqrt(ss / (n1 + n2 - 2) * (1 / n1 + 1 / n2)), ss the
    /// summed squared deviations from the group means. The p-value is the two-sided one of the
    /// plain t = (mean1 - mean2) / s with n1 + n2 - 2 degrees of freedom, so it does not depend on
    /// s0. Missing values (NaN) are left out.
    /// </summary>
    internal static class TwoGroupsTest {
        /// <summary>
        /// The difference of the group means of a row (first minus second group), the pooled s
        /// and the degrees of freedom. All are NaN (df 0) when a group has no value or both
        /// together have fewer than three.
        /// </summary>
        internal static void Calc(float[,] x, int row, int[] group1, int[] group2, out double diff, out double s, out int df) {
            int n1, n2;
            double m1 = Mean(x, row, group1, out n1);
            double m2 = Mean(x, row, group2, out n2);
            df = n1 + n2 - 2;
            if (n1 < 1 || n2 < 1 || df < 1) {
                diff = double.NaN;
                s = double.NaN;
                df = 0;
                return;
            }
            double ss = SumOfSquares(x, row, group1, m1) + SumOfSquares(x, row, group2, m2);
            diff = m1 - m2;
            s = Math.Sqrt(ss / df * (1.0 / n1 + 1.0 / n2));
        }

        /// <summary>
        /// The statistic with s0 added to the denominator.
        /// </summary>
        internal static double Statistic(double diff, double s, double s0) {
            return diff / (s + s0);
        }

        /// <summary>
        /// The two-sided p-value of t with df degrees of freedom: I_{df/(df+t^2)}(df/2, 1/2), exact
        /// also far out in the tails. NaN for df below 1 or t NaN.
        /// </summary>
        internal static double PValue(double t, int df) {
            if (df < 1 || double.IsNaN(t)) {
                return double.NaN;
            }
            if (double.IsInfinity(t)) {
                return 0;
            }
            return SpecialFunctions.BetaRegularized(df / 2.0, 0.5, df / (df + t * t));
        }

        private static double Mean(float[,] x, int row, int[] cols, out int n) {
            double sum = 0;
            n = 0;
            foreach (int col in cols) {
                double v = x[row, col];
                if (IsValid(v)) {
                    sum += v;
                    n++;
                }
            }
            return n == 0 ? double.NaN : sum / n;
        }

        private static double SumOfSquares(float[,] x, int row, int[] cols, double mean) {
            double ss = 0;
            foreach (int col in cols) {
                double v = x[row, col];
                if (IsValid(v)) {
                    ss += (v - mean) * (v - mean);
                }
            }
            return ss;
        }

        private static bool IsValid(double v) {
            return !double.IsNaN(v) && !double.IsInfinity(v);
        }
    }
}
