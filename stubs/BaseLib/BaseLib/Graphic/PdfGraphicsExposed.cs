// Stand-in for the PDF drawing layer of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace BaseLib.Graphic {
	/// <summary>
	/// Draws on one page of a PDF file of width × height points, one point for each pixel of the
	/// view that draws; the file is written when the object is disposed. PDFsharp (MIT) writes it.
	/// </summary>
	public class PdfGraphicsExposed : IGraphics, IDisposable {
		private readonly string fileName;
		private readonly PdfDocument document;
		private readonly XGraphics gfx;
		/// <summary>
		/// The encoded images stay readable until the file is written.
		/// </summary>
		private readonly List<MemoryStream> imageStreams = new List<MemoryStream>();
		/// <summary>
		/// The state before the current clipping mask, so that a new mask replaces it.
		/// </summary>
		private XGraphicsState clipState;

		static PdfGraphicsExposed() {
			if (Environment.OSVersion.Platform == PlatformID.Win32NT) {
				GlobalFontSettings.UseWindowsFontsUnderWindows = true;
			}
		}

		public PdfGraphicsExposed(string fileName, int width, int height) {
			this.fileName = fileName;
			document = new PdfDocument();
			PdfPage page = document.AddPage();
			page.Width = XUnit.FromPoint(Math.Max(1, width));
			page.Height = XUnit.FromPoint(Math.Max(1, height));
			gfx = XGraphics.FromPdfPage(page);
		}

		/// <summary>
		/// Kept for the callers; PDF viewers smooth on their own.
		/// </summary>
		public SmoothingMode SmoothingMode { get; set; }

		public void DrawLine(Pen pen, float x1, float y1, float x2, float y2) => gfx.DrawLine(ToXPen(pen), x1, y1, x2, y2);
		public void DrawRectangle(Pen pen, float x, float y, float width, float height) => gfx.DrawRectangle(ToXPen(pen), x, y, width, height);
		public void FillRectangle(Brush brush, float x, float y, float width, float height) => gfx.DrawRectangle(ToXBrush(brush), x, y, width, height);
		public void DrawEllipse(Pen pen, float x, float y, float width, float height) => gfx.DrawEllipse(ToXPen(pen), x, y, width, height);
		public void FillEllipse(Brush brush, float x, float y, float width, float height) => gfx.DrawEllipse(ToXBrush(brush), x, y, width, height);
		public void DrawPolygon(Pen pen, PointF[] points) => gfx.DrawPolygon(ToXPen(pen), ToXPoints(points));
		public void FillPolygon(Brush brush, PointF[] points) => gfx.DrawPolygon(ToXBrush(brush), ToXPoints(points), XFillMode.Alternate);

		/// <summary>
		/// The text's top left corner is at (x, y), as on the screen.
		/// </summary>
		public void DrawString(string s, Font font, Brush brush, float x, float y) {
			gfx.DrawString(s, ToXFont(font), ToXBrush(brush), x, y, XStringFormats.TopLeft);
		}

		/// <summary>
		/// The format's alignments place the text left of, centred on or right of the point, and
		/// below, centred on or above it.
		/// </summary>
		public void DrawString(string s, Font font, Brush brush, Point point, StringFormat format) {
			XFont xfont = ToXFont(font);
			XSize size = gfx.MeasureString(s, xfont);
			double x = point.X - Offset(format.Alignment) * size.Width;
			double y = point.Y - Offset(format.LineAlignment) * size.Height;
			gfx.DrawString(s, xfont, ToXBrush(brush), x, y, XStringFormats.TopLeft);
		}

		public SizeF MeasureString(string s, Font font) {
			XSize size = gfx.MeasureString(s, ToXFont(font));
			return new SizeF((float)size.Width, (float)size.Height);
		}

		public void DrawImageUnscaled(Image image, int x, int y) => DrawImage(image, x, y, image.Width, image.Height);
		public void DrawImage(Image image, int x, int y, int width, int height) => gfx.DrawImage(ToXImage(image), x, y, width, height);

		/// <summary>
		/// Replaces the clipping mask before, as on the screen; the transformation stays.
		/// </summary>
		public void SetClippingMask(int width, int height, int x, int y) {
			XMatrix transform = gfx.Transform;
			if (clipState != null) {
				gfx.Restore(clipState);
			}
			clipState = gfx.Save();
			SetTransform(transform);
			gfx.IntersectClip(new XRect(x, y, width, height));
		}

		public void TranslateTransform(float dx, float dy) => gfx.TranslateTransform(dx, dy);
		public void RotateTransform(float angle) => gfx.RotateTransform(angle);
		public void ResetTransform() => SetTransform(XMatrix.Identity);

		/// <summary>
		/// Writes the file.
		/// </summary>
		public void Dispose() {
			gfx.Dispose();
			document.Save(fileName);
			document.Dispose();
			foreach (MemoryStream stream in imageStreams) {
				stream.Dispose();
			}
			imageStreams.Clear();
		}

		private void SetTransform(XMatrix transform) {
			XMatrix inverse = gfx.Transform;
			inverse.Invert();
			gfx.MultiplyTransform(inverse);
			gfx.MultiplyTransform(transform);
		}

		private static double Offset(StringAlignment alignment) {
			return alignment == StringAlignment.Center ? 0.5 : alignment == StringAlignment.Far ? 1 : 0;
		}

		private static XColor ToXColor(Color c) => XColor.FromArgb(c.A, c.R, c.G, c.B);

		private static XPen ToXPen(Pen pen) {
			XPen xpen = new XPen(ToXColor(pen.Color), pen.Width);
			if (pen.DashStyle != DashStyle.Custom) {
				xpen.DashStyle = (XDashStyle)(int)pen.DashStyle;
			}
			return xpen;
		}

		/// <summary>
		/// Solid brushes keep their colour; any other brush paints black.
		/// </summary>
		private static XBrush ToXBrush(Brush brush) {
			SolidBrush solid = brush as SolidBrush;
			return new XSolidBrush(ToXColor(solid != null ? solid.Color : Color.Black));
		}

		/// <summary>
		/// The em size in pixels of a screen of 96 dots per inch, as the views measure it. Fonts are
		/// taken from Windows' font folder; a family PDFsharp does not know there becomes Arial.
		/// </summary>
		private static XFont ToXFont(Font font) {
			double size = font.SizeInPoints * 96 / 72;
			XFontStyleEx style = (XFontStyleEx)(int)font.Style;
			try {
				return new XFont(font.FontFamily.Name, size, style);
			} catch (InvalidOperationException) {
				return new XFont("Arial", size, style);
			}
		}

		private static XPoint[] ToXPoints(PointF[] points) {
			XPoint[] result = new XPoint[points.Length];
			for (int i = 0; i < points.Length; i++) {
				result[i] = new XPoint(points[i].X, points[i].Y);
			}
			return result;
		}

		private XImage ToXImage(Image image) {
			MemoryStream stream = new MemoryStream();
			image.Save(stream, ImageFormat.Png);
			stream.Position = 0;
			imageStreams.Add(stream);
			return XImage.FromStream(stream);
		}
	}
}
