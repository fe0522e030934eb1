// Stand-in for the plug-in helpers of the host program: only the members this project calls.
namespace PerseusPluginLib.Utils {
	internal static class NameUtils {
		/// <summary>
		/// With cut, the text up to the first ';'.
		/// </summary>
		internal static string Cut(string s, bool cut) {
			if (s == null || !cut) {
				return s ?? "";
			}
			int i = s.IndexOf(';');
			return i < 0 ? s : s.Substring(0, i);
		}
	}
}
