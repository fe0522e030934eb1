// Stand-in for the drawing layer of the outside libraries: only the members this project calls.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BaseLib.Graphic {
	/// <summary>
	/// Drawing on a System.Drawing surface: the screen or a bitmap.
	/// </summary>
	public class CGraphics : IGraphics {
		private readonly Graphics g;

		public CGraphics(Graphics g) {
			this.g = g;
		}

		public SmoothingMode SmoothingMode {
			get { return g.SmoothingMode; }
			set { g.SmoothingMode = value; }
		}

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => g.DrawLine(pen, x1, y1, x2, y2);
		public void DrawRectangle(Pen pen, float x, float y, float width, float height) => g.DrawRectangle(pen, x, y, width, height);
		public void FillRectangle(Brush brush, float x, float y, float width, float height) => g.FillRectangle(brush, x, y, width, height);
		public void DrawEllipse(Pen pen, float x, float y, float width, float height) => g.DrawEllipse(pen, x, y, width, height);
		public void FillEllipse(Brush brush, float x, float y, float width, float height) => g.FillEllipse(brush, x, y, width, height);
		public void DrawPolygon(Pen pen, PointF[] points) => g.DrawPolygon(pen, points);
		public void FillPolygon(Brush brush, PointF[] points) => g.FillPolygon(brush, points);
		public void DrawString(string s, Font font, Brush brush, float x, float y) => g.DrawString(s, font, brush, x, y);
		public void DrawString(string s, Font font, Brush brush, Point point, StringFormat format) => g.DrawString(s, font, brush, point, format);
		public SizeF MeasureString(string s, Font font) => g.MeasureString(s, font);
		public void DrawImageUnscaled(Image image, int x, int y) => g.DrawImageUnscaled(image, x, y);
		public void DrawImage(Image image, int x, int y, int width, int height) => g.DrawImage(image, x, y, width, height);
		public void SetClippingMask(int width, int height, int x, int y) => g.SetClip(new Rectangle(x, y, width, height));
		public void TranslateTransform(float dx, float dy) => g.TranslateTransform(dx, dy);
		public void RotateTransform(float angle) => g.RotateTransform(angle);
		public void ResetTransform() => g.ResetTransform();
	}
}
