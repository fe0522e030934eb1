// Stand-in for the drawing layer of the outside libraries: only the members this project calls.
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BaseLib.Graphic {
	/// <summary>
	/// What views draw on: the screen through CGraphics, or a vector file.
	/// </summary>
	public interface IGraphics {
		SmoothingMode SmoothingMode { get; set; }
		void DrawLine(Pen pen, float x1, float y1, float x2, float y2);
		void DrawRectangle(Pen pen, float x, float y, float width, float height);
		void FillRectangle(Brush brush, float x, float y, float width, float height);
		void DrawEllipse(Pen pen, float x, float y, float width, float height);
		void FillEllipse(Brush brush, float x, float y, float width, float height);
		void DrawPolygon(Pen pen, PointF[] points);
		void FillPolygon(Brush brush, PointF[] points);
		void DrawString(string s, Font font, Brush brush, float x, float y);
		void DrawString(string s, Font font, Brush brush, Point point, StringFormat format);
		SizeF MeasureString(string s, Font font);
		void DrawImageUnscaled(Image image, int x, int y);
		void DrawImage(Image image, int x, int y, int width, int height);
		/// <summary>
		/// Limits the drawing to the rectangle of the given size at (x, y).
		/// </summary>
		void SetClippingMask(int width, int height, int x, int y);
		void TranslateTransform(float dx, float dy);
		void RotateTransform(float angle);
		void ResetTransform();
	}
}
