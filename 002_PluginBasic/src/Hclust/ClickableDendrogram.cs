using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
using UserControl = System.Windows.Controls.UserControl;
using BaseLib.Forms.Base;
using BaseLib.Graphic;
using Utils.Num.Clust;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Callback carrying cluster arrays, their sizes and the selected index.
    /// </summary>
    public delegate void ClusterUpdate(int[] clusters, int[] sizes, int selectedIndex);

    /// <summary>
    /// A tree drawn beside the heat map, with its items in a row along one side and the root on
    /// the far side. A click on a merge makes it a cluster in place of the clusters above or below
    /// it; the clusters are drawn in their colours and handed on through ClusterUpdate.
    /// </summary>
    internal class ClickableDendrogram {
        private readonly ClusterNode[] nodes;
        private readonly int[] itemOrder, start, end, sizes;
        /// <summary>
        /// Where each merge lies along the items, in item positions; an item p lies at p + 0.5.
        /// </summary>
        private readonly double[] centers;
        private readonly double maxDistance;
        /// <summary>
        /// True when the items lie along x (a column tree, root on top); false when they lie along
        /// y (a row tree, root on the left).
        /// </summary>
        private readonly bool itemsAlongX;
        private readonly Dictionary<int, Color> cluster2Color = new Dictionary<int, Color>();
        private Dictionary<int, Color> colorMap = new Dictionary<int, Color>();

        internal ClickableDendrogram(ClusterNode[] nodes, int[] itemOrder, int[] start, int[] end, int[] sizes, bool itemsAlongX) {
            this.nodes = nodes;
            this.itemOrder = itemOrder;
            this.start = start;
            this.end = end;
            this.sizes = sizes;
            this.itemsAlongX = itemsAlongX;
            centers = new double[nodes.Length];
            // Children come before their parents in the array, so their centers are known.
            for (int i = 0; i < nodes.Length; i++) {
                centers[i] = 0.5 * (Center(nodes[i].left) + Center(nodes[i].right));
            }
            maxDistance = nodes.Length > 0 && nodes[nodes.Length - 1].distance > 0 ? nodes[nodes.Length - 1].distance : 1;
        }

        internal ClusterUpdate ClusterUpdate { get; set; }

        internal int[] Clusters { get; private set; }

        private double Center(int id) {
            return id < 0 ? centers[-1 - id] : itemOrder[id] + 0.5;
        }

        private double Distance(int id) {
            return id < 0 ? nodes[-1 - id].distance : 0;
        }

        internal int GetSize(int cluster) {
            return cluster < 0 ? sizes[-1 - cluster] : 1;
        }

        internal Color GetColor(int cluster) {
            if (!cluster2Color.ContainsKey(cluster)) {
                cluster2Color.Add(cluster, cluster.GetPredefinedColor());
            }
            return cluster2Color[cluster];
        }

        /// <summary>
        /// The first cluster that holds the item at that position, or -1.
        /// </summary>
        internal int IndexOfClusterAt(int position) {
            if (Clusters == null) {
                return -1;
            }
            for (int i = 0; i < Clusters.Length; i++) {
                int c = Clusters[i];
                if (c < 0 ? start[-1 - c] <= position && position < end[-1 - c] : itemOrder[c] == position) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Takes the clusters over, colours them and hands them on with the one to select (-1
        /// for none).
        /// </summary>
        internal void SetClusters(int[] clusters, int selectedIndex) {
            Clusters = clusters;
            colorMap = ClusterUtil.CreateColorMap(clusters, nodes, cluster2Color);
            if (clusters != null) {
                foreach (int c in clusters) {
                    GetColor(c);
                }
            }
            if (ClusterUpdate != null) {
                int[] clusterSizes = clusters == null ? new int[0] : Array.ConvertAll(clusters, GetSize);
                ClusterUpdate(clusters ?? new int[0], clusterSizes, selectedIndex);
            }
        }

        /// <summary>
        /// Draws the tree. offset is the scroll position along the items, length the extent shown,
        /// cell the size of one item and depth the extent across, from the root to the items.
        /// </summary>
        internal void Paint(IGraphics g, int offset, int length, double cell, int depth, int lineWidth) {
            if (depth <= 0) {
                return;
            }
            for (int i = 0; i < nodes.Length; i++) {
                double a = Center(nodes[i].left) * cell - offset;
                double b = Center(nodes[i].right) * cell - offset;
                if (Math.Max(a, b) < 0 || Math.Min(a, b) > length) {
                    continue;
                }
                int across = ClusterUtil.ModelToViewTreeDistance(nodes[i].distance, depth, maxDistance);
                int acrossA = ClusterUtil.ModelToViewTreeDistance(Distance(nodes[i].left), depth, maxDistance);
                int acrossB = ClusterUtil.ModelToViewTreeDistance(Distance(nodes[i].right), depth, maxDistance);
                Color color;
                using (Pen pen = new Pen(colorMap.TryGetValue(i, out color) ? color : Color.Black, Math.Max(1, lineWidth))) {
                    Line(g, pen, a, acrossA, a, across);
                    Line(g, pen, b, acrossB, b, across);
                    Line(g, pen, a, across, b, across);
                }
            }
        }

        private void Line(IGraphics g, Pen pen, double along1, int across1, double along2, int across2) {
            if (itemsAlongX) {
                g.DrawLine(pen, (float) along1, across1, (float) along2, across2);
            } else {
                g.DrawLine(pen, across1, (float) along1, across2, (float) along2);
            }
        }

        /// <summary>
        /// The merge whose line across the items is nearest to the point, among those that span
        /// it; null when none does.
        /// </summary>
        internal int? GetNodeAt(int along, int across, int offset, double cell, int depth) {
            int best = -1;
            int bestDist = int.MaxValue;
            for (int i = 0; i < nodes.Length; i++) {
                double a = Center(nodes[i].left) * cell - offset;
                double b = Center(nodes[i].right) * cell - offset;
                if (along < Math.Min(a, b) || along > Math.Max(a, b)) {
                    continue;
                }
                int d = Math.Abs(ClusterUtil.ModelToViewTreeDistance(nodes[i].distance, depth, maxDistance) - across);
                if (d < bestDist) {
                    best = i;
                    bestDist = d;
                }
            }
            return best < 0 ? (int?) null : -1 - best;
        }

        /// <summary>
        /// Makes the merge a cluster: clusters above or below it give way, the others stay.
        /// </summary>
        internal void Click(int cluster) {
            List<int> clusters = new List<int>();
            if (Clusters != null) {
                clusters.AddRange(ClusterUtil.RemoveChildren(cluster, ClusterUtil.RemoveParents(cluster, Clusters, nodes), nodes));
                clusters.Remove(cluster);
            }
            clusters.Add(cluster);
            int[] result = clusters.ToArray();
            Array.Sort(result);
            SetClusters(result, Array.IndexOf(result, cluster));
        }
    }
}
