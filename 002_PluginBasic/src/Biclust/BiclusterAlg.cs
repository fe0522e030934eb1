using System;
using System.Collections.Generic;
using System.Linq;

namespace PluginBasic.Biclust {
    /// <summary>
    /// Biclustering by simulated annealing. Each bicluster is a set of rows and a set of column
    /// groups; a row of a bicluster is modelled in each of its columns by the mean of the
    /// bicluster's rows there. The energy is the sum over the biclusters of the squared deviations
    /// from those means, plus, for every value that no bicluster covers, notCoveredFactor times a
    /// penalty: its squared distance to zero, the same for positive values only, or one. Moves add
    /// or remove a row or a column group; for time series the columns of a bicluster are a window
    /// of consecutive groups (wrapping around when periodic) that grows or shrinks at either end,
    /// and complete rows keep all columns. Every bicluster keeps at least two rows and one group.
    /// </summary>
    public static class BiclusterAlg {
        private const int minRows = 2;
        private const int maxDescentSweeps = 100;

        /// <summary>
        /// Fills rows[k] and cols[k] for each of the nclusters biclusters. The annealing starts
        /// at currentT, or at tstart when currentT is not positive, runs nsweeps sweeps at each of
        /// coolingSteps temperatures, multiplying the temperature by coolingFactor after each, and
        /// ends with a descent that takes improving moves only. currentT follows the temperature
        /// and may be changed from outside while the run goes on. After each temperature the
        /// biclusters are written out, onUpdate is called and the reporter told; a reporter that
        /// is paused holds the run, one that is not running ends it. colGroups may be null, for
        /// one group per column.
        /// </summary>
        public static void Cluster(float[,] data, int[][] colGroups, int nclusters, int[][] rows, int[][] cols, BiclusterType type,
            double tstart, int nsweeps, double coolingFactor, int coolingSteps, NotCoveredPenalty penalty, double notCoveredFactor,
            Action<string> status, Action<int> progress, McmcReporter reporter, Action onUpdate, ref double currentT) {
            if (colGroups == null) {
                colGroups = Enumerable.Range(0, data.GetLength(1)).Select(j => new[] {j}).ToArray();
            }
            State state = new State(data, colGroups, nclusters, type, penalty, notCoveredFactor);
            if (!(currentT > 0)) {
                currentT = tstart;
            }
            for (int step = 0; step < coolingSteps; step++) {
                if (reporter != null && !reporter.Continue()) {
                    break;
                }
                for (int s = 0; s < nsweeps; s++) {
                    state.Sweep(currentT);
                }
                state.Write(rows, cols);
                if (status != null) {
                    status("Biclustering: temperature " + currentT.ToString("g4") + ", energy " + state.Energy.ToString("g6"));
                }
                if (progress != null) {
                    progress(100 * (step + 1) / coolingSteps);
                }
                if (reporter != null) {
                    reporter.Update(step + 1, currentT, state.Energy);
                }
                if (onUpdate != null) {
                    onUpdate();
                }
                currentT *= coolingFactor;
            }
            for (int s = 0; s < maxDescentSweeps && state.Sweep(0) > 0; s++) { }
            state.Write(rows, cols);
            if (reporter != null) {
                reporter.Update(coolingSteps, currentT, state.Energy);
            }
            if (onUpdate != null) {
                onUpdate();
            }
        }

        /// <summary>
        /// The biclusters during a run, with sums per bicluster and column over its rows, so that
        /// the change of energy of a move is found without going over the bicluster.
        /// </summary>
        private class State {
            private readonly float[,] x;
            private readonly int n, m, ngroups, nclusters;
            private readonly int[][] groups;
            private readonly int[] groupOf;
            private readonly BiclusterType type;
            /// <summary>
            /// The penalty of each value while no bicluster covers it, factor included; 0 for NaN.
            /// </summary>
            private readonly double[,] notCovered;
            private readonly Random random;
            private readonly bool[][] rowIn, groupIn;
            private readonly int[] rowCount, groupCount, windowStart;
            private readonly double[][] sum, sumSq;
            private readonly int[][] count;
            /// <summary>
            /// How many biclusters cover each value.
            /// </summary>
            private readonly int[,] cover;

            internal double Energy { get; private set; }

            internal State(float[,] data, int[][] colGroups, int nclusters, BiclusterType type, NotCoveredPenalty penalty, double factor) {
                x = data;
                n = data.GetLength(0);
                m = data.GetLength(1);
                groups = colGroups;
                ngroups = colGroups.Length;
                this.nclusters = nclusters;
                this.type = type;
                groupOf = new int[m];
                for (int g = 0; g < ngroups; g++) {
                    foreach (int j in groups[g]) {
                        groupOf[j] = g;
                    }
                }
                notCovered = new double[n, m];
                for (int i = 0; i < n; i++) {
                    for (int j = 0; j < m; j++) {
                        float v = x[i, j];
                        if (float.IsNaN(v)) {
                            continue;
                        }
                        double p = penalty == NotCoveredPenalty.Constant ? 1 :
                            penalty == NotCoveredPenalty.PositiveDistanceToZero && v < 0 ? 0 : v * (double) v;
                        notCovered[i, j] = factor * p;
                    }
                }
                random = new Random(n * 31 + m * 7 + nclusters);
                rowIn = new bool[nclusters][];
                groupIn = new bool[nclusters][];
                rowCount = new int[nclusters];
                groupCount = new int[nclusters];
                windowStart = new int[nclusters];
                sum = new double[nclusters][];
                sumSq = new double[nclusters][];
                count = new int[nclusters][];
                cover = new int[n, m];
                for (int k = 0; k < nclusters; k++) {
                    Init(k);
                }
                Energy = CalcEnergy();
            }

            private bool IsTimeSeries {
                get { return type == BiclusterType.TimeSeries || type == BiclusterType.TimeSeriesPeriodic; }
            }

            /// <summary>
            /// A random start: each row with a probability of one half, and a random set or
            /// window of column groups.
            /// </summary>
            private void Init(int k) {
                rowIn[k] = new bool[n];
                groupIn[k] = new bool[ngroups];
                sum[k] = new double[m];
                sumSq[k] = new double[m];
                count[k] = new int[m];
                foreach (int i in Enumerable.Range(0, n).Where(i => random.Next(2) == 0)) {
                    rowIn[k][i] = true;
                }
                while (rowIn[k].Count(b => b) < Math.Min(minRows, n)) {
                    rowIn[k][random.Next(n)] = true;
                }
                if (type == BiclusterType.CompleteRows) {
                    for (int g = 0; g < ngroups; g++) {
                        groupIn[k][g] = true;
                    }
                } else if (IsTimeSeries) {
                    windowStart[k] = random.Next(ngroups);
                    int maxLength = type == BiclusterType.TimeSeries ? ngroups - windowStart[k] : ngroups;
                    int length = 1 + random.Next(maxLength);
                    for (int l = 0; l < length; l++) {
                        groupIn[k][(windowStart[k] + l) % ngroups] = true;
                    }
                } else {
                    for (int g = 0; g < ngroups; g++) {
                        groupIn[k][g] = random.Next(2) == 0;
                    }
                    groupIn[k][random.Next(ngroups)] = true;
                }
                rowCount[k] = rowIn[k].Count(b => b);
                groupCount[k] = groupIn[k].Count(b => b);
                for (int i = 0; i < n; i++) {
                    if (!rowIn[k][i]) {
                        continue;
                    }
                    for (int j = 0; j < m; j++) {
                        AddToSums(k, i, j, 1);
                        if (groupIn[k][groupOf[j]]) {
                            cover[i, j]++;
                        }
                    }
                }
            }

            private void AddToSums(int k, int i, int j, int sign) {
                float v = x[i, j];
                if (float.IsNaN(v)) {
                    return;
                }
                sum[k][j] += sign * v;
                sumSq[k][j] += sign * v * (double) v;
                count[k][j] += sign;
            }

            private static double Sse(double s, double q, int c) {
                return c > 0 ? Math.Max(0, q - s * s / c) : 0;
            }

            private double Sse(int k, int j) {
                return Sse(sum[k][j], sumSq[k][j], count[k][j]);
            }

            private double CalcEnergy() {
                double e = 0;
                for (int k = 0; k < nclusters; k++) {
                    for (int j = 0; j < m; j++) {
                        if (groupIn[k][groupOf[j]]) {
                            e += Sse(k, j);
                        }
                    }
                }
                for (int i = 0; i < n; i++) {
                    for (int j = 0; j < m; j++) {
                        if (cover[i, j] == 0) {
                            e += notCovered[i, j];
                        }
                    }
                }
                return e;
            }

            /// <summary>
            /// Metropolis: a move that lowers the energy is taken, one that raises it by d with
            /// probability exp(-d/t). At t = 0 only moves that lower it are taken.
            /// </summary>
            private bool Accept(double d, double t) {
                if (t <= 0) {
                    return d < -1e-9;
                }
                return d <= 0 || random.NextDouble() < Math.Exp(-d / t);
            }

            /// <summary>
            /// Offers every row and column group of every bicluster a move once; returns the
            /// number of moves taken.
            /// </summary>
            internal int Sweep(double t) {
                int moves = 0;
                for (int k = 0; k < nclusters; k++) {
                    for (int i = 0; i < n; i++) {
                        if (RowMove(k, i, t)) {
                            moves++;
                        }
                    }
                    if (type == BiclusterType.CompleteRows) {
                        continue;
                    }
                    for (int g = 0; g < ngroups; g++) {
                        if (IsTimeSeries ? WindowMove(k, t) : GroupMove(k, g, t)) {
                            moves++;
                        }
                    }
                }
                return moves;
            }

            private bool RowMove(int k, int i, double t) {
                bool adding = !rowIn[k][i];
                if (!adding && rowCount[k] <= minRows) {
                    return false;
                }
                double d = 0;
                for (int j = 0; j < m; j++) {
                    float v = x[i, j];
                    if (!groupIn[k][groupOf[j]] || float.IsNaN(v)) {
                        continue;
                    }
                    double old = Sse(k, j);
                    if (adding) {
                        d += Sse(sum[k][j] + v, sumSq[k][j] + v * (double) v, count[k][j] + 1) - old;
                        if (cover[i, j] == 0) {
                            d -= notCovered[i, j];
                        }
                    } else {
                        d += Sse(sum[k][j] - v, sumSq[k][j] - v * (double) v, count[k][j] - 1) - old;
                        if (cover[i, j] == 1) {
                            d += notCovered[i, j];
                        }
                    }
                }
                if (!Accept(d, t)) {
                    return false;
                }
                int sign = adding ? 1 : -1;
                rowIn[k][i] = adding;
                rowCount[k] += sign;
                for (int j = 0; j < m; j++) {
                    AddToSums(k, i, j, sign);
                    if (groupIn[k][groupOf[j]]) {
                        cover[i, j] += sign;
                    }
                }
                Energy += d;
                return true;
            }

            /// <summary>
            /// The change of energy when group g enters or leaves bicluster k.
            /// </summary>
            private double GroupDelta(int k, int g) {
                bool adding = !groupIn[k][g];
                double d = 0;
                foreach (int j in groups[g]) {
                    d += adding ? Sse(k, j) : -Sse(k, j);
                    for (int i = 0; i < n; i++) {
                        if (!rowIn[k][i]) {
                            continue;
                        }
                        if (adding && cover[i, j] == 0) {
                            d -= notCovered[i, j];
                        } else if (!adding && cover[i, j] == 1) {
                            d += notCovered[i, j];
                        }
                    }
                }
                return d;
            }

            private void ToggleGroup(int k, int g, double d) {
                bool adding = !groupIn[k][g];
                int sign = adding ? 1 : -1;
                groupIn[k][g] = adding;
                groupCount[k] += sign;
                foreach (int j in groups[g]) {
                    for (int i = 0; i < n; i++) {
                        if (rowIn[k][i]) {
                            cover[i, j] += sign;
                        }
                    }
                }
                Energy += d;
            }

            private bool GroupMove(int k, int g, double t) {
                if (groupIn[k][g] && groupCount[k] <= 1) {
                    return false;
                }
                double d = GroupDelta(k, g);
                if (!Accept(d, t)) {
                    return false;
                }
                ToggleGroup(k, g, d);
                return true;
            }

            /// <summary>
            /// Grows or shrinks the window of bicluster k by one group at its left or right end
            /// (ChangeColumnType.Left or Right), chosen at random.
            /// </summary>
            private bool WindowMove(int k, double t) {
                bool periodic = type == BiclusterType.TimeSeriesPeriodic;
                ChangeColumnType side = random.Next(2) == 0 ? ChangeColumnType.Left : ChangeColumnType.Right;
                bool grow = random.Next(2) == 0;
                int length = groupCount[k];
                int start = windowStart[k];
                int g;
                if (grow) {
                    if (length >= ngroups || !periodic && (side == ChangeColumnType.Left ? start == 0 : start + length == ngroups)) {
                        return false;
                    }
                    g = side == ChangeColumnType.Left ? (start - 1 + ngroups) % ngroups : (start + length) % ngroups;
                } else {
                    if (length <= 1) {
                        return false;
                    }
                    g = side == ChangeColumnType.Left ? start : (start + length - 1) % ngroups;
                }
                double d = GroupDelta(k, g);
                if (!Accept(d, t)) {
                    return false;
                }
                ToggleGroup(k, g, d);
                if (side == ChangeColumnType.Left) {
                    windowStart[k] = grow ? g : (start + 1) % ngroups;
                }
                return true;
            }

            /// <summary>
            /// The rows and the columns of each bicluster, ascending.
            /// </summary>
            internal void Write(int[][] rows, int[][] cols) {
                for (int k = 0; k < nclusters; k++) {
                    List<int> r = new List<int>();
                    for (int i = 0; i < n; i++) {
                        if (rowIn[k][i]) {
                            r.Add(i);
                        }
                    }
                    List<int> c = new List<int>();
                    for (int j = 0; j < m; j++) {
                        if (groupIn[k][groupOf[j]]) {
                            c.Add(j);
                        }
                    }
                    rows[k] = r.ToArray();
                    cols[k] = c.ToArray();
                }
            }
        }
    }
}
