// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;

namespace PerseusApi.Generic {
	public interface IFromMatrix : IActivityWithHeading {
		string HelpOutput { get; }
		string[] HelpSupplTables { get; }
		int NumSupplTables { get; }
		string[] HelpDocuments { get; }
		int NumDocuments { get; }
		int GetMaxThreads(Parameters parameters);
	}
}
