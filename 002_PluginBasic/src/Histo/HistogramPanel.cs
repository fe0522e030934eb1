using System;
using System.Drawing;
using System.Linq;
using BaseLib.Forms.Scroll;
using BaseLib.Graphic;

namespace PluginBasic.Histo {
	/// <summary>
	/// A grid of histograms, one per set, ColumnCount to a row. Each bar stacks the counts of the
	/// colour groups of the points table; the selected rows (or, in imputation mode, the imputed
	/// values) are laid over them in the selection colours.
	/// </summary>
	public class HistogramPanel : CompoundScrollableControl {
		/// <summary>
		/// Room around each plot: the y labels on the left, the name on top, the x labels below.
		/// </summary>
		private const int leftMargin = 30;
		private const int rightMargin = 6;
		private const int topMargin = 18;
		private const int bottomMargin = 18;
		private static readonly Font font = new Font("Arial", 7);

		public int nbins;
		public double minVal, maxVal;
		private HistogramResult result;
		private HistogramControl histogramControl;
		private Tuple<Color, Color>[] colors = new Tuple<Color, Color>[0];
		private int[][,] fillings = new int[0][,];
		private int[][] selectedBins = new int[0][];
		private int[] selection = new int[0];
		private int plotWidth = 200;
		private int plotHeight = 150;
		private int columnCount = 1;

		public HistogramControl HistogramControl {
			set { histogramControl = value; }
		}

		public void Init(HistogramResult result) {
			this.result = result;
			nbins = result.nbins;
			minVal = result.minVal;
			maxVal = result.maxVal;
			columnCount = Math.Max(1, Math.Min(3, result.HistCount));
			FillBins();
			FillSelectedBins();
			UpdateScrollBars();
		}

		/// <summary>
		/// The selected rows of the points table; the selected bins follow them.
		/// </summary>
		public int[] Selection {
			set {
				selection = value ?? new int[0];
				FillSelectedBins();
			}
		}

		public int PlotWidth {
			get { return plotWidth; }
			set {
				plotWidth = Math.Max(10, value);
				UpdateScrollBars();
			}
		}

		public int PlotHeight {
			get { return plotHeight; }
			set {
				plotHeight = Math.Max(10, value);
				UpdateScrollBars();
			}
		}

		public int ColumnCount {
			get { return columnCount; }
			set {
				columnCount = Math.Max(1, value);
				UpdateScrollBars();
			}
		}

		public int RowCount => result == null ? 0 : (result.HistCount + columnCount - 1) / columnCount;

		private int CellWidth => plotWidth + leftMargin + rightMargin;
		private int CellHeight => plotHeight + topMargin + bottomMargin;

		public override int TotalWidth => result == null ? 0 : Math.Min(columnCount, result.HistCount) * CellWidth;
		public override int TotalHeight => RowCount * CellHeight;

		/// <summary>
		/// Counts the values of each set per colour group of the points table.
		/// </summary>
		public void FillBins() {
			colors = histogramControl.GetAllColors(out int[][] rowInds);
			fillings = new int[result.HistCount][,];
			for (var i = 0; i < fillings.Length; i++) {
				fillings[i] = result.GetFillings(i, rowInds, nbins, minVal, maxVal);
			}
		}

		/// <summary>
		/// Counts the values of the selected rows of each set, or its imputed values when the
		/// control shows the imputation.
		/// </summary>
		public void FillSelectedBins() {
			var imputation = histogramControl.ShowImputation;
			selectedBins = new int[result.HistCount][];
			for (var i = 0; i < selectedBins.Length; i++) {
				var rows = imputation ? result.GetImputedRows(i) : selection;
				var f = result.GetFillings(i, new[] {rows}, nbins, minVal, maxVal);
				selectedBins[i] = Enumerable.Range(0, nbins).Select(b => f[0, b]).ToArray();
			}
		}

		/// <summary>
		/// Takes over new bin count and range: all bins are counted anew.
		/// </summary>
		public void ResetMinMax() {
			FillBins();
			FillSelectedBins();
		}

		/// <summary>
		/// The set's counts [colour group, bin]; the groups in the order of GetAllColors.
		/// </summary>
		public int[,] GetFillings(int set) {
			return fillings[set];
		}

		public double GetXValue(int bin) {
			return HistogramResult.GetXValue(bin, nbins, minVal, maxVal);
		}

		protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height) {
			if (result == null) {
				return;
			}
			var log = histogramControl.Logarithmic;
			for (var set = 0; set < result.HistCount; set++) {
				var left = (set % columnCount) * CellWidth - x;
				var top = (set / columnCount) * CellHeight - y;
				if (left > width || top > height || left + CellWidth < 0 || top + CellHeight < 0) {
					continue;
				}
				PaintHistogram(g, set, left + leftMargin, top + topMargin, log);
			}
		}

		private void PaintHistogram(IGraphics g, int set, int px, int py, bool log) {
			var fill = fillings[set];
			var ngroups = fill.GetLength(0);
			var maxCount = 0;
			for (var b = 0; b < nbins; b++) {
				var sum = 0;
				for (var k = 0; k < ngroups; k++) {
					sum += fill[k, b];
				}
				maxCount = Math.Max(maxCount, sum);
			}
			g.DrawString(result.GetName(set), font, Brushes.Black, px, py - topMargin + 2);
			for (var b = 0; b < nbins; b++) {
				float x0 = px + b * plotWidth / (float) nbins;
				float x1 = px + (b + 1) * plotWidth / (float) nbins;
				var cum = 0;
				for (var k = 0; k < ngroups; k++) {
					var c = fill[k, b];
					if (c == 0) {
						continue;
					}
					PaintBar(g, x0, x1, py, cum, cum + c, maxCount, log, colors[k].Item1, colors[k].Item2);
					cum += c;
				}
				var sel = selectedBins[set][b];
				if (sel > 0) {
					PaintBar(g, x0, x1, py, 0, sel, maxCount, log, result.selectionFillColor, result.selectionBorderColor);
				}
			}
			g.DrawRectangle(Pens.Black, px, py, plotWidth, plotHeight);
			g.DrawString(maxCount.ToString(), font, Brushes.Black, px - leftMargin + 1, py);
			g.DrawString("0", font, Brushes.Black, px - leftMargin + 1, py + plotHeight - 10);
			g.DrawString(minVal.ToString("G3"), font, Brushes.Black, px, py + plotHeight + 2);
			var maxLabel = maxVal.ToString("G3");
			g.DrawString(maxLabel, font, Brushes.Black, px + plotWidth - g.MeasureString(maxLabel, font).Width, py + plotHeight + 2);
		}

		/// <summary>
		/// The part of a bar from count c0 up to count c1.
		/// </summary>
		private void PaintBar(IGraphics g, float x0, float x1, int py, int c0, int c1, int maxCount, bool log, Color fillColor,
			Color borderColor) {
			var y0 = (float) (py + plotHeight * (1 - HistogramResult.ScaleCount(c0, maxCount, log)));
			var y1 = (float) (py + plotHeight * (1 - HistogramResult.ScaleCount(c1, maxCount, log)));
			using (var brush = new SolidBrush(fillColor)) {
				g.FillRectangle(brush, x0, y1, x1 - x0, y0 - y1);
			}
			using (var pen = new Pen(borderColor)) {
				g.DrawRectangle(pen, x0, y1, x1 - x0, y0 - y1);
			}
		}
	}
}
