// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;

namespace PerseusApi.Generic {
	public interface IAnalysis : IActivityWithHeading {
		int GetMaxThreads(Parameters parameters);
	}
}
