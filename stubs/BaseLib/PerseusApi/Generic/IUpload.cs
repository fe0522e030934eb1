// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;

namespace PerseusApi.Generic {
	public interface IUpload : IActivity {
		int NumSupplTables { get; }
		Parameters GetParameters(ref string errString);
	}
}
