using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Hclust;
using Utils.Num.Distance;

namespace PluginBasic.Biclust {
    /// <summary>
    /// The heat map of a biclustering: the expression values with rows (and for unrestricted
    /// biclusters columns) sorted by the first bicluster they belong to, each bicluster framed in
    /// its colour, the selected ones in thicker lines. The order follows the biclusters when a
    /// new annealing changes them. A click on a cell selects the first bicluster that covers it.
    /// </summary>
    public class BiclusterHeatMap : HeatMap {
        private BiclusterResult result;
        private BiclusterDetailControl detailControl;
        private int[] columnIndices;
        /// <summary>
        /// The biclusters the display order was made for.
        /// </summary>
        private int[][] orderedRows, orderedColumns;
        private int[] selectedClusters = new int[0];
        private bool[] selectedRows;

        protected override IMatrixData MatrixData {
            get { return result == null ? null : result.mdata; }
        }

        protected override float[,] Values {
            get { return result.mdata.ExpressionValues; }
        }

        protected override int[] ColumnIndices {
            get { return columnIndices; }
        }

        protected override int[] RowOrderInv {
            get { return result.rowItemOrderInv; }
        }

        protected override int[] ColumnOrderInv {
            get { return result.columnItemOrderInv; }
        }

        protected override int RowColorBarSize {
            get { return result.rowColorBarWidth; }
        }

        protected override int ColumnColorBarSize {
            get { return result.columnColorBarHeight; }
        }

        protected override int CellBorderWidth {
            get { return result.cellBorderLineWidth; }
        }

        protected override Color CellBorderColor {
            get { return result.cellBorderColor; }
        }

        /// <summary>
        /// The control is not needed here: the detail control passes selections on.
        /// </summary>
        internal void SetData(BiclusterControl clusterControl, BiclusterResult result, ColorScale colorScale,
            Action<IData> newMatrix, Action<string> updateStatusLabel, BiclusterDetailControl detailControl) {
            this.result = result;
            this.detailControl = detailControl;
            columnIndices = ArrayUtils.ConsecutiveInts(0, result.mdata.ExpressionColumnCount);
            CheckOrder();
            InitData(colorScale, newMatrix, updateStatusLabel);
            double min, max;
            result.GetMinMaxValue(out min, out max);
            detailControl.SetMinMax((float) min, (float) max);
            UpdateScrollBars();
        }

        /// <summary>
        /// Sorts anew when a bicluster changed since the last order was made; true then.
        /// </summary>
        private bool CheckOrder() {
            int[][] rows = result.rows;
            int[][] columns = result.columns;
            if (result.rowItemOrderInv != null && orderedRows != null && orderedRows.Length == rows.Length &&
                Enumerable.Range(0, rows.Length).All(k => orderedRows[k] == rows[k] && orderedColumns[k] == columns[k])) {
                return false;
            }
            orderedRows = (int[][]) rows.Clone();
            orderedColumns = (int[][]) columns.Clone();
            result.UpdateOrder();
            return true;
        }

        protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height) {
            if (result != null && CheckOrder()) {
                // The headers may have been drawn in the old order already.
                InvalidateBackgroundImages();
                Invalidate(true);
            }
            base.OnPaintMainView(g, x, y, width, height);
        }

        /// <summary>
        /// Whether each display position of rows (or columns) belongs to the items.
        /// </summary>
        private static bool[] Positions(IEnumerable<int> items, int[] order, int count) {
            bool[] positions = new bool[count];
            if (items != null) {
                foreach (int i in items) {
                    positions[order[i]] = true;
                }
            }
            return positions;
        }

        protected override bool IsRowSelected(int position) {
            return selectedRows != null && selectedRows[position];
        }

        protected override void PaintSelection(IGraphics g, List<int[]> rows, List<int[]> columns) {
            if (columns.Count == 0) {
                return;
            }
            for (int k = 0; k < result.nclusters; k++) {
                bool[] rowPositions = Positions(result.rows[k], result.rowItemOrder, RowCount);
                bool[] columnPositions = Positions(result.columns[k], result.columnItemOrder, ColumnCount);
                List<int[]> columnRuns = Runs(columns, p => columnPositions[p]);
                using (Pen pen = new Pen(k.GetPredefinedColor(), selectedClusters.Contains(-1 - k) ? 3 : 1)) {
                    foreach (int[] r in Runs(rows, p => rowPositions[p])) {
                        foreach (int[] c in columnRuns) {
                            g.DrawRectangle(pen, c[0], r[0], c[1] - c[0] - 1, r[1] - r[0] - 1);
                        }
                    }
                }
            }
            // Single rows, as a search selects them, get a frame over the full width.
            bool[] singles = Positions(selectedClusters.Where(c => c >= 0), result.rowItemOrder, RowCount);
            int right = columns[columns.Count - 1][2] - 1;
            using (Pen pen = new Pen(Color.Black, 2)) {
                foreach (int[] r in Runs(rows, p => singles[p])) {
                    g.DrawRectangle(pen, 1, r[0] + 1, right - 1, r[1] - r[0] - 2);
                }
            }
        }

        protected override void OnMouseClickMainView(BasicMouseEventArgs e) {
            if (result == null) {
                return;
            }
            int rowPos = (int) ((e.Y + VisibleY) / cellHeight);
            int columnPos = (int) ((e.X + VisibleX) / cellWidth);
            if (rowPos < 0 || rowPos >= RowCount || columnPos < 0 || columnPos >= ColumnCount) {
                return;
            }
            int row = result.rowItemOrderInv[rowPos];
            int column = result.columnItemOrderInv[columnPos];
            for (int k = 0; k < result.nclusters; k++) {
                if (result.rows[k] != null && result.rows[k].Contains(row) && result.columns[k].Contains(column)) {
                    // The detail control lists bicluster k under -1 - k.
                    detailControl.SetSelectedIndex(-1 - k);
                    return;
                }
            }
        }

        /// <summary>
        /// Shows the profiles of the rows of the biclusters (and single rows) selected in the
        /// detail control over all columns, coloured by bicluster, with their distances from
        /// the centroid, and marks the selection.
        /// </summary>
        internal void UpdateRowClusterProfiles() {
            CheckOrder();
            selectedClusters = detailControl.GetSelectedClusters();
            selectedRows = selectedClusters.Length == 0
                ? null
                : Positions(selectedClusters.SelectMany(c => c < 0 ? result.rows[-1 - c] ?? new int[0] : new[] {c}), result.rowItemOrder, RowCount);
            List<float[]> profiles = new List<float[]>();
            List<Color> colors = new List<Color>();
            List<float> dists = new List<float>();
            EuclideanDistance distance = new EuclideanDistance();
            foreach (int cluster in selectedClusters) {
                int[] rows = cluster < 0 ? result.rows[-1 - cluster] ?? new int[0] : new[] {cluster};
                float[][] clusterProfiles = rows.Select(GetProfile).ToArray();
                float[] centroid = ClusterUtil.GetCentroid(clusterProfiles);
                Color color = cluster < 0 ? (-1 - cluster).GetPredefinedColor() : Color.Black;
                foreach (float[] profile in clusterProfiles) {
                    profiles.Add(profile);
                    colors.Add(color);
                    dists.Add((float) distance.Get(profile, centroid));
                }
            }
            string[] names;
            Color[] columnColors;
            GetProfileColumns(out names, out columnColors);
            detailControl.SetData(names, columnColors, profiles.ToArray(), colors.ToArray(), dists.ToArray());
        }

        /// <summary>
        /// A copy of the matrix with a category column that names the biclusters of each row.
        /// </summary>
        internal void ExportRowClusters() {
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            mdata.AddCategoryColumn("Biclusters", "", ClusterNames(mdata.RowCount, result.rows));
            newMatrix(mdata);
        }

        /// <summary>
        /// A copy of the matrix with a category row that names the biclusters of each column.
        /// </summary>
        internal void ExportColumnClusters() {
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            mdata.AddCategoryRow("Biclusters", "", ClusterNames(mdata.ExpressionColumnCount, result.columns));
            newMatrix(mdata);
        }

        private static string[][] ClusterNames(int count, int[][] clusters) {
            List<string>[] names = Enumerable.Range(0, count).Select(i => new List<string>()).ToArray();
            for (int k = 0; k < clusters.Length; k++) {
                foreach (int i in clusters[k] ?? new int[0]) {
                    names[i].Add("Bicluster " + (k + 1));
                }
            }
            return names.Select(n => n.ToArray()).ToArray();
        }
    }
}
