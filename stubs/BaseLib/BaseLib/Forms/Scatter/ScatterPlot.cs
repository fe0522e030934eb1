// Stand-in for the 2D scatter plot of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BaseLib.Forms.Axis;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Graphic;
using BaseLib.Symbol;
using BaseLib.Util;

namespace BaseLib.Forms.Scatter {
	/// <summary>
	/// A 2D scatter plot: point i lies at (XValues[i], YValues[i]) (with multi-numeric values at
	/// every pair of its values), drawn with the symbol GetPointProperties gives it, in the
	/// colour its ColorValues entry has on a colour scale from ColorMin to ColorMax (NaN: the
	/// range of the values) when ColorValues are set, and in SelectionColor when selected.
	/// Polygons (open lines through points, GetPolygon giving their x and y values), the curves
	/// of DrawFunctions and the labels of points are drawn over them.
	/// In zoom mode a dragged rectangle zooms in and a right click shows everything; in select
	/// mode a click selects the nearest point and a dragged rectangle the points in it, with Ctrl
	/// adding to the selection (or taking a clicked point out). Selections by the user raise
	/// SelectionChanged; setting Selection does not.
	/// Subclasses add drawing by overriding the Paint… methods, which draw into the plot area
	/// (origin at its top left corner) with ModelToViewX/Y and ViewToModelX/Y.
	/// </summary>
	public class ScatterPlot : UserControl {
		private const int leftMargin = 62;
		private const int bottomMargin = 44;
		private const int topMargin = 10;
		private const int rightMargin = 16;
		private const int colorBarMargin = 86;
		private const int clickRadius = 6;
		private static readonly SymbolProperties defaultPointProperties = new SymbolProperties(Color.Black, 5, 1);
		private static readonly Font labelFont = new Font(FontFamily.GenericSansSerif, 7.5f);
		private readonly NumericAxisView xAxis = new NumericAxisView { Positioning = AxisPositioning.Bottom };
		private readonly NumericAxisView yAxis = new NumericAxisView { Positioning = AxisPositioning.Left, Reverse = true };
		private readonly NumericAxisView colorAxis = new NumericAxisView { Positioning = AxisPositioning.Right, Reverse = true };
		private readonly ColorScale colorScale = new ColorScale();
		private readonly ToolStrip toolStrip = new ToolStrip();
		private readonly ToolStripButton zoomButton = new ToolStripButton { Text = "Zoom", Checked = true, ToolTipText = "Drag a rectangle to zoom in, right click to see everything" };
		private readonly ToolStripButton selectButton = new ToolStripButton { Text = "Select", ToolTipText = "Click a point or drag a rectangle to select; Ctrl adds" };
		private readonly ToolStripButton fullRangeButton = new ToolStripButton { Text = "Full range" };
		private readonly ToolStripComboBox labelModeBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Labels" };
		private readonly ToolStripComboBox labelOptionsBox = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Label column", Visible = false };
		private readonly PlotControl plotControl;
		private HashSet<int> selection = new HashSet<int>();
		private Color selectionColor = Color.Red;
		private bool hasSelectButton = true;
		private Action<int> labelOptionChanged;
		private Point dragStart;
		private Point dragEnd;
		private bool dragging;
		private bool mouseDown;

		public ScatterPlot() {
			labelModeBox.Items.AddRange(new object[] { "No labels", "Labels of selected", "All labels" });
			labelModeBox.SelectedIndex = 1;
			labelModeBox.SelectedIndexChanged += (sender, e) => plotControl.Invalidate();
			labelOptionsBox.SelectedIndexChanged += (sender, e) => labelOptionChanged?.Invoke(labelOptionsBox.SelectedIndex);
			zoomButton.Click += (sender, e) => SetSelectMode(false);
			selectButton.Click += (sender, e) => SetSelectMode(true);
			fullRangeButton.Click += (sender, e) => FullRange();
			toolStrip.Items.AddRange(new ToolStripItem[] { zoomButton, selectButton, fullRangeButton, new ToolStripSeparator(), labelModeBox, labelOptionsBox });
			toolStrip.Dock = DockStyle.Top;
			plotControl = new PlotControl(new PlotView(this)) { Dock = DockStyle.Fill, BackColor = Color.White };
			Controls.Add(plotControl);
			Controls.Add(toolStrip);
		}

		public string XLabel {
			get { return xAxis.Text; }
			set {
				xAxis.Text = value ?? "";
				plotControl.Invalidate();
			}
		}

		public string YLabel {
			get { return yAxis.Text; }
			set {
				yAxis.Text = value ?? "";
				plotControl.Invalidate();
			}
		}

		public string ColorLabel {
			get { return colorAxis.Text; }
			set {
				colorAxis.Text = value ?? "";
				plotControl.Invalidate();
			}
		}

		/// <summary>
		/// The x values of the points; InitScatterPlotData makes the plot take them up.
		/// </summary>
		public ScatterPlotValues XValues { get; set; }

		public ScatterPlotValues YValues { get; set; }

		/// <summary>
		/// Values that colour the points; null for the colours of GetPointProperties.
		/// </summary>
		public ScatterPlotValues ColorValues { get; set; }

		/// <summary>
		/// The value of the first colour of the scale; NaN for the smallest colour value.
		/// </summary>
		public double ColorMin { get; set; } = double.NaN;

		/// <summary>
		/// The value of the last colour of the scale; NaN for the largest colour value.
		/// </summary>
		public double ColorMax { get; set; } = double.NaN;

		/// <summary>
		/// The labels of the points, by index; null for none.
		/// </summary>
		public string[] Labels { get; set; }

		/// <summary>
		/// The indices of the selected points, ascending.
		/// </summary>
		public int[] Selection {
			get {
				int[] result = new int[selection.Count];
				selection.CopyTo(result);
				Array.Sort(result);
				return result;
			}
			set {
				selection = value == null ? new HashSet<int>() : new HashSet<int>(value);
				plotControl.Invalidate();
			}
		}

		public Color SelectionColor {
			get { return selectionColor; }
			set {
				selectionColor = value;
				plotControl.Invalidate();
			}
		}

		/// <summary>
		/// Whether the tool strip offers the select mode; without it the mouse only zooms.
		/// </summary>
		public bool HasSelectButton {
			get { return hasSelectButton; }
			set {
				hasSelectButton = value;
				selectButton.Visible = value;
				if (!value) {
					SetSelectMode(false);
				}
			}
		}

		public bool MenuStripVisible {
			get { return toolStrip.Visible; }
			set { toolStrip.Visible = value; }
		}

		/// <summary>
		/// Raised when the user changes the selection with the mouse.
		/// </summary>
		public event EventHandler SelectionChanged;

		/// <summary>
		/// How point i is drawn; null draws every point as a small black filled circle.
		/// </summary>
		public Func<int, SymbolProperties> GetPointProperties { get; set; }

		/// <summary>
		/// Draws curves into the plot area: graphics, width, height, model-to-view for x and for
		/// y (value, size → pixel), view-to-model for x and for y (pixel, size → value).
		/// </summary>
		public Action<IGraphics, int, int, Func<double, int, int>, Func<double, int, int>, Func<int, int, double>, Func<int, int, double>> DrawFunctions { get; set; }

		/// <summary>
		/// The number of polygons; null for none.
		/// </summary>
		public Func<int> GetPolygonCount { get; set; }

		/// <summary>
		/// Polygon i as { x values, y values }; its points are joined in that order.
		/// </summary>
		public Func<int, double[][]> GetPolygon { get; set; }

		/// <summary>
		/// How polygon i is drawn: its line and the symbols at its points; null for a black line.
		/// </summary>
		public Func<int, SymbolLineProperties> GetPolygonProperties { get; set; }

		/// <summary>
		/// Takes up XValues, YValues and ColorValues: the axes show the full range of the values
		/// again.
		/// </summary>
		public void InitScatterPlotData() {
			SetTotalRange(xAxis, XValues);
			SetTotalRange(yAxis, YValues);
			plotControl.Invalidate();
		}

		/// <summary>
		/// Draws anew after point properties or colour values changed.
		/// </summary>
		public void InvalidateData() {
			plotControl.Invalidate();
		}

		public bool IsSelected(int index) {
			return selection.Contains(index);
		}

		public void SetLabels(string[] labels) {
			Labels = labels;
			plotControl.Invalidate();
		}

		/// <summary>
		/// Offers the options (e.g. the columns labels can come from) in a box on the tool
		/// strip, the first one chosen; choosing one calls the action with its index.
		/// </summary>
		public void SetLabelOptions(IEnumerable<string> options, Action<int> optionChanged) {
			labelOptionChanged = null;
			labelOptionsBox.Items.Clear();
			foreach (string option in options) {
				labelOptionsBox.Items.Add(option);
			}
			labelOptionsBox.Visible = labelOptionsBox.Items.Count > 0;
			if (labelOptionsBox.Items.Count > 0) {
				labelOptionsBox.SelectedIndex = 0;
			}
			labelOptionChanged = optionChanged;
		}

		public void AddToolStripItem(ToolStripItem item) {
			toolStrip.Items.Add(item);
		}

		/// <summary>
		/// Whether the tool strip shows the box that chooses which points get labels (none, the
		/// selected ones, all); a subclass that draws labels its own way hides it.
		/// </summary>
		protected bool ShowLabelModeBox {
			get { return labelModeBox.Visible; }
			set { labelModeBox.Visible = value; }
		}

		/// <summary>
		/// The pixel in a plot area of the given width at which x lies.
		/// </summary>
		public int ModelToViewX(double x, int width) {
			return ToPixel(xAxis.ModelToView(x, width));
		}

		public int ModelToViewY(double y, int height) {
			return ToPixel(yAxis.ModelToView(y, height));
		}

		public double ViewToModelX(int x, int width) {
			return xAxis.ViewToModel(x, width);
		}

		public double ViewToModelY(int y, int height) {
			return yAxis.ViewToModel(y, height);
		}

		/// <summary>
		/// The number of points: the shorter of XValues and YValues, 0 without them.
		/// </summary>
		public int PointCount => XValues == null || YValues == null ? 0 : Math.Min(XValues.Count, YValues.Count);

		/// <summary>
		/// Where point i is drawn in a plot area of the given size: once, several times for
		/// multi-numeric values (pairwise when both have as many values, otherwise every pair),
		/// not at all where a value is missing.
		/// </summary>
		protected IEnumerable<Point> GetViewPositions(int index, int width, int height) {
			double[] xs = XValues.GetValues(index);
			double[] ys = YValues.GetValues(index);
			if (xs.Length == ys.Length) {
				for (int k = 0; k < xs.Length; k++) {
					if (IsFinite(xs[k]) && IsFinite(ys[k])) {
						yield return new Point(ModelToViewX(xs[k], width), ModelToViewY(ys[k], height));
					}
				}
				yield break;
			}
			foreach (double x in xs) {
				foreach (double y in ys) {
					if (IsFinite(x) && IsFinite(y)) {
						yield return new Point(ModelToViewX(x, width), ModelToViewY(y, height));
					}
				}
			}
		}

		/// <summary>
		/// How point i is drawn, before the selection colour: GetPointProperties' symbol, in the
		/// colour of its colour value when ColorValues are set and the value is there.
		/// </summary>
		protected SymbolProperties GetPointSymbol(int index) {
			SymbolProperties p = GetPointProperties?.Invoke(index) ?? defaultPointProperties;
			if (ColorValues == null || index >= ColorValues.Count) {
				return p;
			}
			double v = Mean(ColorValues.GetValues(index));
			return double.IsNaN(v) ? p : new SymbolProperties(colorScale.GetColor(v), p.Size, p.Type);
		}

		/// <summary>
		/// Draws the plot area of the given size: polygons, points, curves and labels, in this
		/// order.
		/// </summary>
		protected virtual void OnPaintPlot(IGraphics g, int width, int height) {
			PaintPolygons(g, width, height);
			PaintPoints(g, width, height);
			PaintFunctions(g, width, height);
			PaintLabels(g, width, height);
		}

		/// <summary>
		/// Draws the points, the selected ones last and in the selection colour.
		/// </summary>
		protected virtual void PaintPoints(IGraphics g, int width, int height) {
			int n = PointCount;
			Dictionary<Color, Tuple<Pen, Brush>> tools = new Dictionary<Color, Tuple<Pen, Brush>>();
			try {
				for (int pass = 0; pass < 2; pass++) {
					for (int i = 0; i < n; i++) {
						bool selected = selection.Contains(i);
						if (selected != (pass == 1)) {
							continue;
						}
						SymbolProperties p = GetPointSymbol(i);
						if (p.Type < 0 || p.Size <= 0) {
							continue;
						}
						Color c = selected ? selectionColor : p.Color;
						if (!tools.TryGetValue(c, out Tuple<Pen, Brush> tool)) {
							tool = new Tuple<Pen, Brush>(new Pen(c), new SolidBrush(c));
							tools.Add(c, tool);
						}
						SymbolType symbol = SymbolType.allSymbols[p.Type % SymbolType.allSymbols.Length];
						foreach (Point q in GetViewPositions(i, width, height)) {
							if (q.X >= -p.Size && q.X <= width + p.Size && q.Y >= -p.Size && q.Y <= height + p.Size) {
								symbol.Draw(p.Size, q.X, q.Y, g, tool.Item1, tool.Item2);
							}
						}
					}
				}
			} finally {
				foreach (Tuple<Pen, Brush> tool in tools.Values) {
					tool.Item1.Dispose();
					tool.Item2.Dispose();
				}
			}
		}

		/// <summary>
		/// Draws the polygons of GetPolygon: the line through their points and a symbol at each.
		/// </summary>
		protected virtual void PaintPolygons(IGraphics g, int width, int height) {
			int count = GetPolygonCount?.Invoke() ?? 0;
			for (int i = 0; i < count && GetPolygon != null; i++) {
				double[][] polygon = GetPolygon(i);
				if (polygon == null || polygon.Length < 2) {
					continue;
				}
				SymbolLineProperties properties = GetPolygonProperties?.Invoke(i);
				LineProperties line = properties?.LineProperties ?? new LineProperties(Color.Black, 1, DashStyle.Solid);
				List<PointF> points = new List<PointF>();
				for (int k = 0; k < Math.Min(polygon[0].Length, polygon[1].Length); k++) {
					if (IsFinite(polygon[0][k]) && IsFinite(polygon[1][k])) {
						points.Add(new PointF(ModelToViewX(polygon[0][k], width), ModelToViewY(polygon[1][k], height)));
					}
				}
				DrawPolyline(g, line.Color, line.Width, line.DashStyle, points);
				SymbolProperties symbol = properties?.SymbolProperties;
				if (symbol == null || symbol.Type < 0 || symbol.Size <= 0) {
					continue;
				}
				using (Pen pen = new Pen(symbol.Color))
				using (Brush brush = new SolidBrush(symbol.Color)) {
					SymbolType type = SymbolType.allSymbols[symbol.Type % SymbolType.allSymbols.Length];
					foreach (PointF p in points) {
						type.Draw(symbol.Size, (int)p.X, (int)p.Y, g, pen, brush);
					}
				}
			}
		}

		/// <summary>
		/// Hands the plot area to DrawFunctions.
		/// </summary>
		protected virtual void PaintFunctions(IGraphics g, int width, int height) {
			DrawFunctions?.Invoke(g, width, height, ModelToViewX, ModelToViewY, ViewToModelX, ViewToModelY);
		}

		/// <summary>
		/// Writes the labels of the selected points, or of all or none, as the tool strip says,
		/// to the right of each point.
		/// </summary>
		protected virtual void PaintLabels(IGraphics g, int width, int height) {
			int mode = labelModeBox.SelectedIndex;
			if (Labels == null || mode <= 0) {
				return;
			}
			int n = Math.Min(PointCount, Labels.Length);
			using (Brush brush = new SolidBrush(Color.Black)) {
				for (int i = 0; i < n; i++) {
					if (string.IsNullOrEmpty(Labels[i]) || (mode == 1 && !selection.Contains(i))) {
						continue;
					}
					int offset = GetPointSymbol(i).Size / 2 + 2;
					foreach (Point p in GetViewPositions(i, width, height)) {
						g.DrawString(Labels[i], labelFont, brush, p.X + offset, p.Y - labelFont.Height / 2f);
					}
				}
			}
		}

		/// <summary>
		/// Draws a line through the points with the dash pattern running on along all of it.
		/// </summary>
		protected static void DrawPolyline(IGraphics g, Color color, int width, DashStyle dashStyle, IList<PointF> points) {
			DashedLines.DrawPolyline(g, color, width, dashStyle, points);
		}

		private void SetSelectMode(bool select) {
			selectButton.Checked = select && hasSelectButton;
			zoomButton.Checked = !selectButton.Checked;
		}

		private bool SelectMode => selectButton.Checked;

		private void FullRange() {
			xAxis.FullZoom();
			yAxis.FullZoom();
			plotControl.Invalidate();
		}

		private static void SetTotalRange(NumericAxisView axis, ScatterPlotValues values) {
			double min = double.MaxValue;
			double max = double.MinValue;
			for (int i = 0; values != null && i < values.Count; i++) {
				foreach (double v in values.GetValues(i)) {
					if (IsFinite(v)) {
						min = Math.Min(min, v);
						max = Math.Max(max, v);
					}
				}
			}
			if (min > max) {
				min = 0;
				max = 1;
			} else if (min == max) {
				double d = min == 0 ? 0.5 : Math.Abs(min) * 0.1;
				min -= d;
				max += d;
			}
			double pad = (max - min) * 0.05;
			axis.TotalMin = min - pad;
			axis.TotalMax = max + pad;
			axis.ZoomMin = axis.TotalMin;
			axis.ZoomMax = axis.TotalMax;
		}

		private void UpdateColorScale() {
			double min = ColorMin;
			double max = ColorMax;
			if (double.IsNaN(min) || double.IsNaN(max)) {
				double lo = double.MaxValue;
				double hi = double.MinValue;
				for (int i = 0; i < ColorValues.Count; i++) {
					double v = Mean(ColorValues.GetValues(i));
					if (!double.IsNaN(v)) {
						lo = Math.Min(lo, v);
						hi = Math.Max(hi, v);
					}
				}
				if (lo > hi) {
					lo = 0;
					hi = 1;
				}
				min = double.IsNaN(min) ? lo : min;
				max = double.IsNaN(max) ? hi : max;
			}
			colorScale.Min = min;
			colorScale.Max = max;
			colorAxis.TotalMin = colorAxis.ZoomMin = min;
			colorAxis.TotalMax = colorAxis.ZoomMax = max;
		}

		/// <summary>
		/// The mean of the finite values; NaN without any.
		/// </summary>
		private static double Mean(double[] values) {
			double sum = 0;
			int n = 0;
			foreach (double v in values) {
				if (IsFinite(v)) {
					sum += v;
					n++;
				}
			}
			return n == 0 ? double.NaN : sum / n;
		}

		private static bool IsFinite(double d) {
			return !double.IsNaN(d) && !double.IsInfinity(d);
		}

		private static int ToPixel(double p) {
			return double.IsNaN(p) ? int.MinValue / 2 : (int)Math.Round(Math.Max(-1e7, Math.Min(1e7, p)));
		}

		private void PaintAll(IGraphics g, int width, int height) {
			using (Brush white = new SolidBrush(Color.White)) {
				g.FillRectangle(white, 0, 0, width, height);
			}
			bool hasColors = ColorValues != null;
			Rectangle plotArea = PlotArea(width, height);
			if (plotArea.Width < 10 || plotArea.Height < 10) {
				return;
			}
			xAxis.OnPaint(g, plotArea.X, plotArea.Bottom, plotArea.Width, bottomMargin);
			yAxis.OnPaint(g, 0, plotArea.Y, leftMargin, plotArea.Height);
			if (hasColors) {
				UpdateColorScale();
				PaintColorBar(g, plotArea.Right + 8, plotArea.Y, 12, plotArea.Height);
				colorAxis.OnPaint(g, plotArea.Right + 20, plotArea.Y, colorBarMargin - 22, plotArea.Height);
			}
			using (Pen frame = new Pen(Color.Gray)) {
				g.DrawRectangle(frame, plotArea.X - 1, plotArea.Y - 1, plotArea.Width + 1, plotArea.Height + 1);
			}
			g.SetClippingMask(plotArea.Width, plotArea.Height, plotArea.X, plotArea.Y);
			g.TranslateTransform(plotArea.X, plotArea.Y);
			if (XValues != null && YValues != null) {
				OnPaintPlot(g, plotArea.Width, plotArea.Height);
			}
			if (dragging) {
				using (Pen pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash }) {
					g.DrawRectangle(pen, Math.Min(dragStart.X, dragEnd.X), Math.Min(dragStart.Y, dragEnd.Y),
						Math.Abs(dragEnd.X - dragStart.X), Math.Abs(dragEnd.Y - dragStart.Y));
				}
			}
			g.TranslateTransform(-plotArea.X, -plotArea.Y);
		}

		private void PaintColorBar(IGraphics g, int x, int y, int width, int height) {
			for (int r = 0; r < height; r++) {
				double v = colorAxis.ViewToModel(r + 0.5, height);
				using (Pen pen = new Pen(colorScale.GetColor(v))) {
					g.DrawLine(pen, x, y + r, x + width - 1, y + r);
				}
			}
		}

		/// <summary>
		/// Where the points are drawn within the control of the given size; the axes and the
		/// colour bar take the rest.
		/// </summary>
		private Rectangle PlotArea(int width, int height) {
			int right = ColorValues != null ? colorBarMargin : rightMargin;
			return new Rectangle(leftMargin, topMargin, width - leftMargin - right, height - topMargin - bottomMargin);
		}

		private Point InPlot(BasicMouseEventArgs e) {
			return new Point(e.X - leftMargin, e.Y - topMargin);
		}

		private void MouseIsDown(BasicMouseEventArgs e) {
			mouseDown = e.IsMainButton;
			dragging = false;
			dragStart = InPlot(e);
			dragEnd = dragStart;
		}

		private void MouseDragged(BasicMouseEventArgs e) {
			if (!mouseDown) {
				return;
			}
			dragEnd = InPlot(e);
			dragging = dragging || Math.Abs(dragEnd.X - dragStart.X) > 3 || Math.Abs(dragEnd.Y - dragStart.Y) > 3;
			if (dragging) {
				plotControl.Invalidate();
			}
		}

		/// <summary>
		/// Ends a click or a drag: both are handled here, as a click also ends a drag.
		/// </summary>
		private void MouseIsUp(BasicMouseEventArgs e) {
			if (!e.IsMainButton) {
				if (!SelectMode) {
					FullRange();
				}
				return;
			}
			if (!mouseDown) {
				return;
			}
			mouseDown = false;
			Rectangle plotArea = PlotArea(e.Width, e.Height);
			int w = plotArea.Width;
			int h = plotArea.Height;
			if (dragging) {
				dragging = false;
				Rectangle band = Rectangle.FromLTRB(Math.Min(dragStart.X, dragEnd.X), Math.Min(dragStart.Y, dragEnd.Y),
					Math.Max(dragStart.X, dragEnd.X), Math.Max(dragStart.Y, dragEnd.Y));
				if (SelectMode) {
					SelectInRectangle(band, w, h, e.ControlPressed);
				} else {
					double x1 = ViewToModelX(band.Left, w);
					double x2 = ViewToModelX(band.Right, w);
					double y1 = ViewToModelY(band.Top, h);
					double y2 = ViewToModelY(band.Bottom, h);
					xAxis.SetZoom(Math.Min(x1, x2), Math.Max(x1, x2));
					yAxis.SetZoom(Math.Min(y1, y2), Math.Max(y1, y2));
				}
				plotControl.Invalidate();
				return;
			}
			if (SelectMode) {
				SelectNearest(InPlot(e), w, h, e.ControlPressed);
			}
		}

		private void SelectInRectangle(Rectangle band, int width, int height, bool add) {
			if (!add) {
				selection.Clear();
			}
			for (int i = 0; i < PointCount; i++) {
				foreach (Point p in GetViewPositions(i, width, height)) {
					if (p.X >= band.Left && p.X <= band.Right && p.Y >= band.Top && p.Y <= band.Bottom) {
						selection.Add(i);
						break;
					}
				}
			}
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		private void SelectNearest(Point at, int width, int height, bool toggle) {
			int nearest = -1;
			long best = (long)clickRadius * clickRadius;
			for (int i = 0; i < PointCount; i++) {
				foreach (Point p in GetViewPositions(i, width, height)) {
					long dx = p.X - at.X;
					long dy = p.Y - at.Y;
					if (dx * dx + dy * dy <= best) {
						best = dx * dx + dy * dy;
						nearest = i;
					}
				}
			}
			if (!toggle) {
				selection.Clear();
				if (nearest >= 0) {
					selection.Add(nearest);
				}
			} else if (nearest >= 0 && !selection.Remove(nearest)) {
				selection.Add(nearest);
			}
			plotControl.Invalidate();
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// The control the plot is drawn on.
		/// </summary>
		private sealed class PlotControl : BasicControl {
			internal PlotControl(BasicView plotView) {
				view = plotView;
				plotView.Activate(this);
			}
		}

		/// <summary>
		/// Hands painting and the mouse to the plot.
		/// </summary>
		private sealed class PlotView : BasicView {
			private readonly ScatterPlot plot;

			internal PlotView(ScatterPlot plot) {
				this.plot = plot;
			}

			protected internal override void OnPaint(IGraphics g, int width, int height) {
				plot.PaintAll(g, width, height);
			}

			protected internal override void OnMouseIsDown(BasicMouseEventArgs e) {
				plot.MouseIsDown(e);
			}

			protected internal override void OnMouseDragged(BasicMouseEventArgs e) {
				plot.MouseDragged(e);
			}

			protected internal override void OnMouseIsUp(BasicMouseEventArgs e) {
				plot.MouseIsUp(e);
			}
		}

		/// <summary>
		/// The scale the colour values are drawn with, for a subclass to give it other colours;
		/// its range is set from ColorMin and ColorMax (or the values) whenever the plot is drawn.
		/// </summary>
		protected ColorScale ColorScale => colorScale;
	}
}
