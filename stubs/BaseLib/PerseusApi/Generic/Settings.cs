// Stand-in for the plug-in API of the host program: only the members this project calls.
using System;

namespace PerseusApi.Generic {
	/// <summary>
	/// Program-wide settings handed to every activity through its ProcessInfo.
	/// </summary>
	[Serializable]
	public class Settings { }
}
