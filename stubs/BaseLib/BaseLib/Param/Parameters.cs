// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Param {
	/// <summary>
	/// The parameters an activity asks for and reads back when it runs. Saved in sessions with
	/// the workflow, so it must stay serializable.
	/// </summary>
	[Serializable]
	public class Parameters { }
}
