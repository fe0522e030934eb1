using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;
using System.Linq;
using PerseusApi.Matrix;
using PluginBasic.Util;

namespace PluginBasic.Biclust {
    /// <summary>
    /// The biclusters of a matrix's expression values with the settings of the annealing that
    /// found them, shown by BiclusterControl. It is stored in saved sessions; the biclusters, the
    /// temperature and the layout are changed by the view and saved with it.
    /// </summary>
    [Serializable]
    public class BiclusterResult : IAnalysisResult {
        public readonly IMatrixData mdata;
        /// <summary>
        /// The rows and the columns of each bicluster, ascending.
        /// </summary>
        public int[][] rows, columns;
        public readonly bool interactive;
        /// <summary>
        /// The temperature the annealing reached; the next run starts from it.
        /// </summary>
        public double currentT;
        public readonly int nclusters;
        /// <summary>
        /// Columns that enter and leave a bicluster together; null for single columns.
        /// </summary>
        public readonly int[][] colGroups;
        public readonly BiclusterType type;
        public readonly double tstart;
        public readonly int nsweeps;
        public readonly double coolingFactor;
        public readonly int coolingSteps;
        public readonly NotCoveredPenalty penalty;
        public readonly double notCoveredFactor;
        [NonSerialized] public Action<string> status;
        [NonSerialized] public Action<int> progress;
        /// <summary>
        /// The display order: rows, and for unrestricted biclusters columns, sorted by the first
        /// bicluster they belong to; see UpdateOrder.
        /// </summary>
        public int[] rowItemOrder, rowItemOrderInv, columnItemOrder, columnItemOrderInv;
        public int rowColorBarWidth = 15;
        public int rowTreeLineWidth = 1;
        public int columnColorBarHeight = 15;
        public int columnTreeLineWidth = 1;
        public int cellBorderLineWidth;
        public Color cellBorderColor = Color.White;

        public BiclusterResult(IMatrixData mdata, int nclusters, BiclusterType type, double tstart, int nsweeps, double coolingFactor,
            int coolingSteps, NotCoveredPenalty penalty, double notCoveredFactor, int[][] colGroups, bool interactive) {
            this.mdata = mdata;
            this.nclusters = nclusters;
            this.type = type;
            this.tstart = tstart;
            this.nsweeps = nsweeps;
            this.coolingFactor = coolingFactor;
            this.coolingSteps = coolingSteps;
            this.penalty = penalty;
            this.notCoveredFactor = notCoveredFactor;
            this.colGroups = colGroups;
            this.interactive = interactive;
            currentT = tstart;
        }


        public int RowCount {
            get { return mdata.RowCount; }
        }

        /// <summary>
        /// Anneals the biclusters from a random start at tstart.
        /// </summary>
        public void Run() {
            rows = new int[nclusters][];
            columns = new int[nclusters][];
            currentT = tstart;
            BiclusterAlg.Cluster(mdata.ExpressionValues, colGroups, nclusters, rows, columns, type, tstart, nsweeps, coolingFactor,
                coolingSteps, penalty, notCoveredFactor, status, progress, null, null, ref currentT);
            UpdateOrder();
        }

        /// <summary>
        /// Sorts the rows by the first bicluster that holds them, rows in none last, keeping
        /// their order otherwise; the same for the columns of unrestricted biclusters, while the
        /// columns of time series and complete rows keep their order. Biclusters that are not
        /// filled yet count as empty.
        /// </summary>
        public void UpdateOrder() {
            int[] rowOrderInv = SortByFirstCluster(mdata.RowCount, rows);
            int[] columnOrderInv = type == BiclusterType.Unrestricted
                ? SortByFirstCluster(mdata.ExpressionColumnCount, columns)
                : Enumerable.Range(0, mdata.ExpressionColumnCount).ToArray();
            rowItemOrder = Invert(rowOrderInv);
            rowItemOrderInv = rowOrderInv;
            columnItemOrder = Invert(columnOrderInv);
            columnItemOrderInv = columnOrderInv;
        }

        private static int[] SortByFirstCluster(int count, int[][] clusters) {
            int[] first = Enumerable.Repeat(int.MaxValue, count).ToArray();
            for (int k = clusters.Length - 1; k >= 0; k--) {
                if (clusters[k] == null) {
                    continue;
                }
                foreach (int i in clusters[k]) {
                    first[i] = k;
                }
            }
            return Enumerable.Range(0, count).OrderBy(i => first[i]).ThenBy(i => i).ToArray();
        }

        private static int[] Invert(int[] order) {
            int[] inv = new int[order.Length];
            for (int i = 0; i < order.Length; i++) {
                inv[order[i]] = i;
            }
            return inv;
        }

        /// <summary>
        /// The smallest and the largest expression value that is not NaN; 0 and 1 when there is
        /// none.
        /// </summary>
        public void GetMinMaxValue(out double min, out double max) {
            ValueRange.Get(mdata.ExpressionValues, out min, out max);
        }

        public string Heading {
            get { return "Biclustering"; }
        }

        /// <summary>
        /// The status label also shows how a run started from the view goes.
        /// </summary>
        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            status = updateStatusLabel;
            return new WindowsFormsHost {Child = new BiclusterControl(this, newMatrix) {UpdateStatusLabel = updateStatusLabel}};
        }
    }
}
