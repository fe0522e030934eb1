// Stand-in for the numeric library of the outside libraries: only the members this project calls.
namespace Utils.Num.Clust {
	/// <summary>
	/// How the distance between two clusters follows from the distances of their members: the
	/// mean, the largest or the smallest.
	/// </summary>
	public enum Linkage {
		Average,
		Maximum,
		Single
	}
}
