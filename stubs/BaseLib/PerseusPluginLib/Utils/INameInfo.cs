// Stand-in for the plug-in helpers of the host program: only the members this project calls.
namespace PerseusPluginLib.Utils {
	/// <summary>
	/// Names of the items of a view, taken from one of several sources the user can choose.
	/// </summary>
	public interface INameInfo {
		/// <summary>
		/// The sources that names can be taken from.
		/// </summary>
		string[] GetNameSelection();

		/// <summary>
		/// The index in GetNameSelection of the source in use; -1 for none.
		/// </summary>
		int NameColumnIndex { get; set; }

		/// <summary>
		/// One name per item, from the source in use; empty without one.
		/// </summary>
		string[] GetRowNames();
	}
}
