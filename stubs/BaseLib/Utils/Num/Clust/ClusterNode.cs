// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;

namespace Utils.Num.Clust {
	/// <summary>
	/// One merge of a clustering tree. A child of 0 or more is an item; a negative child -1-i is
	/// the merge at index i of the tree.
	/// </summary>
	[Serializable]
	public class ClusterNode {
		public int left;
		public int right;
		public double distance;

		public ClusterNode(int left, int right, double distance) {
			this.left = left;
			this.right = right;
			this.distance = distance;
		}
	}
}
