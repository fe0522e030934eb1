// Stand-in for the file helpers of the outside libraries: only the members this project calls.
using System;
using System.IO;

namespace BaseLib.Api {
	public static class FileUtils {
		/// <summary>
		/// The folder of the program's configuration files, "conf" beside the executable; callers
		/// append the file's path below it.
		/// </summary>
		public static string GetConfigPath() {
			return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "conf");
		}
	}
}
