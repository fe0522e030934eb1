// Stand-in for the table file reader of the outside libraries: only the members this project calls.
using System.Collections.Generic;
using System.IO;
using System.Linq;
using PerseusApi.Utils;

namespace BaseLib.Parse {
	/// <summary>
	/// Reads separated text tables: a header line with the column names, annotation rows of the
	/// form "#!{Name}value1&lt;sep&gt;value2…" anywhere below it, comment lines, and data lines.
	/// </summary>
	public static class TabSep {
		private const string annotationRowPrefix = "#!{";

		/// <summary>
		/// A line is a comment when it starts with one of the prefixes and with none of the
		/// exceptions; annotation rows are comments as well.
		/// </summary>
		public static bool IsComment(string line, string[] commentPrefix, string[] commentPrefixExceptions) {
			if (line.StartsWith(annotationRowPrefix)) {
				return true;
			}
			return commentPrefix.Any(line.StartsWith) && !commentPrefixExceptions.Any(line.StartsWith);
		}

		/// <summary>
		/// The names in the header, the first line after the skipped ones that is neither empty nor
		/// a comment.
		/// The annotation rows of the table are put into annotationRows by name.
		/// </summary>
		public static string[] GetColumnNames(StreamReader reader, int skip, string[] commentPrefix, string[] commentPrefixExceptions,
			Dictionary<string, string[]> annotationRows, char separator) {
			for (int i = 0; i < skip; i++) {
				reader.ReadLine();
			}
			string[] names = null;
			string line;
			while ((line = reader.ReadLine()) != null) {
				if (line.StartsWith(annotationRowPrefix)) {
					int end = line.IndexOf('}');
					annotationRows[line.Substring(annotationRowPrefix.Length, end - annotationRowPrefix.Length)] =
						line.Substring(end + 1).Split(separator);
				} else if (names == null && line.Length > 0 && !IsComment(line, commentPrefix, commentPrefixExceptions)) {
					names = line.Split(separator).Select(s => s.Trim()).ToArray();
				}
			}
			return names ?? new string[0];
		}

		/// <summary>
		/// The number of data lines: lines below the header that are neither comments nor empty.
		/// </summary>
		public static int GetRowCount(StreamReader reader, int skip, string[] commentPrefix, string[] commentPrefixExceptions) {
			for (int i = 0; i < skip; i++) {
				reader.ReadLine();
			}
			int count = -1;
			string line;
			while ((line = reader.ReadLine()) != null) {
				if (line.Length > 0 && !IsComment(line, commentPrefix, commentPrefixExceptions)) {
					count++;
				}
			}
			return count < 0 ? 0 : count;
		}

		/// <summary>
		/// The names in the header of the file, its first line that is neither empty nor a comment
		/// (annotation rows are comments).
		/// </summary>
		public static string[] GetColumnNames(string file, char separator) {
			using (StreamReader reader = new StreamReader(file)) {
				string line;
				while ((line = reader.ReadLine()) != null) {
					if (!IsComment(line, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions) && line.Trim().Length > 0) {
						return line.Split(separator).Select(s => s.Trim()).ToArray();
					}
				}
			}
			return new string[0];
		}

		/// <summary>
		/// The numbers in the named column, one per data line below the header (comments, annotation
		/// rows among them, and empty lines are skipped); NaN where a cell is missing or not a number.
		/// </summary>
		public static double[] GetDoubleColumn(string column, string file, char separator) {
			int index = System.Array.IndexOf(GetColumnNames(file, separator), column);
			List<double> values = new List<double>();
			bool header = true;
			foreach (string line in File.ReadLines(file)) {
				if (IsComment(line, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions) || line.Trim().Length == 0) {
					continue;
				}
				if (header) {
					header = false;
					continue;
				}
				string[] cells = line.Split(separator);
				double value;
				values.Add(index >= 0 && index < cells.Length && double.TryParse(cells[index].Trim(), System.Globalization.NumberStyles.Float,
					System.Globalization.CultureInfo.InvariantCulture, out value) ? value : double.NaN);
			}
			return values.ToArray();
		}
	}
}
