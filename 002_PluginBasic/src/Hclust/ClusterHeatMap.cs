/*
 * Draws a clustered matrix on the HeatMap base, feeding it values, column indices, orders and
 * styling from one ClusterResult, and keeps the row and column trees in step with that result.
 * SetData must run first: the overrides and handlers read result, and the trees exist only when
 * the result holds nodes. A click on a tree changes its clusters, which are written back into the
 * result. The detail control's selection decides which rows are framed and which profiles are sent
 * back to it. The export methods pass an annotated copy of the matrix to newMatrix.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using Utils.Num.Clust;
using Utils.Num.Distance;

namespace PluginBasic.Hclust {
    /// <summary>
    /// The heat map of a hierarchical clustering: rows and columns in the order of their trees,
    /// the trees in the free areas of the headers. A click on a tree makes the merge under the
    /// mouse a cluster; a click on a cell selects the row cluster that holds it.
    /// </summary>
    public class ClusterHeatMap : HeatMap {
        private ClusterControl clusterControl;
        private ClusterResult result;
        private ClusterDetailControl detailControl;
        /// <summary>
        /// Null when the result has no row nodes; the paint, click, profile and export code checks
        /// this before using it.
        /// </summary>
        private ClickableDendrogram rowTree;
        private ClickableDendrogram columnTree;
        private int[] rowOrder, rowOrderInv, columnOrderInv;
        /// <summary>
        /// The row positions of the selected clusters; null when nothing is selected.
        /// </summary>
        private bool[] selectedRows;

        /// <summary>
        /// Returns null before SetData; the other overrides below read result unchecked, so they
        /// need SetData to have run.
        /// </summary>
        protected override IMatrixData MatrixData {
            get { return result == null ? null : result.mdata; }
        }

        protected override float[,] Values {
            get { return result.data; }
        }

        protected override int[] ColumnIndices {
            get { return result.colInds; }
        }

        protected override int[] RowOrderInv {
            get { return rowOrderInv; }
        }

        protected override int[] ColumnOrderInv {
            get { return columnOrderInv; }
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

        internal void SetData(ClusterControl clusterControl, ClusterResult result, ColorScale colorScale, Action<IData> newMatrix,
            Action<string> updateStatusLabel, ClusterDetailControl detailControl) {
            this.clusterControl = clusterControl;
            this.result = result;
            this.detailControl = detailControl;
            // Without an order from the result, each array is the identity: for 3 rows, 0, 1, 2,
            // so rows keep their matrix order.
            rowOrder = result.rowItemOrder ?? ArrayUtils.ConsecutiveInts(0, result.RowCount);
            rowOrderInv = result.rowItemOrderInv ?? ArrayUtils.ConsecutiveInts(0, result.RowCount);
            columnOrderInv = result.columnItemOrderInv ?? ArrayUtils.ConsecutiveInts(0, result.ColumnCount);
            InitData(colorScale, newMatrix, updateStatusLabel);
            double min, max;
            result.GetMinMaxValue(out min, out max);
            // Gives the profile plot the same value range as the result's data.
            detailControl.SetMinMax((float) min, (float) max);
            if (result.rowNodes != null) {
                // Only the row tree reports cluster changes to the cluster control; the column
                // tree gets no ClusterUpdate.
                rowTree = new ClickableDendrogram(result.rowNodes, result.rowItemOrder, result.rowStart, result.rowEnd, result.rowSizes,
                    false) {ClusterUpdate = clusterControl.UpdateRowClusters};
                // The -1 marks no cluster; OnMouseClickMainView makes the same call with a real
                // index to mark one.
                rowTree.SetClusters(result.rowClusters, -1);
            }
            if (result.columnNodes != null) {
                columnTree = new ClickableDendrogram(result.columnNodes, result.columnItemOrder, result.columnStart, result.columnEnd,
                    result.columnSizes, true);
                columnTree.SetClusters(result.columnClusters, -1);
            }
            UpdateScrollBars();
        }

        protected override void PaintRowTree(IGraphics g, int y, int height, int width) {
            if (rowTree != null) {
                rowTree.Paint(g, y, height, cellHeight, width, result.rowTreeLineWidth);
            }
        }

        protected override void PaintColumnTree(IGraphics g, int x, int width, int height) {
            if (columnTree != null) {
                columnTree.Paint(g, x, width, cellWidth, height, result.columnTreeLineWidth);
            }
        }

        protected override bool IsRowSelected(int position) {
            return selectedRows != null && selectedRows[position];
        }

        /// <summary>
        /// Each run of selected rows gets a frame over the full width of the cells.
        /// </summary>
        protected override void PaintSelection(IGraphics g, List<int[]> rows, List<int[]> columns) {
            if (selectedRows == null || columns.Count == 0) {
                return;
            }
            // The end entry of the last column run gives the right edge of the cells.
            int right = columns[columns.Count - 1][2] - 1;
            using (Pen pen = new Pen(Color.Black, 2)) {
                foreach (int[] run in Runs(rows, IsRowSelected)) {
                    // Drawn one pixel inside the run: a run from 20 to 60 gives top 21 and height
                    // 38.
                    g.DrawRectangle(pen, 1, run[0] + 1, right - 1, run[1] - run[0] - 2);
                }
            }
        }

        protected override void OnMouseClickRowHeaderView(BasicMouseEventArgs e) {
            if (rowTree == null || e.X >= RowTreeWidth) {
                return;
            }
            // For the row tree the item axis is vertical, so Y and the vertical scroll offset fill
            // the slots that the column handler fills with X and VisibleX.
            int? node = rowTree.GetNodeAt(e.Y, e.X, VisibleY, cellHeight, RowTreeWidth);
            if (node.HasValue) {
                rowTree.Click(node.Value);
                // Writes the tree's clusters back so result and tree agree, as DefineRowClusters
                // also keeps them.
                result.rowClusters = rowTree.Clusters;
                InvalidateBackgroundImages();
                Invalidate(true);
            }
        }

        protected override void OnMouseClickColumnHeaderView(BasicMouseEventArgs e) {
            if (columnTree == null || e.Y >= ColumnTreeHeight) {
                return;
            }
            int? node = columnTree.GetNodeAt(e.X, e.Y, VisibleX, cellWidth, ColumnTreeHeight);
            if (node.HasValue) {
                columnTree.Click(node.Value);
                result.columnClusters = columnTree.Clusters;
                InvalidateBackgroundImages();
                Invalidate(true);
            }
        }

        protected override void OnMouseClickMainView(BasicMouseEventArgs e) {
            if (rowTree == null) {
                return;
            }
            // Turns the click into a row position: with e.Y 35, VisibleY 100 and cellHeight 15,
            // (35 + 100) / 15 gives position 9.
            int index = rowTree.IndexOfClusterAt((int) ((e.Y + VisibleY) / cellHeight));
            if (index >= 0) {
                // Keeps the clusters and marks the one found; a negative index, no cluster holding
                // that row, leaves the tree as it is.
                rowTree.SetClusters(rowTree.Clusters, index);
            }
        }

        /// <summary>
        /// The leaves of a row cluster, in the order of the tree.
        /// </summary>
        private int[] GetRowLeaves(int cluster) {
            // A negative id is a merge, whose leaves come from the row nodes; a non-negative id is
            // a single row and is its own only leaf.
            return cluster < 0 ? HierarchicalClustering.GetLeaves(cluster, result.rowNodes) : new[] {cluster};
        }

        /// <summary>
        /// Shows the profiles of the rows in the clusters selected in the detail control and
        /// frames those rows. Each profile is coloured by its cluster and measured by its
        /// distance from the cluster's centroid; the columns follow the heat map.
        /// </summary>
        internal void UpdateRowClusterProfiles() {
            int[] clusters = detailControl.GetSelectedClusters();
            // Null when nothing is selected, so IsRowSelected is false everywhere and
            // PaintSelection draws no frame.
            selectedRows = clusters.Length == 0
                ? null
                : ClusterUtil.RowsFromClusterSelection(clusters, result.RowCount, result.rowStart, result.rowEnd, rowOrder, rowOrderInv);
            List<float[]> profiles = new List<float[]>();
            List<Color> colors = new List<Color>();
            List<float> dists = new List<float>();
            EuclideanDistance distance = new EuclideanDistance();
            foreach (int cluster in clusters) {
                float[][] clusterProfiles = GetRowLeaves(cluster).Select(GetProfile).ToArray();
                float[] centroid = ClusterUtil.GetCentroid(clusterProfiles);
                // Without a row tree, a cluster's color comes from its id alone.
                Color color = rowTree != null ? rowTree.GetColor(cluster) : cluster.GetPredefinedColor();
                foreach (float[] profile in clusterProfiles) {
                    profiles.Add(profile);
                    colors.Add(color);
                    // Euclidean distance to the centroid: with centroid (1, 0), profile (2, 2) is
                    // at distance √5, about 2.24.
                    dists.Add((float) distance.Get(profile, centroid));
                }
            }
            string[] names;
            Color[] columnColors;
            GetProfileColumns(out names, out columnColors);
            // The three lists run in parallel, entry i of each describing one profile, with
            // clusters in selection order.
            detailControl.SetData(names, columnColors, profiles.ToArray(), colors.ToArray(), dists.ToArray());
        }

        /// <summary>
        /// Replaces every row cluster with those from cutting the tree at dist and clears the
        /// marked one; needs rows to have been clustered, as rowTree is used here unchecked.
        /// </summary>
        internal void DefineRowClusters(double dist) {
            result.rowClusters = ClusterUtil.DefineClusters(dist, result.rowNodes);
            rowTree.SetClusters(result.rowClusters, -1);
        }

        internal void DefineColumnClusters(double dist) {
            result.columnClusters = ClusterUtil.DefineClusters(dist, result.columnNodes);
            columnTree.SetClusters(result.columnClusters, -1);
        }

        /// <summary>
        /// A copy of the matrix with a category column that names each row's cluster.
        /// </summary>
        internal void ExportRowClusters() {
            if (rowTree == null) {
                MessageBox.Show("Clustering of rows has not been performed.");
                return;
            }
            // Works on a clone, so the matrix shown here is left as it is.
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            string[][] clusterNames = new string[result.RowCount][];
            for (int i = 0; i < clusterNames.Length; i++) {
                // Rows in no cluster get an empty category rather than null.
                clusterNames[i] = new string[0];
            }
            for (int k = 0; k < rowTree.Clusters.Length; k++) {
                foreach (int row in GetRowLeaves(rowTree.Clusters[k])) {
                    // Clusters are numbered from 1 in the tree's order, so the second is "Cluster
                    // 2"; a row listed twice keeps the later name.
                    clusterNames[row] = new[] {"Cluster " + (k + 1)};
                }
            }
            mdata.AddCategoryColumn("Row cluster", "", clusterNames);
            newMatrix(mdata);
        }

        /// <summary>
        /// A copy of the matrix with a category row that names each expression column's cluster.
        /// </summary>
        internal void ExportColumnClusters() {
            if (columnTree == null) {
                MessageBox.Show("Clustering of columns has not been performed.");
                return;
            }
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            // One entry per expression column of the matrix, not per clustered column.
            string[][] clusterNames = new string[mdata.ExpressionColumnCount][];
            for (int i = 0; i < clusterNames.Length; i++) {
                clusterNames[i] = new string[0];
            }
            for (int k = 0; k < columnTree.Clusters.Length; k++) {
                int c = columnTree.Clusters[k];
                foreach (int column in c < 0 ? HierarchicalClustering.GetLeaves(c, result.columnNodes) : new[] {c}) {
                    // colInds maps a clustered column to a matrix column; indices past the
                    // expression columns are skipped, so with 5 expression columns an index of 6
                    // gets no name.
                    if (result.colInds[column] < clusterNames.Length) {
                        clusterNames[result.colInds[column]] = new[] {"Cluster " + (k + 1)};
                    }
                }
            }
            mdata.AddCategoryRow("Column cluster", "", clusterNames);
            newMatrix(mdata);
        }
    }
}
