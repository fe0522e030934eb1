// Stand-in for the plug-in helpers of the host program: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using BaseLib.Parse;
using BaseLib.Wpf;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PerseusApi.Utils {
	public static class PerseusUtils {
		/// <summary>
		/// Lines starting with these are comments, unless they start with an exception: "#N/A" is
		/// a missing value in the first column.
		/// </summary>
		public static readonly string[] commentPrefix = { "#", "!" };
		public static readonly string[] commentPrefixExceptions = { "#N/A", "#n/a" };

		/// <summary>
		/// The codes of the "Type" annotation row, in the order of the column kinds: expression,
		/// numerical, categorical, text and multi-numerical.
		/// </summary>
		private static readonly string[] typeCodes = { "E", "N", "C", "T", "M" };

		/// <summary>
		/// Puts each column into the kind its "Type" row names; columns whose "Visible" row says
		/// false are left out.
		/// </summary>
		public static void SelectExact(string[] colNames, string[] colTypes, bool[] colVisible, MultiListSelectorControl control) {
			for (int i = 0; i < colNames.Length && i < colTypes.Length; i++) {
				int kind = Array.IndexOf(typeCodes, colTypes[i].Trim().ToUpperInvariant());
				if (kind >= 0 && (colVisible == null || colVisible[i])) {
					control.SetSelected(kind, i, true);
				}
			}
		}

		/// <summary>
		/// Without a "Type" row: intensities, ratios and similar measured columns are expression
		/// columns, the others text.
		/// </summary>
		public static void SelectHeuristic(string[] colNames, MultiListSelectorControl control) {
			string[] expressionPrefixes = { "intensity", "lfq intensity", "ratio", "ibaq", "expression", "log" };
			for (int i = 0; i < colNames.Length; i++) {
				string name = colNames[i].ToLowerInvariant();
				control.SetSelected(expressionPrefixes.Any(name.StartsWith) ? 0 : 3, i, true);
			}
		}

		/// <summary>
		/// Reads the data lines of a table into mdata: the columns of each kind at the given
		/// indices, with missing or unreadable numbers as NaN, categories and multi-numeric values
		/// split at ';'. Annotation rows for the expression columns become numeric rows when all
		/// their values are numbers and category rows otherwise. With shortenExpressionNames, a
		/// prefix shared by all expression column names is taken off them.
		/// </summary>
		public static void LoadMatrixData(Dictionary<string, string[]> annotationRows, int[] expressionColIndices, int[] categoryColIndices,
			int[] numericColIndices, int[] textColIndices, int[] multiNumericColIndices, ProcessInfo processInfo, string[] colNames,
			IMatrixData mdata, StreamReader reader, int nrows, string origin, char separator, bool shortenExpressionNames) {
			List<string[]> lines = new List<string[]>();
			bool header = true;
			string line;
			while ((line = reader.ReadLine()) != null && lines.Count < nrows) {
				if (line.Length == 0 || TabSep.IsComment(line, commentPrefix, commentPrefixExceptions)) {
					continue;
				}
				if (header) {
					header = false;
					continue;
				}
				lines.Add(line.Split(separator));
			}
			reader.Close();
			Func<int, int, string> cell = (row, col) => col < lines[row].Length ? lines[row][col].Trim() : "";
			mdata.Clear();
			mdata.Origin = origin;
			float[,] values = new float[lines.Count, expressionColIndices.Length];
			for (int i = 0; i < lines.Count; i++) {
				for (int j = 0; j < expressionColIndices.Length; j++) {
					values[i, j] = (float)ParseDouble(cell(i, expressionColIndices[j]));
				}
			}
			List<string> expressionNames = expressionColIndices.Select(j => colNames[j]).ToList();
			mdata.ExpressionColumnDescriptions = new List<string>(expressionNames);
			mdata.ExpressionColumnNames = shortenExpressionNames ? Shorten(expressionNames) : expressionNames;
			mdata.ExpressionValues = values;
			mdata.IsImputed = new bool[lines.Count, expressionColIndices.Length];
			foreach (int col in categoryColIndices) {
				mdata.AddCategoryColumn(colNames[col], "", Enumerable.Range(0, lines.Count)
					.Select(i => cell(i, col).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
			}
			foreach (int col in numericColIndices) {
				mdata.AddNumericColumn(colNames[col], "", Enumerable.Range(0, lines.Count).Select(i => ParseDouble(cell(i, col))).ToArray());
			}
			foreach (int col in textColIndices) {
				mdata.AddStringColumn(colNames[col], "", Enumerable.Range(0, lines.Count).Select(i => cell(i, col)).ToArray());
			}
			foreach (int col in multiNumericColIndices) {
				mdata.AddMultiNumericColumn(colNames[col], "", Enumerable.Range(0, lines.Count)
					.Select(i => cell(i, col).Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(ParseDouble).ToArray()).ToArray());
			}
			foreach (KeyValuePair<string, string[]> row in annotationRows) {
				if (row.Key == "Type" || row.Key == "Description" || row.Key == "Visible") {
					continue;
				}
				string[] vals = expressionColIndices.Select(j => j < row.Value.Length ? row.Value[j].Trim() : "").ToArray();
				if (vals.All(v => !double.IsNaN(ParseDouble(v)))) {
					mdata.AddNumericRow(row.Key, "", vals.Select(ParseDouble).ToArray());
				} else {
					mdata.AddCategoryRow(row.Key, "", vals.Select(v => v.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries)).ToArray());
				}
			}
		}

		private static double ParseDouble(string s) {
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : double.NaN;
		}

		/// <summary>
		/// Takes off the longest prefix that all names share and that ends in a space, if every
		/// name keeps some text; e.g. "LFQ intensity A", "LFQ intensity B" give "A", "B".
		/// </summary>
		private static List<string> Shorten(List<string> names) {
			if (names.Count < 2) {
				return names;
			}
			int common = names.Min(n => n.Length);
			foreach (string name in names) {
				int k = 0;
				while (k < common && name[k] == names[0][k]) {
					k++;
				}
				common = k;
			}
			int cut = names[0].LastIndexOf(' ', Math.Max(common - 1, 0)) + 1;
			if (cut <= 0 || common < cut || names.Any(n => n.Length <= cut)) {
				return names;
			}
			return names.Select(n => n.Substring(cut)).ToList();
		}
	}
}
