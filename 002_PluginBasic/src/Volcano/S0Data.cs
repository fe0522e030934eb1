using System;

namespace PluginBasic.Volcano {
    /// <summary>
    /// The test statistics of the two-group test for one value of s0: the observed one of each
    /// row and those of the rows with the columns randomly reassigned to the groups, which give
    /// the null distribution for the permutation-based FDR.
    /// </summary>
    [Serializable]
    public class S0Data {
        /// <summary>
        /// The s0, for which the statistics were computed.
        /// </summary>
        public readonly double s0;

        /// <summary>
        /// Difference / (s + s0), one per matrix row; NaN where the row has too few values.
        /// </summary>
        public readonly double[] statS0;

        /// <summary>
        /// The absolute statistics of all rows over all randomizations, the NaNs left out,
        /// ascending.
        /// </summary>
        public readonly double[] nullStats;

        /// <summary>
        /// The number of randomizations nullStats was pooled from.
        /// </summary>
        public readonly int nrand;

        public S0Data(double s0, double[] statS0, double[] nullStats, int nrand) {
            this.s0 = s0;
            this.statS0 = statS0;
            this.nullStats = nullStats;
            this.nrand = nrand;
        }

        /// <summary>
        /// The number of null statistics that are at least t.
        /// </summary>
        public int CountNullAtLeast(double t) {
            int lo = 0;
            int hi = nullStats.Length;
            while (lo < hi) {
                int mid = (lo + hi) / 2;
                if (nullStats[mid] < t) {
                    lo = mid + 1;
                } else {
                    hi = mid;
                }
            }
            return nullStats.Length - lo;
        }
    }
}
