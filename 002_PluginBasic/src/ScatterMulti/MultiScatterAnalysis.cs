using System.Drawing;
using System.Linq;
using BaseLib.Param;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.ScatterMulti {
	/// <summary>
	/// A grid of scatter plots: each chosen row column against each chosen column column, the
	/// rows of the matrix being the points. Both lists offer the expression columns followed by
	/// the numeric ones, so an index below ExpressionColumnCount is an expression column and
	/// index ExpressionColumnCount + k is numeric column k, as MultiScatterResult reads them.
	/// </summary>
	public class MultiScatterAnalysis : IMatrixAnalysis {
		public string Name {
			get { return "Multi scatter plot"; }
		}

		public string Heading {
			get { return "Visualization"; }
		}

		public string Description {
			get { return "Plots every chosen column against every other chosen column in a grid, with their correlations."; }
		}

		public bool IsActive {
			get { return true; }
		}

		public bool HasButton {
			get { return false; }
		}

		public float DisplayRank {
			get { return 0; }
		}

		public Bitmap DisplayImage {
			get { return null; }
		}

		public string Url {
			get { return null; }
		}

		public int GetMaxThreads(Parameters parameters) {
			return 1;
		}

		/// <summary>
		/// Both lists start with all expression columns chosen.
		/// </summary>
		public Parameters GetParameters(IMatrixData data, ref string errString) {
			string[] columns = ArrayUtils.Concat(data.ExpressionColumnNames, data.NumericColumnNames);
			int[] expression = ArrayUtils.ConsecutiveInts(0, data.ExpressionColumnCount);
			return new Parameters(new MultiChoiceParam("Rows") {Values = columns, Value = expression, Help = "The columns plotted along the y axes, one row of plots each."},
				new MultiChoiceParam("Columns") {Values = columns, Value = expression, Help = "The columns plotted along the x axes, one column of plots each."});
		}

		public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo) {
			int[] rows;
			int[] cols;
			string err = GetRowsAndColumns(data, param, out rows, out cols);
			if (err != null) {
				processInfo.ErrString = err;
				return null;
			}
			return new MultiScatterResult(data, rows, cols);
		}

		/// <summary>
		/// The chosen indices of both lists; an error when a list is empty or when every plot
		/// would show a column against itself.
		/// </summary>
		internal static string GetRowsAndColumns(IMatrixData data, Parameters param, out int[] rows, out int[] cols) {
			int n = data.ExpressionColumnCount + data.NumericColumnCount;
			rows = param.GetMultiChoiceParam("Rows").Value.Where(i => i >= 0 && i < n).ToArray();
			cols = param.GetMultiChoiceParam("Columns").Value.Where(i => i >= 0 && i < n).ToArray();
			if (rows.Length == 0 || cols.Length == 0) {
				return "Please select at least one column for the rows and one for the columns.";
			}
			if (rows.Length == 1 && cols.Length == 1 && rows[0] == cols[0]) {
				return "Please select two different columns.";
			}
			return null;
		}
	}
}
