/*
 * Holds the data behind a grid of scatter plots. Each plot pairs one selected "row" column with
 * one selected "column" column from a matrix. The constructor caches every selected column as a
 * float array in dataMatrix and then builds four tables. The points table is virtual and pulls
 * each row on demand through GetRowData. The plots table has one row per plot pair, and its
 * correlation cells start as NaN until GetCorrelation computes and stores them. Equation rows in
 * equationsTable and Function objects in equations are matched by index, so AddEquation and
 * DeleteEquation change both together.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using BaseLib.Forms;
using BaseLib.Symbol;
using Utils.Num.Corr;
using Utils.Num.Calc;


using BaseLib.Num;


using System.Windows;



using System.Windows.Forms;
using System.Windows.Forms.Integration;


namespace PluginBasic.ScatterMulti {
	[Serializable]
	public class MultiScatterResult : IAnalysisResult {
		internal readonly IMatrixData mdata;
		/// <summary>
		/// Entries of rows and cols use a combined index. Values below ExpressionColumnCount are
		/// expression columns, and larger values are numeric columns offset by that count.
		/// </summary>
		internal readonly int[] rows;
		internal readonly int[] cols;
		internal readonly VirtualDataTable2 pointsTable;
		internal readonly DataTable2 plotsTable;
		internal readonly DataTable2 catTable;
		/// <summary>
		/// Keyed by combined index and filled only in the constructor. AddCol skips keys already
		/// present, so an index that appears in both rows and cols is stored once.
		/// </summary>
		internal Dictionary<int, float[]> dataMatrix = new Dictionary<int, float[]>();
		internal int colorIndex;
		internal int sizeIndex;
		internal int plotSize = 100;
		internal Dictionary<int, double> dataMin;
		internal Dictionary<int, double> dataMax;
		internal double totalDataMin;
		internal double totalDataMax;
		/// <summary>
		/// Maps a pair of positions (in rows, in cols) to a plotsTable row. Pairs whose two
		/// positions name the same matrix column have no entry.
		/// </summary>
		internal Dictionary<Tuple<int, int>, int> rectToTable;

		internal readonly DataTable2 equationsTable;
		/// <summary>
		/// Row i of equationsTable describes the line style of equations[i], so both must stay the
		/// same length and in the same order.
		/// </summary>
		internal readonly List<Function> equations;
		
		internal int equationNameIndex;
		
		internal int equationColorIndex;
		
		internal int equationWidthIndex;
		internal int equationStyleIndex;
		internal int equationMinXIndex;
		internal int equationMaxXIndex;

		/// <summary>
		/// Each array maps the matrix's column order for one kind of column to that column's index
		/// in pointsTable, and GetRowData reads it.
		/// </summary>
		internal int[] stringColIndices;
		internal int[] catColIndices;
		internal int[] numColIndices;
		internal int[] exColIndices;

		/// <summary>
		/// rows and cols are assigned before InitPlotsTable, which reads them. GetRowData is
		/// attached before FillPersistentData is called, and it relies on the index arrays that
		/// InitPointsTable fills.
		/// </summary>
		public MultiScatterResult(IMatrixData mdata, int[] rows, int[] cols) {
			this.mdata = mdata;
			this.rows = rows;
			this.cols = cols;
			foreach (var i in rows) {
				AddCol(dataMatrix, mdata, i);
			}
			foreach (var i in cols) {
				AddCol(dataMatrix, mdata, i);
			}
			pointsTable = InitPointsTable();
			pointsTable.GetRowData = GetRowData;
			pointsTable.FillPersistentData();
			plotsTable = InitPlotsTable();
			catTable = InitCategoriesTable();
			equationsTable = InitEquationsTable();
			equations = new List<Function>();
		}
		
		private DataTable2 InitEquationsTable() {
			DataTable2 table = new DataTable2("Table", "");
			table.AddColumn("Equation", 70, ColumnType.Text);
			table.AddColumn("Description", 80, ColumnType.Text);
			table.AddColumn("Line color", 70, ColumnType.Color);
			table.AddColumn("Line width", 70, ColumnType.Integer);
			table.AddColumn("Line style", 70, ColumnType.Category);
			table.AddColumn("Min. x", 70, ColumnType.Numeric);
			table.AddColumn("Max. x", 70, ColumnType.Numeric);
			equationNameIndex = table.GetColumnIndex("Equation");
			equationColorIndex = table.GetColumnIndex("Line color");
			equationWidthIndex = table.GetColumnIndex("Line width");
			equationStyleIndex = table.GetColumnIndex("Line style");
			equationMinXIndex = table.GetColumnIndex("Min. x");
			equationMaxXIndex = table.GetColumnIndex("Max. x");
			return table;
		}

		private DataTable2 InitCategoriesTable() {
			var catTable = new DataTable2("FileTable", "");
			catTable.AddColumn("Type", GuiConstants.StringColExpandableWidth);
			catTable.AddColumn("Name", GuiConstants.StringColExpandableWidth);
			catTable.AddColumn("Size", GuiConstants.IntColWidth, ColumnType.Integer);

			int[] counts;
			for (int i = 0; i < mdata.CategoryColumnCount; i++) {
				var col = mdata.GetCategoryColumnAt(i);
				// Counts each distinct category value over all matrix rows, after the per-row
				// value arrays are concatenated. Each pair of category column and value becomes
				// one table row with its count.
				var values = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(col), out counts);
				for (int j = 0; j < values.Length; j++) {
					if (counts[j] < 1) {
						continue;
					}
					var row = catTable.NewRow();
					row["Type"] = mdata.CategoryColumnNames[i];
					row["Name"] = values[j];
					row["Size"] = counts[j];
					catTable.AddRow(row);
				}
			}
			return catTable;
		}

		private static void AddCol(IDictionary<int, float[]> dictionary, IMatrixData data, int i) {
			if (dictionary.ContainsKey(i)) {
				return;
			}
			// With 5 expression columns, i = 7 reads NumericColumns[2] and converts it to floats,
			// while i = 3 reads expression column 3 directly.
			dictionary.Add(i, i < data.ExpressionColumnCount ? data.GetExpressionColumn(i) : ArrayUtils.ToFloats(data.NumericColumns[i - data.ExpressionColumnCount]));
		}

		private DataTable2 InitPlotsTable() {
			rectToTable = new Dictionary<Tuple<int, int>, int>();
			var table = new DataTable2("Table", "");
			table.AddColumn("Row name", 70, ColumnType.Text);
			table.AddColumn("Column name", 70, ColumnType.Text);
			table.AddColumn("Row index", 70, ColumnType.Integer);
			table.AddColumn("Column index", 70, ColumnType.Integer);
			foreach (var corrType in CorrelationFormula.allTypes) {
				table.AddColumn(corrType.Name, 70, ColumnType.Numeric);
			}
			// Plot rows are numbered in row-major order, skipping same-column pairs. For example,
			// rows {0,3} and cols {3,4} yield (0,0)->0, (0,1)->1, (1,1)->2, and (1,0) is skipped.
			int tableRow = 0;
			for (int i = 0; i < rows.Length; i++) {
				for (int j = 0; j < cols.Length; j++) {
					if (rows[i] == cols[j]) {
						continue;
					}
					rectToTable.Add(new Tuple<int, int>(i, j), tableRow++);
					var row = table.NewRow();
					// Stored 1-based for display, whereas rectToTable keys are 0-based.
					row["Row index"] = i + 1;
					row["Column index"] = j + 1;
					row["Row name"] = GetRowName(i);
					row["Column name"] = GetColName(j);
					foreach (var corrType in CorrelationFormula.allTypes) {
						// NaN marks each correlation as not yet computed, and GetCorrelation fills
						// it in on first request.
						row[corrType.Name] = float.NaN;
					}
					table.AddRow(row);
				}
			}
			return table;
		}

		/// <summary>
		/// row and col are positions within rows and cols, not matrix column indices. The cols
		/// series is passed first, both to CalcIntersect and to Calculate.
		/// </summary>
		private float CalcCorrelation(int row, int col, int corrInd) {
			double[] a = ArrayUtils.ToDoubles(dataMatrix[rows[row]]);
			double[] b = ArrayUtils.ToDoubles(dataMatrix[cols[col]]);
			if (b == null || a == null) {
				return float.NaN;
			}
			double[] ma, mb;
			CorrelationFormula.CalcIntersect(b, a, out ma, out mb);
			CorrelationFormula corrFunc = CorrelationFormula.allTypes[corrInd];
			return (float)corrFunc.Calculate(b, a, ma, mb);
		}

		private VirtualDataTable2 InitPointsTable() {
			var pointsTable = new VirtualDataTable2("Table", "", mdata.RowCount);
			pointsTable.AddColumn("Symbol color", 60, ColumnType.Color, "", Visibility.Visible, true);
			pointsTable.AddColumn("Symbol size", 60, ColumnType.Integer, "", Visibility.Visible, true);
			foreach (var col in mdata.StringColumnNames) {
				pointsTable.AddColumn(col, 70, ColumnType.Text);
			}
			foreach (var col in mdata.NumericColumnNames) {
				pointsTable.AddColumn(col, 70, ColumnType.Numeric);
			}
			foreach (var col in mdata.ExpressionColumnNames) {
				pointsTable.AddColumn(col, 70, ColumnType.Numeric);
			}
			foreach (var col in mdata.CategoryColumnNames) {
				pointsTable.AddColumn(col, 70, ColumnType.Text);
			}
			colorIndex = pointsTable.GetColumnIndex("Symbol color");
			sizeIndex = pointsTable.GetColumnIndex("Symbol size");
			stringColIndices = new int[mdata.StringColumnNames.Count];
			for (int i = 0; i < stringColIndices.Length; i++) {
				stringColIndices[i] = pointsTable.GetColumnIndex(mdata.StringColumnNames[i]);
			}
			catColIndices = new int[mdata.CategoryColumnNames.Count];
			for (int i = 0; i < catColIndices.Length; i++) {
				catColIndices[i] = pointsTable.GetColumnIndex(mdata.CategoryColumnNames[i]);
			}
			numColIndices = new int[mdata.NumericColumnNames.Count];
			for (int i = 0; i < numColIndices.Length; i++) {
				numColIndices[i] = pointsTable.GetColumnIndex(mdata.NumericColumnNames[i]);
			}
			exColIndices = new int[mdata.ExpressionColumnNames.Count];
			for (int i = 0; i < exColIndices.Length; i++) {
				exColIndices[i] = pointsTable.GetColumnIndex(mdata.ExpressionColumnNames[i]);
			}
			return pointsTable;
		}
		

		/// <summary>
		/// Builds one points-table row from matrix row rowInd. Every point gets the defaults black
		/// and size 2. Multiple category values are joined with ";", and expression values are read
		/// from ExpressionValues[rowInd, column].
		/// </summary>
		public object[] GetRowData(int rowInd) {
			var row = pointsTable.NewRow();
			for (int i = 0; i < mdata.StringColumnNames.Count; i++) {
				row[stringColIndices[i]] = mdata.StringColumns[i][rowInd];
			}
			row[colorIndex] = Color.Black;
			row[sizeIndex] = 2;
			for (int i = 0; i < mdata.CategoryColumnNames.Count; i++) {
				row[catColIndices[i]] = StringUtils.Concat(";", mdata.GetCategoryColumnEntryAt(i, rowInd));
			}
			for (int i = 0; i < mdata.NumericColumnNames.Count; i++) {
				row[numColIndices[i]] = mdata.NumericColumns[i][rowInd];
			}
			float[,] values = mdata.ExpressionValues;
			for (int i = 0; i < mdata.ExpressionColumnNames.Count; i++) {
				row[exColIndices[i]] = values[rowInd, i];
			}
			return row.ItemArray;
		}


		public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
			return new WindowsFormsHost { Child = new MultiScatterControlWf(this) };
		}

		public string Heading {
			get { return "Multi scatter plot"; }
		}

		/// <summary>
		/// Returns the range of values in column ind over all matrix rows, ignoring infinities. NaN
		/// also never updates min or max because its comparisons are false. For {1, +inf, -3} the
		/// result is min -3 and max 1. If there are no rows, or every value is infinite or NaN,
		/// both outputs become NaN.
		/// </summary>
		internal void GetExpressionMinMax(int ind, out double min, out double max) {
			int n = mdata.RowCount;
			if (n == 0) {
				min = double.NaN;
				max = double.NaN;
				return;
			}
			min = double.MaxValue;
			max = double.MinValue;
			for (int i = 0; i < n; i++) {
				double val = mdata[i, ind];
				if (double.IsInfinity(val)) {
					continue;
				}
				if (val < min) {
					min = val;
				}
				if (val > max) {
					max = val;
				}
			}
			if (min == double.MaxValue) {
				min = double.NaN;
				max = double.NaN;
			}
		}

		internal void GetNumericalMinMax(int ind, out double min, out double max) {
			ArrayUtils.MinMax(mdata.NumericColumns[ind], out min, out max);
		}

		/// <summary>
		/// Resolves a combined index to its column name. For example, with 4 expression columns, i
		/// = 5 gives NumericColumnNames[1].
		/// </summary>
		internal string GetName(int i) {
			if (i < mdata.ExpressionColumnCount) {
				return mdata.ExpressionColumnNames[i];
			}
			int j = i - mdata.ExpressionColumnCount;
			return mdata.NumericColumnNames[j];
		}

		internal string GetRowName(int i) {
			return GetName(rows[i]);
		}

		internal string GetColName(int i) {
			return GetName(cols[i]);
		}

		/// <summary>
		/// irow and icol are positions in rows and cols. A same-column pair has no key and yields
		/// NaN. Because NaN doubles as the "not computed" marker, a correlation that really
		/// evaluates to NaN is recomputed on every call.
		/// </summary>
		public float GetCorrelation(int irow, int icol, int corrInd) {
			var key = new Tuple<int, int>(irow, icol);
			if (!rectToTable.ContainsKey(key)) {
				return float.NaN;
			}
			int index = rectToTable[key];
			var row = plotsTable.GetRow(index);
			// Looks the cell up by name in CorrelationFormula.allNames at corrInd, while the
			// columns were created from allTypes names.
			var result = (float)row[CorrelationFormula.allNames[corrInd]];
			if (float.IsNaN(result)) {
				result = CalcCorrelation(irow, icol, corrInd);
				row[CorrelationFormula.allNames[corrInd]] = result;
			}
			return result;
		}

		public string GetCorrelationString(int irow, int icol, int corrInd) {
			var val = GetCorrelation(irow, icol, corrInd);
			// Rounds to 3 significant digits, so 0.123456 becomes "0.123". It returns null instead
			// of text when the value is NaN.
			return float.IsNaN(val) ? null : NumUtils.RoundSignificantDigits(val, 3) + "";
		}

		/// <summary>
		/// The casts require the table cells to hold a Color, an int, an int and two doubles, which
		/// is what AddEquation stores. The style integer is turned into a dash style through
		/// DashStyles.DashStyleFromIndex.
		/// </summary>
		internal PluginBasic.Scatter.EquationProperties GetEquationProperties(int index) {
			Color color = (Color)equationsTable.GetEntry(index, equationColorIndex);
			var width = (int)equationsTable.GetEntry(index, equationWidthIndex);
			int style = (int)equationsTable.GetEntry(index, equationStyleIndex);
			var minX = (double)equationsTable.GetEntry(index, equationMinXIndex);
			var maxX = (double)equationsTable.GetEntry(index, equationMaxXIndex);
			return new PluginBasic.Scatter.EquationProperties(color, width, DashStyles.DashStyleFromIndex(style), minX, maxX, false);
		}

		internal Function GetEquation(int index) {
			return equations[index];
		}

		/// <summary>
		/// A new equation starts as the identity "x", drawn in black at width 1 with style 0, and
		/// its x bounds are left as NaN.
		/// </summary>
		public void AddEquation() {
			var row = equationsTable.NewRow();
			row["Equation"] = "x";
			row["Description"] = "";
			row["Line color"] = Color.Black;
			row["Line width"] = 1;
			row["Line style"] = 0;
			row["Min. x"] = double.NaN;
			row["Max. x"] = double.NaN;
			equationsTable.AddRow(row);

			string error;
			// The parse error text is not checked, and the resulting Function is appended at the
			// same index as the new table row.
			var f = Function.CreateFromString("x", "x", out error);
			equations.Add(f);
		}

		public void DeleteEquation(int index) {
			// Removes the table row and the Function at the same index so that the two collections
			// stay aligned.
			equationsTable.RemoveRow(index);
			equations.RemoveAt(index);
		}

		/// <summary>
		/// Replaces only the Function object, and the equationsTable row at that index is not
		/// changed here.
		/// </summary>
		public void SetEquation(Function function, int index) {
			equations[index] = function;
		}

		public int GetEquationCount() {
			return equations.Count;
		}
	}
}
