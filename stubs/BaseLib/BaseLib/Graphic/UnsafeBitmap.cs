// Stand-in for the drawing layer of the outside libraries: only the members this project calls.
using System.Drawing;

namespace BaseLib.Graphic {
	/// <summary>
	/// A bitmap for drawing many small rectangles fast: between LockBitmap and UnlockBitmap the
	/// rectangles are drawn on it.
	/// </summary>
	public class UnsafeBitmap {
		private Graphics graphics;

		public UnsafeBitmap(int width, int height) {
			Bitmap = new Bitmap(width, height);
		}

		public Bitmap Bitmap { get; }

		public void LockBitmap() {
			graphics = Graphics.FromImage(Bitmap);
		}

		public void FillRectangle(Color color, int x, int y, int width, int height) {
			using (SolidBrush brush = new SolidBrush(color)) {
				graphics.FillRectangle(brush, x, y, width, height);
			}
		}

		public void UnlockBitmap() {
			graphics.Dispose();
			graphics = null;
		}
	}
}
