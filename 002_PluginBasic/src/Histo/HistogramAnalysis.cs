/*
 * Offers histogram settings and checks them before anything is counted. GetParameters selects
 * every expression column and sets the default range from ValueRange.Get over the expression
 * values. AnalyzeData rejects an empty selection, a bin count below one and a range that is not
 * increasing. It then passes the columns, bins and range to HistogramResult.
 */
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Util;

namespace PluginBasic.Histo {
	/// <summary>
	/// Histograms of the chosen expression columns, all binned alike: nbins equal bins from the
	/// minimum to the maximum.
	/// </summary>
	public class HistogramAnalysis : IMatrixAnalysis {
		public string Name {
			get { return "Histogram"; }
		}

		public string Heading {
			get { return "Visualization"; }
		}

		public string Description {
			get { return "Histograms of the values of the chosen expression columns, with the rows coloured by " +
				"their categories or by hand, and the bins exportable as a new matrix."; }
		}

		public bool IsActive {
			get { return true; }
		}

		public bool HasButton {
			get { return false; }
		}

		public float DisplayRank {
			get { return 5; }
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
		/// All columns are chosen at first, and the range spans their finite values.
		/// </summary>
		public Parameters GetParameters(IMatrixData mdata, ref string errString) {
			var cols = Enumerable.Range(0, mdata.ExpressionColumnCount).ToArray();
			ValueRange.Get(mdata.ExpressionValues, out var min, out var max);
			// A single value v gives v - 0.5 to v + 0.5.
			if (min == max) {
				min -= 0.5;
				max += 0.5;
			}
			// The default is 20 bins over the computed range.
			return new Parameters(new MultiChoiceParam("Columns") {Values = mdata.ExpressionColumnNames, Value = cols},
				new IntParam("Number of bins", 20), new DoubleParam("Minimum", min), new DoubleParam("Maximum", max));
		}

		public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
			var cols = param.GetMultiChoiceParam("Columns").Value;
			var nbins = param.GetIntParam("Number of bins").Value;
			var min = param.GetDoubleParam("Minimum").Value;
			var max = param.GetDoubleParam("Maximum").Value;
			if (cols.Length == 0) {
				processInfo.ErrString = "Please select at least one column.";
				return null;
			}
			// Zero or negative bin counts are refused here, before any binning divides by the
			// count.
			if (nbins < 1) {
				processInfo.ErrString = "The number of bins must be at least 1.";
				return null;
			}
			// Written as !(min < max) so that a NaN limit also fails: with min = NaN, min < max is
			// false and the error is set. Equal limits fail too.
			if (!(min < max)) {
				processInfo.ErrString = "The minimum must be smaller than the maximum.";
				return null;
			}
			return new HistogramResult(mdata, cols, nbins, min, max);
		}
	}
}
