// Stand-in for the plot data of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.Util {
	/// <summary>
	/// The values of one axis of a plot: one value per point, or several (multi-numeric).
	/// </summary>
	[Serializable]
	public class ScatterPlotValues {
		public ScatterPlotValues(IList<double> values) {
			SingleValues = new List<double>(values);
		}

		public ScatterPlotValues(IList<double[]> values) {
			MultiValues = new List<double[]>(values);
		}

		public bool IsMulti => MultiValues != null;
		public List<double> SingleValues { get; }
		public List<double[]> MultiValues { get; }
		public int Count => IsMulti ? MultiValues.Count : SingleValues.Count;

		/// <summary>
		/// The values of the point: one, or several for multi-numeric values.
		/// </summary>
		public double[] GetValues(int index) {
			return IsMulti ? MultiValues[index] ?? new double[0] : new[] { SingleValues[index] };
		}

		/// <summary>
		/// Each single value replaced by its rank (0 for the smallest, ties get the mean rank);
		/// NaN stays NaN.
		/// </summary>
		public ScatterPlotValues Rank() {
			return new ScatterPlotValues(SingleValues.ToArray().Rank());
		}
	}
}
