// Stand-in for the numeric library of the outside libraries: only the members this project calls.
namespace Utils.Num.Clust {
	/// <summary>
	/// Whether the rows or the columns of a matrix are the items that are clustered.
	/// </summary>
	public enum MatrixAccess {
		Rows,
		Columns
	}
}
