// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using Utils.Num.Distance;

namespace Utils.Num.Clust {
	/// <summary>
	/// Agglomerative clustering: the two closest clusters are merged until one is left. The tree
	/// is an array of merges in ascending distance; for n items it holds n-1 merges and the last
	/// one is the root.
	/// </summary>
	public class HierarchicalClustering {
		/// <summary>
		/// Clusters the rows or columns of data. With more items than nKmeans they are first
		/// grouped by k-means into nKmeans clusters; each group is clustered on its own, and the
		/// groups are then clustered by the distances of their centers. The work is done on one
		/// thread.
		/// </summary>
		public ClusterNode[] TreeClusterKmeans(float[,] data, MatrixAccess access, AbstractDistance distance, Linkage linkage,
			bool preserveOrder, bool periodic, int nthreads, int nKmeans) {
			float[][] items = GetItems(data, access);
			if (items.Length <= nKmeans || nKmeans < 1) {
				return Sort(Agglomerate(items, null, distance, linkage, Enumerable.Range(0, items.Length).ToArray(), 0));
			}
			float[,] rows = new float[items.Length, items[0].Length];
			for (int i = 0; i < items.Length; i++) {
				for (int j = 0; j < items[i].Length; j++) {
					rows[i, j] = items[i][j];
				}
			}
			KmeansClustering.GenerateClusters(rows, nKmeans, nthreads, out float[,] centers, out int[] clusterOfRow);
			List<Merge> merges = new List<Merge>();
			List<int> groupRefs = new List<int>();
			List<float[]> groupCenters = new List<float[]>();
			List<int> groupSizes = new List<int>();
			for (int c = 0; c < centers.GetLength(0); c++) {
				int[] members = Enumerable.Range(0, items.Length).Where(i => clusterOfRow[i] == c).ToArray();
				if (members.Length == 0) {
					continue;
				}
				List<Merge> sub = Agglomerate(members.Select(i => items[i]).ToArray(), null, distance, linkage, members, merges.Count);
				merges.AddRange(sub);
				groupRefs.Add(sub.Count == 0 ? members[0] : -merges.Count);
				groupCenters.Add(Enumerable.Range(0, centers.GetLength(1)).Select(j => centers[c, j]).ToArray());
				groupSizes.Add(members.Length);
			}
			int top = merges.Count;
			merges.AddRange(Agglomerate(groupCenters.ToArray(), groupSizes.ToArray(), distance, linkage, groupRefs.ToArray(), top));
			// A merge of groups is never below the merges inside them.
			for (int i = top; i < merges.Count; i++) {
				merges[i].distance = Math.Max(merges[i].distance, Math.Max(DistanceOf(merges, merges[i].left), DistanceOf(merges, merges[i].right)));
			}
			return Sort(merges);
		}

		/// <summary>
		/// For the display of a tree: itemOrder gives each item's position from left to right,
		/// itemOrderInv the item at each position; the items below merge i lie at the positions
		/// from start[i] up to, but not including, end[i], and there are size[i] of them.
		/// </summary>
		public static void CalcTree(ClusterNode[] nodes, out int[] itemOrder, out int[] start, out int[] end, out int[] size,
			out int[] itemOrderInv) {
			int n = nodes.Length + 1;
			itemOrder = new int[n];
			itemOrderInv = new int[n];
			start = new int[nodes.Length];
			end = new int[nodes.Length];
			size = new int[nodes.Length];
			if (nodes.Length == 0) {
				return;
			}
			int position = 0;
			Stack<int> stack = new Stack<int>();
			stack.Push(-nodes.Length);
			bool[] expanded = new bool[nodes.Length];
			while (stack.Count > 0) {
				int id = stack.Peek();
				if (id >= 0) {
					stack.Pop();
					itemOrder[id] = position;
					itemOrderInv[position] = id;
					position++;
				} else if (!expanded[-1 - id]) {
					expanded[-1 - id] = true;
					start[-1 - id] = position;
					stack.Push(nodes[-1 - id].right);
					stack.Push(nodes[-1 - id].left);
				} else {
					stack.Pop();
					end[-1 - id] = position;
					size[-1 - id] = end[-1 - id] - start[-1 - id];
				}
			}
		}

		private static float[][] GetItems(float[,] data, MatrixAccess access) {
			int n = access == MatrixAccess.Rows ? data.GetLength(0) : data.GetLength(1);
			int m = access == MatrixAccess.Rows ? data.GetLength(1) : data.GetLength(0);
			float[][] items = new float[n][];
			for (int i = 0; i < n; i++) {
				items[i] = new float[m];
				for (int j = 0; j < m; j++) {
					items[i][j] = access == MatrixAccess.Rows ? data[i, j] : data[j, i];
				}
			}
			return items;
		}

		private static double DistanceOf(List<Merge> merges, int id) {
			return id < 0 ? merges[-1 - id].distance : 0;
		}

		/// <summary>
		/// A merge while the tree is built; children are items (0 or more) or merges (-1-index).
		/// </summary>
		private class Merge {
			internal int left;
			internal int right;
			internal double distance;

			internal Merge(int left, int right, double distance) {
				this.left = left;
				this.right = right;
				this.distance = distance;
			}
		}

		/// <summary>
		/// Merges the items, each standing for weight items (1 when weights is null), until one
		/// cluster is left; ids gives the reference that each item has in the merges returned, and
		/// the merges are referred to as if offset merges came before them. Distances between
		/// clusters follow from the linkage (Lance-Williams updates).
		/// </summary>
		private static List<Merge> Agglomerate(float[][] items, int[] weights, AbstractDistance distance, Linkage linkage,
			int[] ids, int offset) {
			int n = items.Length;
			List<Merge> merges = new List<Merge>();
			double[][] d = new double[n][];
			for (int i = 0; i < n; i++) {
				d[i] = new double[n];
				for (int j = 0; j < i; j++) {
					double dij = distance.Get(items[i], items[j]);
					d[i][j] = double.IsNaN(dij) ? double.MaxValue : dij;
					d[j][i] = d[i][j];
				}
			}
			int[] size = Enumerable.Range(0, n).Select(i => weights == null ? 1 : weights[i]).ToArray();
			int[] reference = (int[])ids.Clone();
			bool[] active = Enumerable.Repeat(true, n).ToArray();
			// The nearest neighbour of each cluster is kept.
			int[] nearest = new int[n];
			for (int i = 0; i < n; i++) {
				nearest[i] = FindNearest(d, active, i);
			}
			for (int step = 0; step < n - 1; step++) {
				int a = -1;
				int b = -1;
				for (int i = 0; i < n; i++) {
					if (!active[i]) {
						continue;
					}
					int j = nearest[i];
					if (j >= 0 && (a < 0 || d[i][j] < d[a][b])) {
						a = i;
						b = j;
					}
				}
				merges.Add(new Merge(reference[a], reference[b], d[a][b]));
				reference[a] = -(offset + merges.Count);
				for (int k = 0; k < n; k++) {
					if (active[k] && k != a && k != b) {
						d[a][k] = d[k][a] = Update(linkage, d[k][a], d[k][b], size[a], size[b]);
					}
				}
				size[a] += size[b];
				active[b] = false;
				for (int k = 0; k < n; k++) {
					if (active[k] && (k == a || nearest[k] == a || nearest[k] == b)) {
						nearest[k] = FindNearest(d, active, k);
					} else if (active[k] && d[k][a] < d[k][nearest[k]]) {
						nearest[k] = a;
					}
				}
			}
			return merges;
		}

		private static int FindNearest(double[][] d, bool[] active, int i) {
			int best = -1;
			for (int j = 0; j < d.Length; j++) {
				if (j != i && active[j] && (best < 0 || d[i][j] < d[i][best])) {
					best = j;
				}
			}
			return best;
		}

		private static double Update(Linkage linkage, double dka, double dkb, int sizeA, int sizeB) {
			switch (linkage) {
				case Linkage.Maximum:
					return Math.Max(dka, dkb);
				case Linkage.Single:
					return Math.Min(dka, dkb);
				default:
					return (sizeA * dka + sizeB * dkb) / (sizeA + sizeB);
			}
		}

		/// <summary>
		/// The merges in ascending distance, references renumbered; children stay before parents
		/// because a parent is never below its children and ties keep the order of building.
		/// </summary>
		private static ClusterNode[] Sort(List<Merge> merges) {
			int[] order = Enumerable.Range(0, merges.Count).OrderBy(i => merges[i].distance).ThenBy(i => i).ToArray();
			int[] newIndex = new int[merges.Count];
			for (int i = 0; i < order.Length; i++) {
				newIndex[order[i]] = i;
			}
			Func<int, int> map = id => id < 0 ? -1 - newIndex[-1 - id] : id;
			return order.Select(i => new ClusterNode(map(merges[i].left), map(merges[i].right), merges[i].distance)).ToArray();
		}

		/// <summary>
		/// The items below a cluster from left to right as CalcTree lays them out; an item (0 or
		/// more) gives itself, a merge -1-i the items below nodes[i].
		/// </summary>
		public static int[] GetLeaves(int clusterId, ClusterNode[] nodes) {
			List<int> leaves = new List<int>();
			Stack<int> stack = new Stack<int>();
			stack.Push(clusterId);
			while (stack.Count > 0) {
				int id = stack.Pop();
				if (id >= 0) {
					leaves.Add(id);
				} else {
					stack.Push(nodes[-1 - id].right);
					stack.Push(nodes[-1 - id].left);
				}
			}
			return leaves.ToArray();
		}
	}
}
