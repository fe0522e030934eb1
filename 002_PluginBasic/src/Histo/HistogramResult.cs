using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows;
using System.Windows.Forms.Integration;
using BaseLib.Forms.Table;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Histo {
	/// <summary>
	/// One histogram per chosen expression column (a set). The points table has a row per matrix
	/// row, in the same order, with the row's fill and border colour; rows of equal colours are
	/// counted together and stacked in the bars. Serializable, as it is saved with the session.
	/// </summary>
	[Serializable]
	public class HistogramResult : IAnalysisResult {
		internal readonly IMatrixData matrixData;
		internal readonly int[] colInds;
		internal readonly DataTable2 pointsTable;
		internal readonly int fillColorIndex;
		internal readonly int borderColorIndex;
		internal Color selectionFillColor = Color.Orange;
		internal Color selectionBorderColor = Color.Red;
		/// <summary>
		/// The binning the analysis was asked for; the view starts with it.
		/// </summary>
		internal readonly int nbins;
		internal readonly double minVal, maxVal;

		internal HistogramResult(IMatrixData matrixData, int[] colInds, int nbins, double minVal, double maxVal) {
			this.matrixData = matrixData;
			this.colInds = colInds;
			this.nbins = nbins;
			this.minVal = minVal;
			this.maxVal = maxVal;
			pointsTable = new DataTable2("Points", "");
			var nameCol = matrixData.StringColumnCount > 0 ? matrixData.StringColumns[0] : null;
			if (nameCol != null) {
				pointsTable.AddColumn(matrixData.StringColumnNames[0], 150, ColumnType.String);
			}
			foreach (var col in colInds) {
				pointsTable.AddColumn(matrixData.ExpressionColumnNames[col], 80, ColumnType.Numeric);
			}
			pointsTable.AddColumn("Fill color", 60, ColumnType.Color);
			pointsTable.AddColumn("Border color", 60, ColumnType.Color);
			fillColorIndex = pointsTable.GetColumnIndex("Fill color");
			borderColorIndex = pointsTable.GetColumnIndex("Border color");
			var offset = nameCol != null ? 1 : 0;
			for (var i = 0; i < matrixData.RowCount; i++) {
				var row = pointsTable.NewRow();
				if (nameCol != null) {
					row[0] = nameCol[i];
				}
				for (var j = 0; j < colInds.Length; j++) {
					row[offset + j] = (double) matrixData[i, colInds[j]];
				}
				row[fillColorIndex] = Color.LightSkyBlue;
				row[borderColorIndex] = Color.SteelBlue;
				pointsTable.AddRow(row);
			}
		}

		public string Heading => "Histogram";

		public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
			return new WindowsFormsHost {Child = new HistogramControl(this, newMatrix)};
		}

		internal int HistCount => colInds.Length;

		internal string GetName(int set) {
			return matrixData.ExpressionColumnNames[colInds[set]];
		}

		/// <summary>
		/// The counts [group, bin] of the set's values, a group per list of rows. Values outside
		/// [min, max] and values that are not finite are not counted; bins are half-open except
		/// the last, which also takes max.
		/// </summary>
		internal int[,] GetFillings(int set, IList<int[]> groups, int nbins, double min, double max) {
			var ret = new int[groups.Count, nbins];
			for (var g = 0; g < groups.Count; g++) {
				foreach (var row in groups[g]) {
					var bin = GetBin(matrixData[row, colInds[set]], nbins, min, max);
					if (bin >= 0) {
						ret[g, bin]++;
					}
				}
			}
			return ret;
		}

		/// <summary>
		/// The bin of the value, or -1 if it is not counted.
		/// </summary>
		internal static int GetBin(double value, int nbins, double min, double max) {
			if (double.IsNaN(value) || double.IsInfinity(value) || value < min || value > max) {
				return -1;
			}
			if (max <= min) {
				return 0;
			}
			return Math.Min(nbins - 1, (int) Math.Floor((value - min) / (max - min) * nbins));
		}

		/// <summary>
		/// The centre of the bin.
		/// </summary>
		internal static double GetXValue(int bin, int nbins, double min, double max) {
			return min + (bin + 0.5) * (max - min) / nbins;
		}

		/// <summary>
		/// The height of a count as a fraction of the plot height, where maxCount reaches the top.
		/// On the logarithmic scale log(1 + count) is shown, so that empty bins stay at zero.
		/// </summary>
		internal static double ScaleCount(double count, double maxCount, bool logarithmic) {
			if (maxCount <= 0) {
				return 0;
			}
			return logarithmic ? Math.Log(1 + count) / Math.Log(1 + maxCount) : count / maxCount;
		}

		/// <summary>
		/// The rows whose value in the set's column was imputed.
		/// </summary>
		internal int[] GetImputedRows(int set) {
			var imputed = matrixData.IsImputed;
			var col = colInds[set];
			if (imputed == null || imputed.GetLength(0) != matrixData.RowCount || col >= imputed.GetLength(1)) {
				return new int[0];
			}
			return Enumerable.Range(0, matrixData.RowCount).Where(i => imputed[i, col]).ToArray();
		}
	}
}
