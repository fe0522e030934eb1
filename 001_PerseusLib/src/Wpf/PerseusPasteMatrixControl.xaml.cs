/*
 * Lets the user assign the columns of pasted tabular text to expression, numerical, categorical,
 * text and multi-numerical groups, using a list selector with one category per group. UpdateFile
 * reads the header of the text, detecting comma or tab separation. It preselects columns from a
 * Type annotation row when one is present, or by a heuristic otherwise. Value packs the column
 * names and each group's selected indices into six semicolon-joined strings, and it can restore a
 * selection from them.
 */
using BaseLib.Parse;
using BaseLib.Util;
using BaseLib.Wpf;
using PerseusApi.Utils;
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Controls;

namespace PerseusLib.Wpf;

public partial class PerseusPasteMatrixControl : UserControl
{
	public string Filter { get; set; }

	public PerseusPasteMatrixControl()
		: this(new string[0])
	{
	}

	public PerseusPasteMatrixControl(IList<string> items)
		: this(items, null)
	{
	}

	public PerseusPasteMatrixControl(IList<string> items, string text)
	{
		InitializeComponent();
		// The category order here fixes the indices 0 to 4 used by the index properties and by
		// Value.
		MultiListSelector1.Init(items, new string[5] { "Expression", "Numerical", "Categorical", "Text", "Multi-numerical" });
		if (!string.IsNullOrEmpty(text))
		{
			UpdateFile(text);
		}
	}

	public int[] ExpressionColumnIndices => MultiListSelector1.GetSelectedIndices(0);

	public int[] NumericalColumnIndices => MultiListSelector1.GetSelectedIndices(1);

	public int[] CategoryColumnIndices => MultiListSelector1.GetSelectedIndices(2);

	public int[] TextColumnIndices => MultiListSelector1.GetSelectedIndices(3);

	public int[] MultiNumericalColumnIndices => MultiListSelector1.GetSelectedIndices(4);

	public string[] Value
	{
		get
		{
			return new string[6]
			{
				StringUtils.Concat(";", MultiListSelector1.items),
				StringUtils.Concat(";", ExpressionColumnIndices),
				StringUtils.Concat(";", NumericalColumnIndices),
				StringUtils.Concat(";", CategoryColumnIndices),
				StringUtils.Concat(";", TextColumnIndices),
				StringUtils.Concat(";", MultiNumericalColumnIndices)
			};
		}
		set
		{
			// An empty first entry means no columns, since splitting an empty string would give
			// one empty name.
			MultiListSelector1.items = value[0].Length > 0 ? value[0].Split(';') : new string[0];
			for (int i = 0; i < 5; i++)
			{
				// Entries 1 to 5 map to categories 0 to 4. For example, "0;2" at entry 2 marks
				// columns 0 and 2 as numerical.
				foreach (int index in GetIndices(value[i + 1]))
				{
					MultiListSelector1.SetSelected(i, index, true);
				}
			}
		}
	}

	private static IEnumerable<int> GetIndices(string s)
	{
		string[] entries = s.Length > 0 ? s.Split(';') : new string[0];
		int[] indices = new int[entries.Length];
		for (int i = 0; i < indices.Length; i++)
		{
			// int.Parse throws on any entry that is not an integer.
			indices[i] = int.Parse(entries[i]);
		}
		return indices;
	}

	public static Stream ToStream(string str)
	{
		MemoryStream memoryStream = new MemoryStream();
		StreamWriter streamWriter = new StreamWriter(memoryStream);
		streamWriter.Write(str);
		streamWriter.Flush();
		// Writing leaves the position at the end, so without rewinding a reader would see nothing.
		memoryStream.Position = 0L;
		return memoryStream;
	}

	internal void UpdateFile(string text)
	{
		char sep = GuessCsv(text) ? ',' : '\t';
		Dictionary<string, string[]> annotCols = new Dictionary<string, string[]>();
		StreamReader sr = new StreamReader(ToStream(text));
		// The call fills annotCols, which is then checked for Description, Type and Visible rows.
		// Each row found is taken out of the dictionary.
		string[] columnNames = TabSep.GetColumnNames(sr, 0, PerseusUtils.commentPrefix, PerseusUtils.commentPrefixExceptions, annotCols, sep);
		sr.Close();
		string[] descriptions = null;
		string[] texts = null;
		bool[] visibles = null;
		if (annotCols.ContainsKey("Description"))
		{
			descriptions = annotCols["Description"];
			annotCols.Remove("Description");
		}
		if (annotCols.ContainsKey("Type"))
		{
			texts = annotCols["Type"];
			annotCols.Remove("Type");
		}
		if (annotCols.ContainsKey("Visible"))
		{
			string[] visibleEntries = annotCols["Visible"];
			visibles = new bool[visibleEntries.Length];
			for (int i = 0; i < visibles.Length; i++)
			{
				// bool.Parse accepts only true or false, ignoring case and surrounding whitespace,
				// and throws on anything else.
				visibles[i] = bool.Parse(visibleEntries[i]);
			}
			annotCols.Remove("Visible");
		}
		MultiListSelector1.Init(columnNames);
		// With a Type row the selection follows it together with the Visible values. Without one,
		// a heuristic picks the groups from the column names.
		if (texts != null)
		{
			PerseusUtils.SelectExact(columnNames, texts, visibles, MultiListSelector1);
		}
		else
		{
			PerseusUtils.SelectHeuristic(columnNames, MultiListSelector1);
		}
	}

	/// <summary>
	/// Comma-separated when the first line holds commas but no tab.
	/// </summary>
	public static bool GuessCsv(string text)
	{
		// For example, a first line "a,b" gives comma separation, but "a,b\tc" gives tab.
		string firstLine = text.Split('\n')[0];
		return firstLine.Contains(",") && !firstLine.Contains("\t");
	}
}
