// Stand-in for the parameter model of the outside libraries: only the members this project calls.
namespace BaseLib.Param {
	/// <summary>
	/// A parameter that takes a file dropped on the program.
	/// </summary>
	public interface IDropTarget {
		void Drop(string file);
	}
}
