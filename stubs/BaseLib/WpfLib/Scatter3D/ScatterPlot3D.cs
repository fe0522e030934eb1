// Stand-in for the 3D scatter plot view of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Media.Media3D;
using BaseLib.Forms.Colors;
using BaseLib.Graphic;
using BaseLib.Symbol;
using BaseLib.Util;

namespace WpfLib.Scatter3D {
	/// <summary>
	/// A 3D scatter plot. The 3D renderer is not rebuilt here: this plain control holds the axis
	/// values, labels, colours, symbol look and selection it is given and hands them back, and
	/// draws a simple rotatable parallel projection of the points inside its frame. Dragging
	/// rotates the view; with the select button pressed (or with Shift held) a drag or a click
	/// selects points (Ctrl adds to the selection), which fires SelectionChanged. Selected points
	/// are drawn in SelectionColor with their labels.
	/// </summary>
	public class ScatterPlot3D : UserControl {
		private readonly ToolStrip menu = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
		private readonly ToolStripButton selectButton = new ToolStripButton("Select") { CheckOnClick = true };
		private readonly ToolStripDropDownButton labelsButton = new ToolStripDropDownButton("Labels") { Visible = false };
		private readonly PlotPanel canvas = new PlotPanel { Dock = DockStyle.Fill, BackColor = Color.White };
		private ThreeDPlotData data = new ThreeDPlotData();
		private Symbol3DProperties[] properties;
		private HashSet<int> selected = new HashSet<int>();
		private int[] selection = new int[0];
		private string[] labels;
		private ColorScale colorScale;
		private Func<int, Symbol3DProperties> getPointProperties;
		private ScatterPlotValues scaledColorValues;
		private AxisAngleRotation3D rotation;
		private RotateTransform3D transform;
		private PointF[] screen = new PointF[0];
		private Point dragStart;
		private Point dragNow;
		private bool dragging;

		public ScatterPlot3D() {
			menu.Items.Add(selectButton);
			menu.Items.Add(labelsButton);
			Controls.Add(canvas);
			Controls.Add(menu);
			canvas.Paint += (sender, e) => Draw(e.Graphics);
			canvas.MouseDown += CanvasMouseDown;
			canvas.MouseMove += CanvasMouseMove;
			canvas.MouseUp += CanvasMouseUp;
			canvas.Resize += (sender, e) => canvas.Invalidate();
			SetRotateTransform(new AxisAngleRotation3D(new Vector3D(1, 1, 0), 30), null);
		}

		public event EventHandler SelectionChanged;

		public string XLabel { get; set; }
		public string YLabel { get; set; }
		public string ZLabel { get; set; }
		public string ColorLabel { get; set; }
		public ScatterPlotValues XValues { get; set; }
		public ScatterPlotValues YValues { get; set; }
		public ScatterPlotValues ZValues { get; set; }
		public ScatterPlotValues ColorValues { get; set; }

		/// <summary>
		/// The value range the colour scale spans; NaN takes the least or greatest colour value.
		/// </summary>
		public double ColorMin { get; set; } = double.NaN;
		public double ColorMax { get; set; } = double.NaN;

		/// <summary>
		/// The axis bounds; NaN takes the data's least or greatest value. An axis range {min, max},
		/// when set, takes precedence over both.
		/// </summary>
		public double XMin { get; set; } = double.NaN;
		public double XMax { get; set; } = double.NaN;
		public double YMin { get; set; } = double.NaN;
		public double YMax { get; set; } = double.NaN;
		public double ZMin { get; set; } = double.NaN;
		public double ZMax { get; set; } = double.NaN;
		public double[] XRange { get; set; }
		public double[] YRange { get; set; }
		public double[] ZRange { get; set; }

		public Color SelectionColor { get; set; } = Color.Red;

		/// <summary>
		/// The look of the point of a row; without it points are small black filled circles.
		/// </summary>
		public Func<int, Symbol3DProperties> GetPointProperties {
			get { return getPointProperties; }
			set {
				getPointProperties = value;
				properties = null;
				canvas.Invalidate();
			}
		}

		public bool MenuStripVisible {
			set { menu.Visible = value; }
		}

		public bool HasSelectButton {
			set { selectButton.Visible = value; }
		}

		public ColorScale ColorScale {
			get { return colorScale; }
			set {
				if (colorScale != null) {
					colorScale.OnColorChange -= canvas.Invalidate;
				}
				colorScale = value;
				if (colorScale != null) {
					colorScale.OnColorChange += canvas.Invalidate;
				}
				scaledColorValues = null;
				ScaleColors();
				canvas.Invalidate();
			}
		}

		/// <summary>
		/// The names of the rows, drawn beside selected points.
		/// </summary>
		public string[] Labels {
			get { return labels; }
			set {
				labels = value;
				canvas.Invalidate();
			}
		}

		public void SetLabels(string[] labels1) {
			Labels = labels1;
		}

		/// <summary>
		/// Offers the names in the Labels menu; choosing one calls chooseLabels with its position.
		/// </summary>
		public void SetLabelOptions(IEnumerable<string> options, Action<int> chooseLabels) {
			labelsButton.DropDownItems.Clear();
			int i = 0;
			foreach (string option in options) {
				int index = i++;
				var item = new ToolStripMenuItem(option);
				item.Click += (sender, e) => {
					foreach (ToolStripMenuItem other in labelsButton.DropDownItems) {
						other.Checked = other == item;
					}
					chooseLabels(index);
				};
				labelsButton.DropDownItems.Add(item);
			}
			labelsButton.Visible = i > 0;
		}

		/// <summary>
		/// The selected rows, ascending. Setting it does not fire SelectionChanged.
		/// </summary>
		public int[] Selection {
			get { return (int[])selection.Clone(); }
			set {
				selected = new HashSet<int>(value ?? new int[0]);
				selection = selected.OrderBy(i => i).ToArray();
				canvas.Invalidate();
			}
		}

		public bool IsSelected(int row) {
			return selected.Contains(row);
		}

		/// <summary>
		/// Rebuilds the points from the axis and colour values. When the colour values are new,
		/// the colour scale is set to span them.
		/// </summary>
		public void InitScatterPlotData() {
			data = new ThreeDPlotData(XValues, YValues, ZValues, ColorValues);
			properties = null;
			ScaleColors();
		}

		/// <summary>
		/// Sets the colour scale to span colour values it has not spanned yet, so that a range
		/// edited by the user stays until other colour values come.
		/// </summary>
		private void ScaleColors() {
			if (ColorValues == null || ColorValues == scaledColorValues || colorScale == null) {
				return;
			}
			double[] c = Enumerable.Range(0, ColorValues.Count).SelectMany(ColorValues.GetValues)
				.Where(v => !double.IsNaN(v) && !double.IsInfinity(v)).ToArray();
			colorScale.Min = !double.IsNaN(ColorMin) ? ColorMin : c.Length > 0 ? c.Min() : 0;
			colorScale.Max = !double.IsNaN(ColorMax) ? ColorMax : c.Length > 0 ? c.Max() : 1;
			scaledColorValues = ColorValues;
		}

		/// <summary>
		/// Forgets the point looks read so far, so that the next drawing reads them again.
		/// </summary>
		public void InvalidateData() {
			properties = null;
		}

		public void RefreshView() {
			canvas.Invalidate();
		}

		/// <summary>
		/// The rotation of the view, so that another plot can share it.
		/// </summary>
		public RotateTransform3D GetrRotateTransform(out AxisAngleRotation3D rotation1) {
			rotation1 = rotation;
			return transform;
		}

		/// <summary>
		/// Takes over a rotation, for example that of another plot; the view then turns with it.
		/// </summary>
		public void SetRotateTransform(AxisAngleRotation3D rotation1, RotateTransform3D transform1) {
			if (rotation != null) {
				rotation.Changed -= RotationChanged;
			}
			rotation = rotation1;
			transform = transform1 ?? new RotateTransform3D(rotation1);
			rotation.Changed += RotationChanged;
			canvas.Invalidate();
		}

		private void RotationChanged(object sender, EventArgs e) {
			canvas.Invalidate();
		}

		private static void AxisBounds(double[] values, double min, double max, double[] range, out double lo, out double hi) {
			if (range != null && range.Length >= 2) {
				lo = range[0];
				hi = range[1];
				return;
			}
			lo = !double.IsNaN(min) ? min : values.Length > 0 ? values.Min() : 0;
			hi = !double.IsNaN(max) ? max : values.Length > 0 ? values.Max() : 1;
		}

		private static double Scale(double v, double lo, double hi) {
			return hi > lo ? 2 * (v - lo) / (hi - lo) - 1 : 0;
		}

		private Point3D Project(double x, double y, double z) {
			return transform.Value.Transform(new Point3D(x, y, z));
		}

		private PointF ToScreen(Point3D p) {
			float s = 0.35f * Math.Min(canvas.Width, canvas.Height);
			return new PointF(canvas.Width / 2f + (float)p.X * s, canvas.Height / 2f - (float)p.Y * s);
		}

		private void Draw(Graphics g) {
			g.SmoothingMode = SmoothingMode.AntiAlias;
			using (var frame = new Pen(Color.Gray)) {
				g.DrawRectangle(frame, 0, 0, canvas.Width - 1, canvas.Height - 1);
			}
			DrawAxes(g);
			AxisBounds(data.X, XMin, XMax, XRange, out double x0, out double x1);
			AxisBounds(data.Y, YMin, YMax, YRange, out double y0, out double y1);
			AxisBounds(data.Z, ZMin, ZMax, ZRange, out double z0, out double z1);
			int n = data.Count;
			var depth = new double[n];
			screen = new PointF[n];
			for (int k = 0; k < n; k++) {
				Point3D p = Project(Scale(data.X[k], x0, x1), Scale(data.Y[k], y0, y1), Scale(data.Z[k], z0, z1));
				depth[k] = p.Z;
				screen[k] = ToScreen(p);
			}
			if (properties == null) {
				properties = new Symbol3DProperties[n];
				for (int k = 0; k < n; k++) {
					properties[k] = getPointProperties != null ? getPointProperties(data.Rows[k]) : new Symbol3DProperties(Color.Black, 4, 1);
				}
			}
			var graphics = new CGraphics(g);
			// Far points first, so that nearer ones are drawn over them.
			foreach (int k in Enumerable.Range(0, n).OrderBy(k => depth[k])) {
				Symbol3DProperties look = properties[k];
				Color color = IsSelected(data.Rows[k]) ? SelectionColor
					: ColorValues != null && colorScale != null && !double.IsNaN(data.ColorValues[k]) ? colorScale.GetColor(data.ColorValues[k])
					: look.Color;
				SymbolType type = look.Type >= 0 && look.Type < SymbolType.allSymbols.Length ? SymbolType.allSymbols[look.Type] : SymbolType.allSymbols[1];
				using (var pen = new Pen(color))
				using (var brush = new SolidBrush(color)) {
					type.Draw(look.Size, (int)screen[k].X, (int)screen[k].Y, graphics, pen, brush);
				}
			}
			using (var brush = new SolidBrush(SelectionColor)) {
				for (int k = 0; k < n; k++) {
					int row = data.Rows[k];
					if (IsSelected(row) && labels != null && row < labels.Length && !string.IsNullOrEmpty(labels[row])) {
						g.DrawString(labels[row], Font, brush, screen[k].X + 4, screen[k].Y - Font.Height);
					}
				}
			}
			if (dragging && IsSelecting) {
				using (var pen = new Pen(Color.DimGray) { DashStyle = DashStyle.Dash }) {
					g.DrawRectangle(pen, DragRectangle);
				}
			}
		}

		private void DrawAxes(Graphics g) {
			PointF origin = ToScreen(Project(-1, -1, -1));
			var ends = new[] { Project(1, -1, -1), Project(-1, 1, -1), Project(-1, -1, 1) };
			string[] names = { XLabel, YLabel, ZLabel };
			using (var pen = new Pen(Color.Black)) {
				for (int a = 0; a < 3; a++) {
					PointF end = ToScreen(ends[a]);
					g.DrawLine(pen, origin, end);
					g.DrawString(names[a] ?? "", Font, Brushes.Black, end);
				}
			}
			if (ColorValues != null && !string.IsNullOrEmpty(ColorLabel)) {
				g.DrawString("Color: " + ColorLabel, Font, Brushes.Black, 4, 4);
			}
		}

		private bool IsSelecting => selectButton.Checked || (ModifierKeys & Keys.Shift) != 0;

		private Rectangle DragRectangle => Rectangle.FromLTRB(Math.Min(dragStart.X, dragNow.X), Math.Min(dragStart.Y, dragNow.Y),
			Math.Max(dragStart.X, dragNow.X), Math.Max(dragStart.Y, dragNow.Y));

		private void CanvasMouseDown(object sender, MouseEventArgs e) {
			dragStart = dragNow = e.Location;
			dragging = e.Button == MouseButtons.Left;
		}

		private void CanvasMouseMove(object sender, MouseEventArgs e) {
			if (!dragging) {
				return;
			}
			if (!IsSelecting) {
				double dx = e.X - dragNow.X, dy = e.Y - dragNow.Y;
				if (dx != 0 || dy != 0) {
					// Turns about the screen axis across the drag: right turns about y, down about x.
					var turn = new Quaternion(new Vector3D(dy, dx, 0), 0.5 * Math.Sqrt(dx * dx + dy * dy));
					Quaternion q = turn * new Quaternion(rotation.Axis, rotation.Angle);
					rotation.Axis = q.Axis;
					rotation.Angle = q.Angle;
				}
			}
			dragNow = e.Location;
			canvas.Invalidate();
		}

		private void CanvasMouseUp(object sender, MouseEventArgs e) {
			if (!dragging) {
				return;
			}
			dragging = false;
			dragNow = e.Location;
			if (!IsSelecting) {
				return;
			}
			Rectangle r = DragRectangle;
			// The points as last drawn; data rebuilt since then is not drawn yet.
			int n = Math.Min(screen.Length, data.Count);
			var hits = new HashSet<int>();
			if (r.Width < 3 && r.Height < 3) {
				int nearest = -1;
				double best = 6 * 6;
				for (int k = 0; k < n; k++) {
					double d = Math.Pow(screen[k].X - e.X, 2) + Math.Pow(screen[k].Y - e.Y, 2);
					if (d <= best) {
						best = d;
						nearest = k;
					}
				}
				if (nearest >= 0) {
					hits.Add(data.Rows[nearest]);
				}
			} else {
				for (int k = 0; k < n; k++) {
					if (r.Contains(Point.Round(screen[k]))) {
						hits.Add(data.Rows[k]);
					}
				}
			}
			if ((ModifierKeys & Keys.Control) != 0) {
				hits.UnionWith(selected);
			}
			Selection = hits.ToArray();
			SelectionChanged?.Invoke(this, EventArgs.Empty);
		}

		/// <summary>
		/// A panel drawn through a back buffer, so that rotating does not flicker.
		/// </summary>
		private class PlotPanel : Panel {
			public PlotPanel() {
				DoubleBuffered = true;
				ResizeRedraw = true;
			}
		}
	}
}
