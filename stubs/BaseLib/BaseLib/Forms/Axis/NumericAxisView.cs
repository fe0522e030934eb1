// Stand-in for the axis views of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using BaseLib.Forms.Base;
using BaseLib.Graphic;

namespace BaseLib.Forms.Axis {
	/// <summary>
	/// A numeric axis: a line with ticks at round numbers and its title, for the range
	/// ZoomMin..ZoomMax out of the full range TotalMin..TotalMax. Horizontal axes (Top, Bottom)
	/// run from left to right and vertical ones (Left, Right) from top to bottom; Reverse turns
	/// the direction, so a y axis with its minimum at the bottom is a Left axis with Reverse.
	/// When Configurable, dragging along the axis zooms to the dragged range and a click with
	/// another than the main button shows the full range again; both raise OnZoomChange.
	/// </summary>
	public class NumericAxisView : BasicView {
		private static readonly Font numberFont = new Font(FontFamily.GenericSansSerif, 7.5f);
		private static readonly Font titleFont = new Font(FontFamily.GenericSansSerif, 8.25f);
		private const int tickLength = 5;
		private double zoomMin;
		private double zoomMax = 1;
		private int dragStart = -1;
		private int dragEnd = -1;

		public event ZoomChangeHandler OnZoomChange;

		public Color BackColor { get; set; } = Color.White;
		public Color ForeColor { get; set; } = Color.Black;
		public string Text { get; set; } = "";
		public AxisPositioning Positioning { get; set; } = AxisPositioning.Bottom;
		public bool Reverse { get; set; }
		public bool Configurable { get; set; }
		public double TotalMin { get; set; }
		public double TotalMax { get; set; } = 1;

		public double ZoomMin {
			get { return zoomMin; }
			set {
				zoomMin = value;
				Invalidate();
			}
		}

		public double ZoomMax {
			get { return zoomMax; }
			set {
				zoomMax = value;
				Invalidate();
			}
		}

		public bool IsHorizontal => Positioning == AxisPositioning.Bottom || Positioning == AxisPositioning.Top;

		/// <summary>
		/// The pixel along the axis, 0..length, at which the value lies.
		/// </summary>
		public double ModelToView(double value, int length) {
			double t = zoomMax > zoomMin ? (value - zoomMin) / (zoomMax - zoomMin) : 0.5;
			return Reverse ? (1 - t) * length : t * length;
		}

		/// <summary>
		/// The value at the pixel along the axis; the inverse of ModelToView.
		/// </summary>
		public double ViewToModel(double pixel, int length) {
			if (length <= 0) {
				return zoomMin;
			}
			double t = Reverse ? 1 - pixel / length : pixel / length;
			return zoomMin + t * (zoomMax - zoomMin);
		}

		/// <summary>
		/// Shows the given range and tells the listeners.
		/// </summary>
		public void SetZoom(double min, double max) {
			zoomMin = min;
			zoomMax = max;
			Invalidate();
			OnZoomChange?.Invoke(this, min, max);
		}

		/// <summary>
		/// Shows the full range and tells the listeners.
		/// </summary>
		public void FullZoom() {
			SetZoom(TotalMin, TotalMax);
		}

		protected internal override void OnPaint(IGraphics g, int width, int height) {
			OnPaint(g, 0, 0, width, height);
			if (dragStart >= 0 && dragEnd >= 0) {
				using (Pen pen = new Pen(Color.Gray)) {
					int a = Math.Min(dragStart, dragEnd);
					int b = Math.Max(dragStart, dragEnd);
					if (IsHorizontal) {
						g.DrawRectangle(pen, a, 0, b - a, height - 1);
					} else {
						g.DrawRectangle(pen, 0, a, width - 1, b - a);
					}
				}
			}
		}

		/// <summary>
		/// Draws the axis into the rectangle at (x, y) of the given size: the line along the side
		/// that faces the plot, the ticks and their numbers, and the title along the far side.
		/// </summary>
		public void OnPaint(IGraphics g, int x, int y, int width, int height) {
			if (width <= 0 || height <= 0) {
				return;
			}
			using (Brush back = new SolidBrush(BackColor))
			using (Brush fore = new SolidBrush(ForeColor))
			using (Pen pen = new Pen(ForeColor)) {
				g.FillRectangle(back, x, y, width, height);
				bool horizontal = IsHorizontal;
				int length = horizontal ? width : height;
				int depth = horizontal ? height : width;
				// The edge that faces the plot, as a distance from the near edge of the rectangle.
				bool nearIsPlot = Positioning == AxisPositioning.Bottom || Positioning == AxisPositioning.Right;
				Func<int, int, Point> at = (along, across) => {
					int d = nearIsPlot ? across : depth - 1 - across;
					return horizontal ? new Point(x + along, y + d) : new Point(x + d, y + along);
				};
				Point p0 = at(0, 0);
				Point p1 = at(length - 1, 0);
				g.DrawLine(pen, p0.X, p0.Y, p1.X, p1.Y);
				foreach (double tick in Ticks(length, out int decimals)) {
					int pos = (int)Math.Round(ModelToView(tick, length));
					if (pos < 0 || pos > length) {
						continue;
					}
					Point a = at(pos, 0);
					Point b = at(pos, tickLength);
					g.DrawLine(pen, a.X, a.Y, b.X, b.Y);
					string s = Format(tick, decimals);
					SizeF size = g.MeasureString(s, numberFont);
					Point c = at(pos, tickLength + 1);
					float left;
					float top;
					if (horizontal) {
						left = c.X - size.Width / 2;
						top = nearIsPlot ? c.Y : c.Y - size.Height;
					} else {
						left = nearIsPlot ? c.X : c.X - size.Width;
						top = c.Y - size.Height / 2;
					}
					g.DrawString(s, numberFont, fore, left, top);
				}
				if (!string.IsNullOrEmpty(Text)) {
					SizeF size = g.MeasureString(Text, titleFont);
					Point c = at(length / 2, depth - 1 - (int)size.Height / 2);
					StringFormat format = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center };
					if (horizontal) {
						g.DrawString(Text, titleFont, fore, c, format);
					} else {
						g.TranslateTransform(c.X, c.Y);
						g.RotateTransform(-90);
						g.DrawString(Text, titleFont, fore, new Point(0, 0), format);
						g.RotateTransform(90);
						g.TranslateTransform(-c.X, -c.Y);
					}
				}
			}
		}

		/// <summary>
		/// Round numbers within the shown range, 1, 2 or 5 times a power of ten apart, about one
		/// per 50 pixels along a horizontal axis and one per 30 along a vertical one.
		/// </summary>
		private double[] Ticks(int length, out int decimals) {
			decimals = 0;
			double min = Math.Min(zoomMin, zoomMax);
			double max = Math.Max(zoomMin, zoomMax);
			double range = max - min;
			if (double.IsNaN(range) || double.IsInfinity(range) || range <= 0 || length <= 0) {
				return new double[0];
			}
			int count = Math.Max(1, length / (IsHorizontal ? 50 : 30));
			double raw = range / count;
			double magnitude = Math.Pow(10, Math.Floor(Math.Log10(raw)));
			double norm = raw / magnitude;
			double step = (norm <= 1 ? 1 : norm <= 2 ? 2 : norm <= 5 ? 5 : 10) * magnitude;
			decimals = Math.Max(0, -(int)Math.Floor(Math.Log10(step) + 1e-9));
			double first = Math.Ceiling(min / step - 1e-9) * step;
			int n = (int)Math.Floor((max - first) / step + 1e-9) + 1;
			double[] ticks = new double[Math.Max(0, Math.Min(n, 1000))];
			for (int i = 0; i < ticks.Length; i++) {
				ticks[i] = first + i * step;
			}
			return ticks;
		}

		private static string Format(double value, int decimals) {
			if (Math.Abs(value) >= 1e6 || decimals > 6) {
				return value.ToString("G4");
			}
			// Avoids "-0" for a tick that is zero up to rounding.
			double rounded = Math.Round(value, decimals);
			return (rounded == 0 ? 0 : rounded).ToString("F" + decimals);
		}

		private int Along(BasicMouseEventArgs e) {
			return IsHorizontal ? e.X : e.Y;
		}

		protected internal override void OnMouseIsDown(BasicMouseEventArgs e) {
			if (Configurable && e.IsMainButton) {
				dragStart = Along(e);
				dragEnd = -1;
			}
		}

		protected internal override void OnMouseDragged(BasicMouseEventArgs e) {
			if (dragStart >= 0) {
				dragEnd = Along(e);
				Invalidate();
			}
		}

		protected internal override void OnMouseIsUp(BasicMouseEventArgs e) {
			if (!Configurable) {
				return;
			}
			int length = IsHorizontal ? e.Width : e.Height;
			if (!e.IsMainButton) {
				FullZoom();
			} else if (dragStart >= 0 && dragEnd >= 0 && Math.Abs(dragEnd - dragStart) > 3) {
				double a = ViewToModel(dragStart, length);
				double b = ViewToModel(dragEnd, length);
				SetZoom(Math.Min(a, b), Math.Max(a, b));
			}
			dragStart = -1;
			dragEnd = -1;
			Invalidate();
		}
	}
}
