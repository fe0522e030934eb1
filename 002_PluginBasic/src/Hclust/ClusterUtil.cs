/*
 * Helpers for hierarchical-clustering views, built on one id convention: a non-negative id is a
 * leaf item, and a negative id c is the merge node nodes[-1 - c], so -1 is nodes[0]. On top of
 * that, DefineClusters cuts the tree at a distance, the parent and child searches and selection
 * mapping walk the tree, and CreateColorMap colours chosen subtrees. Other helpers preselect name
 * columns, average rows, merge category data of collapsed groups and test each annotation term of
 * a cluster for enrichment.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BaseLib.Util;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using BaseLib.Num.Test;
using PerseusLib.Data;
using Utils.Num.Clust;
using System.Drawing;
using BaseLib.Forms.Base;

namespace PluginBasic.Hclust {
    public static class ClusterUtil {

        /// <summary>
        /// Gaps kept free above and below the tree drawing by ModelToViewTreeDistance.
        /// </summary>
        internal const int upperTreeGap = 2, lowerTreeGap = 1;

        /// <summary>
        /// Indices refer to the string columns followed by the category columns. If "Gene Names"
        /// exists, it becomes the cut name, and "Protein Names" (or -1 if absent) serves as both
        /// second name and description; otherwise, with at least two columns, the first two are
        /// used.
        /// </summary>
        internal static void PreSelectRowNames(IMatrixData data, RowNameInfo info) {
            info.Name2ColumnIndex = -1;
            string[] cols = ArrayUtils.Concat(data.StringColumnNames, data.CategoryColumnNames);
            int ind = ArrayUtils.IndexOf(cols, "Gene Names");
            if (ind >= 0) {
                info.CutNames = true;
                info.NameColumnIndex = ind;
                int ind2 = ArrayUtils.IndexOf(cols, "Protein Names");
                info.Name2ColumnIndex = ind2;
                info.DescriptionColumnIndex = ind2;
                return;
            }
            if (cols.Length > 1) {
                info.NameColumnIndex = 0;
                info.DescriptionColumnIndex = 1;
            }
        }

        internal static void PreSelectColumnNames(ColumnNameInfo info) {
            info.CutNames = true;
            info.NameColumnIndex = 0;
            info.Name2ColumnIndex = -1;
        }

        /// <summary>
        /// Averages each dimension over all vectors while skipping NaN; a dimension with only NaN
        /// stays NaN. E.g. {1, NaN} and {3, 5} give {2, 5}. x must hold at least one vector.
        /// </summary>
        internal static float[] GetCentroid(IList<float[]> x) {
            float[] result = new float[x[0].Length];
            for (int i = 0; i < result.Length; i++) {
                int count = 0;
                float sum = 0;
                foreach (float[] x1 in x) {
                    float xi = x1[i];
                    if (!float.IsNaN(xi)) {
                        sum += xi;
                        count++;
                    }
                }
                result[i] = count > 0 ? sum / count : float.NaN;
            }
            return result;
        }

        /// <summary>
        /// Each group in collapse is split by its cluster flags, and each non-empty part becomes
        /// one new entry, the in-cluster part first. E.g. group {0,1,2} with flags {T,F,T} yields
        /// (true, items 0 and 2) and (false, item 1). size counts only the in-cluster entries.
        /// </summary>
        internal static void CollapseData(ref bool[] cluster, out int size, ref string[][] catData, IEnumerable<int[]> collapse) {
            List<bool> newCluster = new List<bool>();
            List<string[]> newCatData = new List<string[]>();
            int newSize = 0;
            foreach (int[] c in collapse) {
                int[] cIn, cOut;
                Split(c, out cIn, out cOut, cluster);
                if (cIn.Length > 0) {
                    newSize++;
                    newCluster.Add(true);
                    newCatData.Add(Combine(cIn, catData));
                }
                if (cOut.Length > 0) {
                    newCluster.Add(false);
                    newCatData.Add(Combine(cOut, catData));
                }
            }
            cluster = newCluster.ToArray();
            catData = newCatData.ToArray();
            size = newSize;
        }

        /// <summary>
        /// A single index returns that item's own array; several indices give the sorted union of
        /// their categories.
        /// </summary>
        private static string[] Combine(IList<int> indices, IList<string[]> catData) {
            if (indices.Count == 1)
                return catData[indices[0]];
            HashSet<string> categories = new HashSet<string>();
            foreach (string s in indices.SelectMany(c => catData[c])) {
                categories.Add(s);
            }
            string[] result = categories.ToArray();
            Array.Sort(result);
            return result;
        }

        private static void Split(IEnumerable<int> c, out int[] cIn, out int[] cOut, IList<bool> cluster) {
            List<int> inList = new List<int>();
            List<int> outList = new List<int>();
            foreach (int i in c) {
                if (cluster[i])
                    inList.Add(i);
                else
                    outList.Add(i);
            }
            cIn = inList.ToArray();
            cOut = outList.ToArray();
        }

        /// <summary>
        /// Indices outside [0, count) throw; repeated indices are harmless.
        /// </summary>
        public static bool[] CalcIndicator(IEnumerable<int> indices, int count) {
            bool[] indicator = new bool[count];
            foreach (int index in indices)
                indicator[index] = true;
            return indicator;
        }

        /// <summary>
        /// Returns all distinct terms sorted, with the empty string dropped.
        /// </summary>
        private static string[] GetAllTerms(IEnumerable<string[]> annot) {
            HashSet<string> terms = new HashSet<string>();
            foreach (string[] t in annot)
                terms.UnionWith(t);
            string[] allTerms = terms.ToArray();
            Array.Sort(allTerms);
            allTerms = ArrayUtils.Remove(allTerms, "");
            return allTerms;
        }

        /// <summary>
        /// Each term array in annot is sorted in place, so the caller's arrays change; this is what
        /// lets the BinarySearch below test membership. annot needs at least indicator.Length
        /// entries.
        /// </summary>
        public static void CalcEnrichments(int clusterId, int clusterSize, string categoryName, bool[] indicator, string[][] annot, double threshold, bool benjaminiHochberg, EnrichmentResult result) {
            foreach (string[] terms in annot)
                Array.Sort(terms);
            string[] allTerms = GetAllTerms(annot);

            int count = allTerms.Length;
            double[] ps = new double[count];
            double[] enrichments = new double[count];
            int[] totalCounts = new int[count];
            int[] inClusterCounts = new int[count];

            for (int i = 0; i < count; i++) {
                bool[] has = new bool[indicator.Length];
                for (int j = 0; j < has.Length; j++) {
                    int ind = Array.BinarySearch(annot[j], allTerms[i]);
                    has[j] = ind >= 0;
                }
                int n11;
                int n12;
                int n21;
                int n22;
                FisherExactTest.CalcContingency(indicator, has, out n11, out n12, out n21, out n22);
                totalCounts[i] = n11 + n21;
                inClusterCounts[i] = n11;
                // Observed over expected in-cluster count: n11 * N / ((n11 + n21) * (n11 + n12)).
                // E.g. n11 = 5, n12 = 15, n21 = 5, n22 = 75 gives 5 * 100 / (10 * 20) = 2.5.
                enrichments[i] = (double)n11 / (n11 + n21) / (n11 + n12) * (n11 + n12 + n21 + n22);
                ps[i] = FisherExactTest.Test(n11, n12, n21, n22);
            }
            double[] qs = new double[count];
            // The i-th entry of this order gets q = p * count / (i + 1); e.g. with 4 terms, a p of
            // 0.01 at position 0 gives 0.04.
            int[] inds = ps.Order();
            for (int i = 0; i < count; i++) {
                qs[inds[i]] = (ps[inds[i]] * count) / (1 + i);
            }
            List<int> keep = new List<int>();
            for (int i = 0; i < count; i++) {
                if (benjaminiHochberg) {
                    if (qs[i] <= threshold)
                        keep.Add(i);
                } else {
                    if (ps[i] <= threshold)
                        keep.Add(i);
                }
            }
            // All result arrays are cut with the same index list so that their entries stay
            // aligned per term.
            int[] keepInds = keep.ToArray();
            ps = ps.SubArray(keepInds);
            enrichments = enrichments.SubArray(keepInds);
            totalCounts = totalCounts.SubArray(keepInds);
            inClusterCounts = inClusterCounts.SubArray(keepInds);
            qs = qs.SubArray(keepInds);
            allTerms = allTerms.SubArray(keepInds);
            result.Add(clusterId, categoryName, allTerms, ps, enrichments, totalCounts, inClusterCounts, clusterSize, qs);
        }

        /// <summary>
        /// Only negative ids (tree nodes) are coloured. Each chosen node and every node below it
        /// get the colour assigned to the chosen id, keyed by node index. cluster2Color is filled
        /// in as new ids are seen, so colours stay stable between calls.
        /// </summary>
        internal static Dictionary<int, Color> CreateColorMap(IEnumerable<int> clusters, IList<ClusterNode> nodes, IDictionary<int, Color> cluster2Color) {
            Dictionary<int, Color> result = new Dictionary<int, Color>();
            if (clusters != null) {
                foreach (int c in clusters.Where(t => t < 0))
                    AddSubtreeColors(c, c, nodes, result, cluster2Color);
            }
            return result;
        }

        private static void AddSubtreeColors(int c, int value, IList<ClusterNode> nodes, IDictionary<int, Color> result, IDictionary<int, Color> cluster2Color) {
            if (!cluster2Color.ContainsKey(value))
                cluster2Color.Add(value, value.GetPredefinedColor());
            // Dictionary.Add throws if a node is already coloured, so chosen subtrees must not
            // nest.
            result.Add(-1 - c, cluster2Color[value]);
            int left = nodes[-1 - c].left;
            if (left < 0)
                AddSubtreeColors(left, value, nodes, result, cluster2Color);
            int right = nodes[-1 - c].right;
            if (right < 0)
                AddSubtreeColors(right, value, nodes, result, cluster2Color);
        }

        /// <summary>
        /// Returns null for no selection. A node marks the positions start..end-1 directly, while a
        /// leaf is marked at itemOrder[cId]; itemOrderInv is not read.
        /// </summary>
        internal static bool[] RowsFromClusterSelection(IEnumerable<int> clusters, int n, IList<int> start, IList<int> end, IList<int> itemOrder, IList<int> itemOrderInv) {
            if (clusters == null)
                return null;
            bool[] result = new bool[n];
            foreach (int cId in clusters) {
                if (cId < 0) {
                    for (int ind = start[-1 - cId]; ind < end[-1 - cId]; ind++)
                        result[ind] = true;
                } else
                    result[itemOrder[cId]] = true;
            }
            return result;
        }

        /// <summary>
        /// For a node, each position in [start, end) is mapped back to a row through
        /// inverseItemOrder; a leaf id is already a row index.
        /// </summary>
        public static int[] RowIndsFromCluster(int cl, int[] start, int[] end, int[] inverseItemOrder) {
            List<int> result = new List<int>();
            if (cl < 0) {
                for (int i = start[-1 - cl]; i < end[-1 - cl]; i++)
                    result.Add(inverseItemOrder[i]);
            } else
                result.Add(cl);
            return result.ToArray();
        }

        /// <summary>
        /// Maps a distance to a coordinate: 0 goes to width - 1, and maxDistance goes to
        /// upperTreeGap. E.g. width 103, maxDistance 10, ym 5 gives 102 - round(100 / 10 * 5) = 52.
        /// </summary>
        internal static int ModelToViewTreeDistance(double ym, int width, double maxDistance) {
            return width - 1 - (int)Math.Round((width - upperTreeGap - lowerTreeGap) / maxDistance * ym);
        }

        /// <summary>
        /// n - 1 nodes join n leaves, so leaves 0..nodes.Length are added first. Nodes are scanned
        /// in order until the first one above dist, so they must be sorted by rising distance. Each
        /// accepted node replaces its whole subtree. E.g. leaves 0, 1, 2 with nodes[0] = (0, 1) at
        /// 1.0 and nodes[1] = (-1, 2) at 3.0 and dist 2 give {-1, 2}.
        /// </summary>
        public static int[] DefineClusters(double dist, ClusterNode[] nodes) {
            HashSet<int> result = new HashSet<int>();
            for (int i = 0; i <= nodes.Length; i++)
                result.Add(i);
            for (int i = 0; i < nodes.Length; i++) {
                if (nodes[i].distance > dist)
                    break;
                result.Add(-1 - i);
                Remove(result, nodes, nodes[i].left);
                Remove(result, nodes, nodes[i].right);
            }
            int[] clusters = result.ToArray();
            Array.Sort(clusters);
            return clusters;
        }

        /// <summary>
        /// Removes the id and, for a node, every id below it.
        /// </summary>
        private static void Remove(ICollection<int> clusters, IList<ClusterNode> nodes, int i) {
            if (i < 0) {
                clusters.Remove(i);
                Remove(clusters, nodes, nodes[-1 - i].left);
                Remove(clusters, nodes, nodes[-1 - i].right);
            } else
                clusters.Remove(i);
        }

        /// <summary>
        /// Drops every ancestor node of cl from clusters; GetParents returns a sorted array, as
        /// BinarySearch requires.
        /// </summary>
        public static int[] RemoveParents(int cl, IEnumerable<int> clusters, IList<ClusterNode> nodes) {
            int[] parents = GetParents(cl, nodes);
            List<int> newList = new List<int>();
            foreach (int c in clusters) {
                if (Array.BinarySearch(parents, c) < 0)
                    newList.Add(c);
            }
            return newList.ToArray();
        }

        /// <summary>
        /// Drops every descendant of cl from clusters; a leaf has none, so the list is returned
        /// unchanged.
        /// </summary>
        internal static int[] RemoveChildren(int cl, IEnumerable<int> clusters, IList<ClusterNode> nodes) {
            int[] children = GetChildren(cl, nodes);
            List<int> newList = new List<int>();
            foreach (int c in clusters) {
                if (Array.BinarySearch(children, c) < 0)
                    newList.Add(c);
            }
            return newList.ToArray();
        }

        /// <summary>
        /// Tests every node with IsParent, so each call walks many subtrees.
        /// </summary>
        private static int[] GetParents(int cl, IList<ClusterNode> nodes) {
            List<int> parents = new List<int>();
            for (int p = 0; p < nodes.Count; p++) {
                if (IsParent(cl, nodes, -1 - p))
                    parents.Add(-1 - p);
            }
            parents.Sort();
            return parents.ToArray();
        }

        private static int[] GetChildren(int cl, IList<ClusterNode> nodes) {
            List<int> children = new List<int>();
            AddChildren(cl, nodes, children);
            children.Sort();
            return children.ToArray();
        }

        private static void AddChildren(int cl, IList<ClusterNode> nodes, ICollection<int> children) {
            if (cl < 0) {
                children.Add(nodes[-1 - cl].left);
                children.Add(nodes[-1 - cl].right);
                AddChildren(nodes[-1 - cl].left, nodes, children);
                AddChildren(nodes[-1 - cl].right, nodes, children);
            }
        }

        /// <summary>
        /// True if child appears anywhere under node p; the search descends only through child
        /// links that are nodes, and a node with two leaves ends it.
        /// </summary>
        private static bool IsParent(int child, IList<ClusterNode> nodes, int p) {
            if (nodes[-1 - p].left == child)
                return true;
            if (nodes[-1 - p].right == child)
                return true;
            if (nodes[-1 - p].left >= 0 && nodes[-1 - p].right >= 0)
                return false;
            if (nodes[-1 - p].left < 0 && nodes[-1 - p].right < 0)
                return IsParent(child, nodes, nodes[-1 - p].left) || IsParent(child, nodes, nodes[-1 - p].right);
            return IsParent(child, nodes, nodes[-1 - p].left < 0 ? nodes[-1 - p].left : nodes[-1 - p].right);
        }

        /// <summary>
        /// values must be sorted ascending. On a hit, [start, stop) spans the whole run of equal
        /// values; e.g. {1,3,3,3,5} and 3 give start 1, stop 4. On a miss both are -1.
        /// </summary>
        internal static bool GetIndexRangeOf(int[] values, int value, out int start, out int stop) {
            int ind = Array.BinarySearch(values, value);
            if (ind < 0) {
                start = -1;
                stop = -1;
                return false;
            }
            start = ind;
            while (start > 0 && values[start - 1] == value)
                start--;
            stop = ind;
            while (stop < values.Length - 1 && values[stop + 1] == value)
                stop++;
            stop++;
            return true;
        }

        /// <summary>
        /// Column indices count expression columns first, then numeric columns.
        /// </summary>
        internal static float[,] GetDataMatrix(IMatrixData mdata, IList<int> inds) {
            float[,] a = new float[mdata.RowCount, inds.Count];
            for (int j = 0; j < inds.Count; j++) {
                float[] col = GetColumn(mdata, inds[j]);
                for (int i = 0; i < mdata.RowCount; i++)
                    a[i, j] = col[i];
            }
            return a;
        }

        internal static float[] GetColumn(IMatrixData mdata, int ind) {
            if (ind < mdata.ExpressionColumnCount)
                return mdata.GetExpressionColumn(ind);
            // E.g. with 5 expression columns, index 6 reads NumericColumns[1].
            ind -= mdata.ExpressionColumnCount;
            return mdata.NumericColumns[ind].ToFloats();
        }
    }
}
