// Stand-in for the networking helpers of the outside libraries: only the members this project calls.
using System;
using System.Diagnostics;

namespace Utils.Util {
	public static class NetworkingUtils {
		/// <summary>
		/// Opens the address in the user's browser; false when that fails.
		/// </summary>
		public static bool TryOpenUrl(string url) {
			try {
				Process.Start(url);
				return true;
			} catch (Exception) {
				return false;
			}
		}
	}
}
