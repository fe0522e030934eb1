// Stand-in for the glyph helpers of the outside libraries: only the members this project calls.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace Utils.Util {
	public static class Chars {
		private const int maxCached = 5000;
		private static readonly Dictionary<(char, int, int, int, int), Image> cache = new Dictionary<(char, int, int, int, int), Image>();

		/// <summary>
		/// An image of width × height pixels on the background colour, filled by the letter in the
		/// foreground colour, stretched so that its outline touches all four edges (as letters of
		/// a sequence logo). Null when the image would have no pixels. Images are kept for the
		/// next call with the same arguments, so callers must not dispose them.
		/// </summary>
		public static Image GetImage(char c, int width, int height, Color foreColor, Color backColor) {
			if (width < 1 || height < 1) {
				return null;
			}
			var key = (c, width, height, foreColor.ToArgb(), backColor.ToArgb());
			lock (cache) {
				if (cache.TryGetValue(key, out Image cached)) {
					return cached;
				}
				Bitmap bitmap = new Bitmap(width, height);
				using (Graphics g = Graphics.FromImage(bitmap))
				using (GraphicsPath path = new GraphicsPath())
				using (SolidBrush brush = new SolidBrush(foreColor)) {
					g.Clear(backColor);
					g.SmoothingMode = SmoothingMode.AntiAlias;
					path.AddString(c.ToString(), FontFamily.GenericSansSerif, (int)FontStyle.Bold, 100, PointF.Empty,
						StringFormat.GenericTypographic);
					RectangleF bounds = path.GetBounds();
					if (bounds.Width > 0 && bounds.Height > 0) {
						using (Matrix matrix = new Matrix()) {
							matrix.Scale(width / bounds.Width, height / bounds.Height);
							matrix.Translate(-bounds.X, -bounds.Y);
							path.Transform(matrix);
						}
						g.FillPath(brush, path);
					}
				}
				// The cache is emptied, not its images disposed: a caller may still draw one.
				if (cache.Count >= maxCached) {
					cache.Clear();
				}
				cache[key] = bitmap;
				return bitmap;
			}
		}
	}
}
