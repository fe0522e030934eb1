// Stand-in for the plug-in helpers of the host program: only the members this project calls.
using System;

namespace PerseusPluginLib.Utils {
	/// <summary>
	/// Which annotation rows name the columns of a view: a name and a second name, each -1 for
	/// none, and whether long names are cut at the first ';'.
	/// </summary>
	[Serializable]
	public class ColumnNameInfo {
		public int NameColumnIndex { get; set; } = -1;
		public int Name2ColumnIndex { get; set; } = -1;
		public bool CutNames { get; set; }
		public bool CutNames2 { get; set; }
	}
}
