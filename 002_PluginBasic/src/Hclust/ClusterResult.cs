using System;
using System.Drawing;
using System.Windows;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Util;
using Utils.Num.Clust;

namespace PluginBasic.Hclust {
    /// <summary>
    /// The trees of a hierarchical clustering with the values they were built from, shown by
    /// ClusterControl. It is stored in saved sessions, so everything it holds is serializable; the
    /// layout fields and the clusters are changed by the view and saved with it.
    /// </summary>
    [Serializable]
    public class ClusterResult : IAnalysisResult {
        public readonly IMatrixData mdata;
        /// <summary>
        /// The columns of the heat map: indices below ExpressionColumnCount are expression
        /// columns, larger ones numeric columns, as in ClusterUtil.GetColumn.
        /// </summary>
        public readonly int[] colInds;
        /// <summary>
        /// One row per matrix row and one column per entry of colInds.
        /// </summary>
        public readonly float[,] data;
        /// <summary>
        /// Null for a dimension that was not clustered; the display orders below are null then
        /// too and items are shown in their own order.
        /// </summary>
        public readonly ClusterNode[] rowNodes, columnNodes;
        public readonly int[] rowItemOrder, rowItemOrderInv, rowStart, rowEnd, rowSizes;
        public readonly int[] columnItemOrder, columnItemOrderInv, columnStart, columnEnd, columnSizes;
        /// <summary>
        /// The clusters cut from the trees: merge ids (negative) and single items (0 or more);
        /// empty for a dimension that was not clustered.
        /// </summary>
        public int[] rowClusters, columnClusters;
        public int rowColorBarWidth = 15;
        public int rowTreeLineWidth = 1;
        public int columnColorBarHeight = 15;
        public int columnTreeLineWidth = 1;
        public int cellBorderLineWidth;
        public Color cellBorderColor = Color.White;

        public ClusterResult(IMatrixData mdata, int[] colInds, float[,] data, ClusterNode[] rowNodes, ClusterNode[] columnNodes,
            int nrowClusters, int ncolumnClusters) {
            this.mdata = mdata;
            this.colInds = colInds;
            this.data = data;
            this.rowNodes = rowNodes;
            this.columnNodes = columnNodes;
            if (rowNodes != null) {
                HierarchicalClustering.CalcTree(rowNodes, out rowItemOrder, out rowStart, out rowEnd, out rowSizes, out rowItemOrderInv);
                rowClusters = CutTree(rowNodes, nrowClusters);
            } else {
                rowClusters = new int[0];
            }
            if (columnNodes != null) {
                HierarchicalClustering.CalcTree(columnNodes, out columnItemOrder, out columnStart, out columnEnd, out columnSizes,
                    out columnItemOrderInv);
                columnClusters = CutTree(columnNodes, ncolumnClusters);
            } else {
                columnClusters = new int[0];
            }
        }


        public int RowCount {
            get { return data.GetLength(0); }
        }

        public int ColumnCount {
            get { return data.GetLength(1); }
        }

        /// <summary>
        /// The smallest and the largest value that is not NaN; 0 and 1 when there is none.
        /// </summary>
        public void GetMinMaxValue(out double min, out double max) {
            ValueRange.Get(data, out min, out max);
        }

        /// <summary>
        /// The cut distance that leaves nclusters clusters: halfway between the merge that is
        /// still made and the first one that is not, as in ClusterNorm. nclusters is kept between
        /// one and the number of items.
        /// </summary>
        internal static double CutDistance(ClusterNode[] nodes, int nclusters) {
            if (nclusters <= 1) {
                return nodes[nodes.Length - 1].distance;
            }
            if (nclusters > nodes.Length) {
                return -1;
            }
            return 0.5 * (nodes[nodes.Length - nclusters].distance + nodes[nodes.Length - nclusters + 1].distance);
        }

        internal static int[] CutTree(ClusterNode[] nodes, int nclusters) {
            return nodes.Length == 0 ? new[] {0} : ClusterUtil.DefineClusters(CutDistance(nodes, nclusters), nodes);
        }

        public string Heading {
            get { return "Hierarchical clustering"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            return new WindowsFormsHost {Child = new ClusterControl(this, newMatrix) {UpdateStatusLabel = updateStatusLabel}};
        }
    }
}
