/*
 * Draws each profile as a polyline across the columns, with rotated column names above it and a
 * blank row header. Y is scaled between the values given to SetMinMax. On screen, the main and
 * column views are rendered once into cached bitmaps and reused. Any other IGraphics is treated as
 * vector output and drawn directly. SetData, SetSelection, colour changes and resizing discard the
 * caches so the next paint rebuilds them. The visible column range is fixed by the first SetData
 * call.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using BaseLib.Forms.Colors;
using BaseLib.Forms.Scroll;
using BaseLib.Graphic;
using BaseLib.Util;

namespace PluginBasic.Hclust
{
	public class ClusterProfilePlot: CompoundScrollableControl
	{
		private Color selectionColor = Color.Blue;

		private string[] columnNames;

		private int columnCount = -1;
		private int startColumn = -1;
		private int endColumn = -1;

		private Color[] columnColors;

		private Bitmap columnViewBuffer;
		private Bitmap mainViewBuffer;

		private float[][] profiles;
		private Color[] colors;
		private float[] dist;
		private float min, max;
		private bool[] selection;
		private bool colorByDistance;

		public bool ColorByDistance
		{
			private get { return colorByDistance; }
			set { colorByDistance = value; }
		}

		private ColorScale colorScale;

		public ColorScale ColorScale
		{
			private get { return colorScale; }
			set { colorScale = value; }
		}

		private double HorizFactor
		{
			// This is the share of columns in the visible range. With the full range set by
			// SetData it is 1.
			get { return columnCount==-1 ? 1 : (endColumn-startColumn)/(double)columnCount; }
		}

		/// <summary>
		/// Total width of the scrollable plot
		/// </summary>
		public override int TotalWidth
		{
			// For example, with a Width of 395 and a RowHeaderWidth of 60, this gives (395 - 60 -
			// 18) * 1 = 317.
			get { return (int) Math.Round((Width - RowHeaderWidth - 18) * HorizFactor); }
		}

		/// <summary>
		/// Total height of the scrollable plot
		/// </summary>
		public override int TotalHeight
		{
			get { return (int) Math.Round(1.0 * (Height - ColumnHeaderHeight - 18)); }
		}

		public Color SelectionColor
		{
			get { return selectionColor; }
			set
			{
				selectionColor = value;
				// The cached main view shows the selected profiles in the old colour.
				InvalidateBackgroundImages();
				Invalidate(true);
			}
		}

		/// <summary>
		/// Paints the main view of the profile plot
		/// </summary>
		/// <seealso cref="CompoundScrollableControl.OnPaintMainView"/>
		protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height)
		{
			if (width <= 0 || height <= 0) return;

			// Only CGraphics gets the cached bitmap. Any other target is drawn as vector shapes,
			// so the export keeps its lines.
			bool isMetafile = !(g is CGraphics);

			if (isMetafile) CreateMainViewVector(g, x, y, width, height); else
			{
				// The bitmap is built lazily at the current size and reused until
				// InvalidateBackgroundImages clears it.
				if (mainViewBuffer == null) CreateMainViewBitmap(x, y, width, height);
				g.DrawImageUnscaled(mainViewBuffer, 0, 0);
			}
		}

		protected override void OnPaintRowHeaderView(IGraphics g, int y, int height)
		{
			if (height <= 0) return;

			Brush b = new SolidBrush(Color.White);
			g.FillRectangle(b, 0, 0, RowHeaderWidth, height);
		}

		protected override void OnPaintColumnHeaderView(IGraphics g, int x, int width)
		{
			if (width <= 0) return;

			bool isMetafile = !(g is CGraphics);

			if (isMetafile) CreateColumnView(g, x, width); else
			{
				if (columnViewBuffer == null) CreateColumnViewBitmap(x, width);
				g.DrawImageUnscaled(columnViewBuffer, 0, 0);
			}
		}

		public void CreateMainViewBitmap(int x, int y, int width, int height)
		{
			if (mainViewBuffer != null) mainViewBuffer.Dispose();
			mainViewBuffer = new Bitmap(width, height);
			Graphics bufferGraphics = Graphics.FromImage(mainViewBuffer);
			bufferGraphics.SmoothingMode = SmoothingMode.AntiAlias;
			CGraphics g = new CGraphics(bufferGraphics);
			Brush b = new SolidBrush(Color.White);
			g.FillRectangle(b, 0, 0, width, height);
			PaintGridLines(g, width, height);
			PaintProfiles(g, width);
			bufferGraphics.SmoothingMode = SmoothingMode.Default;
			bufferGraphics.Dispose();
		}

		public void CreateMainViewVector(IGraphics g, int x, int y, int width, int height)
		{
			Brush b = new SolidBrush(Color.White);
			g.FillRectangle(b, 0, 0, width, height);
			PaintGridLines(g, width, height);
			PaintProfiles(g, width);
		}

		private void PaintProfile(IGraphics g, float p1, float p2, int x1, int x2, Pen p)
		{
			int y1, y2;
			if (!float.IsNaN(p1) && !float.IsNaN(p2))
			{
				y1 = ToView(p1);
				y2 = ToView(p2);
				g.DrawLine(p, x1, y1, x2, y2);
			}
			else
			{
				// When one end is missing, a short stub is drawn from the present end instead. For
				// x1 = 0 and x2 = 40 the stub is min(8, 19) = 8 pixels. If both ends are NaN,
				// nothing is drawn.
				var d = Math.Min(8, (x2-x1)/2-1);
				if (!float.IsNaN(p1))
				{
					y1 = ToView(p1);
					g.DrawLine(p, x1, y1, x1+d, y1);
				}
				else if (!float.IsNaN(p2))
				{
					y2 = ToView(p2);
					g.DrawLine(p, x2-d, y2, x2, y2);
				}
			}
		}

		private int ToView(float p)
		{
			// Maps min to the bottom of the plot area and max to its top. With an area height of
			// 200, min 0 and max 10, a value of 2.5 lands at 200 - 50 = 150.
			return (int) (Height - ColumnHeaderHeight - 18 - (p - min)/(max - min)*(Height - ColumnHeaderHeight - 18));
		}

		private void PaintProfile(IGraphics g, int width, IList<float> profile, Color color)
		{
			Pen p = new Pen(color);
			double f = width/(double) (endColumn - startColumn);
			for (var i = 0; i < profile.Count - 1; i++)
			{
				// Points sit at column centres. With a width of 300 and 10 visible columns, f =
				// 30, so column 0 is at 15 and column 1 is at 45.
				var x1 = (int) ((i - startColumn + 0.5)*f);
				var x2 = (int) ((i + 1 - startColumn + 0.5) * f);
				PaintProfile(g, profile[i], profile[i + 1], x1, x2, p);
			}
			p.Dispose();
		}

		private void PaintProfiles(IGraphics g, int width)
		{
			if (profiles == null) return;
			if (ColorByDistance)
			{
				// The order is walked from its last entry back to its first, so profiles later in
				// it are drawn first and the earlier ones end up on top.
				var order = ArrayUtils.Order(dist);
				for (var i = 0; i < profiles.Length; i++)
				{
					var i1 = order[order.Length - 1 - i];
					var color = ColorScale.GetColor(dist[i1]);
					PaintProfile(g, width, profiles[i1], color);
				}
			}
			else
			{
				for (var i = 0; i < profiles.Length; i++)
				{
					PaintProfile(g, width, profiles[i], colors[i]);
				}
			}

			// Selected profiles are drawn last, so they sit over every other line in the selection
			// colour.
			if (selection != null)
			{
				for (var i = 0; i < profiles.Length; i++)
				{
					if (selection[i])
					{
						PaintProfile(g, width, profiles[i], selectionColor);
					}
				}
			}

		}

		private void PaintGridLines(IGraphics g, int width, int height)
		{
			Pen gridpen = Pens.LightGray;

			if (columnCount == -1) return;
			// This uses the same size threshold as PaintColumnNames. With a width of 300 and 10
			// columns the size is 27, capped to 10, and the lines are drawn. With a width of 40
			// the size is 1 and the lines are skipped.
			var size = (int) Math.Round(width/(double) (endColumn - startColumn)) - 3;
			size = Math.Min(size, 10);
			if (size < 2) return;
			var f = width/(double) (endColumn - startColumn);

			for (var i = startColumn; i < endColumn; i++)
			{
				var x = (int) ((i - startColumn + 0.5)*f);
				g.DrawLine(gridpen, x, 0, x, height);
			}
		}

		public void CreateColumnViewBitmap(int x, int width)
		{
			if (columnViewBuffer != null) columnViewBuffer.Dispose();
			columnViewBuffer = new Bitmap(width, ColumnHeaderHeight);
			Graphics bufferGraphics = Graphics.FromImage(columnViewBuffer);
			CreateColumnView(new CGraphics(bufferGraphics), x, width);
			bufferGraphics.Dispose();
		}

		public void CreateColumnView(IGraphics g, int x, int width)
		{
			Brush b = new SolidBrush(Color.White);
			g.FillRectangle(b, 0, 0, width, ColumnHeaderHeight);
			g.SmoothingMode = SmoothingMode.AntiAlias;
			PaintColumnNames(g, width);
			g.SmoothingMode = SmoothingMode.Default;
		}

		private void PaintColumnNames(IGraphics g, int width)
		{
			if (columnCount == -1) return;
			var size = (int) Math.Round(width/(double) (endColumn - startColumn)) - 3;
			size = Math.Min(size, 10);
			if (size < 2) return;
			var f = new StringFormat(StringFormatFlags.DirectionVertical);
			var font = new Font("Arial", size, FontStyle.Regular);
			var hf = width/(double) (endColumn - startColumn);
			for (var i = startColumn; i < endColumn; i++)
			{
				// Shifts the rotated text left by part of the font height so that it sits roughly
				// centred on the column's line.
				var x = (int) ((i - startColumn + 0.5)*hf) - (int) (0.6f*font.Height);
				var t = columnNames[i];
				// When set, columnColors needs an entry for each column index drawn.
				Brush c = columnColors != null ? new SolidBrush(columnColors[i]) : Brushes.Black;
				g.DrawString(t, font, c, new Point(x, 0), f);
				if (columnColors != null) c.Dispose();
			}
			font.Dispose();
			f.Dispose();
		}

		/// <summary>
		/// Dropping both buffers makes the next paint rebuild them from the current data, colours
		/// and size.
		/// </summary>
		public override void InvalidateBackgroundImages()
		{
			if (columnViewBuffer != null)
			{
				columnViewBuffer.Dispose();
				columnViewBuffer = null;
			}
			if (mainViewBuffer != null)
			{
				mainViewBuffer.Dispose();
				mainViewBuffer = null;
			}
		}

		protected override void OnResize(EventArgs e)
		{
			// The caches are cleared before base.OnResize, so any repaint it triggers builds
			// bitmaps at the new size.
			InvalidateBackgroundImages();
			base.OnResize(e);
		}

		public void SetData(string[] names, Color[] columnColors, float[][] profiles, Color[] colors, float[] dist)
		{
			// Only the first call sets the column range. Later calls keep it, so later names
			// arrays must still cover every index up to endColumn.
			if (columnCount == -1)
			{
				columnCount = names.Length;
				startColumn = 0;
				endColumn = names.Length;
			}
			columnNames = names;
			this.columnColors = columnColors;
			this.profiles = profiles;
			// Each new data set starts with nothing selected, and the array has one flag per
			// profile.
			selection = new bool[profiles.Length];
			this.colors = colors;
			this.dist = dist;

			InvalidateBackgroundImages();
			Invalidate(true);
		}

		public void SetMinMax(float min, float max)
		{
			this.min = min;
			this.max = max;
		}

		public void SetSelection(int[] sel)
		{
			if (selection == null) return;
			// Sorts the caller's array in place so that BinarySearch can test membership. Indices
			// outside the profile range match no flag and are ignored.
			Array.Sort(sel);
			for (var i = 0; i < selection.Length; i++)
			{
				selection[i] = Array.BinarySearch(sel, i)>=0;
			}
			// Only the main view is rebuilt, because the column header does not depend on the
			// selection.
			if (mainViewBuffer != null) mainViewBuffer.Dispose();
			mainViewBuffer = null;
			Invalidate(true);
		}
	}
}
