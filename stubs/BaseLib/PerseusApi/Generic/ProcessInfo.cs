// Stand-in for the plug-in API of the host program: only the members this project calls.
using System;

namespace PerseusApi.Generic {
	/// <summary>
	/// What an activity receives about its run; the activity reports an error back through
	/// ErrString, which the workflow reads once the activity returns.
	/// </summary>
	public class ProcessInfo {
		public ProcessInfo(Settings settings, Action<string> status, Action<int> progress, int numThreads, Action<int> comment) { }

		public ProcessInfo(Settings settings, Action<string> status, Action<int> progress) : this(settings, status, progress, 1, null) { }

		public string ErrString { get; set; }

		/// <summary>
		/// Marks the run as failed, so that whatever the activity returns is not taken over.
		/// </summary>
		public void Abort() {
			ErrString = "Aborted.";
		}
	}
}
