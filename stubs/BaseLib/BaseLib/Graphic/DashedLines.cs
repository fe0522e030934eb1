// Stand-in for the drawing layer of the outside libraries: a helper of the stand-ins, not called by the project.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BaseLib.Graphic {
	/// <summary>
	/// Draws a line through many points with one dash pattern along its whole length. IGraphics
	/// draws single segments only, and a dashed pen starts its pattern anew with each segment,
	/// so a curve made of pixel-long segments would look solid; here the "on" pieces are drawn
	/// with a solid pen instead. The patterns are those of System.Drawing, in units of the
	/// line width.
	/// </summary>
	internal static class DashedLines {
		internal static float[] Pattern(DashStyle style) {
			switch (style) {
				case DashStyle.Dash:
					return new float[] { 3, 1 };
				case DashStyle.Dot:
					return new float[] { 1, 1 };
				case DashStyle.DashDot:
					return new float[] { 3, 1, 1, 1 };
				case DashStyle.DashDotDot:
					return new float[] { 3, 1, 1, 1, 1, 1 };
				default:
					return null;
			}
		}

		/// <summary>
		/// Draws the open line through the points; a width below 1 draws nothing.
		/// </summary>
		internal static void DrawPolyline(IGraphics g, Color color, int width, DashStyle style, IList<PointF> points) {
			if (width < 1 || points.Count < 2) {
				return;
			}
			float[] pattern = Pattern(style);
			using (Pen pen = new Pen(color, width)) {
				if (pattern == null) {
					for (int i = 1; i < points.Count; i++) {
						g.DrawLine(pen, points[i - 1].X, points[i - 1].Y, points[i].X, points[i].Y);
					}
					return;
				}
				int k = 0;
				float left = pattern[0] * width;
				for (int i = 1; i < points.Count; i++) {
					PointF p = points[i - 1];
					PointF q = points[i];
					float dx = q.X - p.X;
					float dy = q.Y - p.Y;
					float length = (float)Math.Sqrt(dx * dx + dy * dy);
					if (length <= 0) {
						continue;
					}
					float t0 = 0;
					while (length - t0 > left) {
						float t1 = t0 + left;
						if (k % 2 == 0) {
							g.DrawLine(pen, p.X + dx * t0 / length, p.Y + dy * t0 / length, p.X + dx * t1 / length, p.Y + dy * t1 / length);
						}
						t0 = t1;
						k = (k + 1) % pattern.Length;
						left = pattern[k] * width;
					}
					if (k % 2 == 0) {
						g.DrawLine(pen, p.X + dx * t0 / length, p.Y + dy * t0 / length, q.X, q.Y);
					}
					left -= length - t0;
				}
			}
		}
	}
}
