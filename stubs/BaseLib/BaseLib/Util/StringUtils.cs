// Stand-in for the string helpers of the outside libraries: only the members this project calls.
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace BaseLib.Util {
	public static class StringUtils {
		/// <summary>
		/// Joins the items with the separator; numbers are written with the invariant culture.
		/// </summary>
		public static string Concat<T>(string separator, IList<T> items) {
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < items.Count; i++) {
				if (i > 0) {
					sb.Append(separator);
				}
				sb.Append(System.Convert.ToString(items[i], CultureInfo.InvariantCulture));
			}
			return sb.ToString();
		}
	}
}
