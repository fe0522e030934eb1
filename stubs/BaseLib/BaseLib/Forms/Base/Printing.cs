// Stand-in for the export of graphics of the outside libraries: only the members this project calls.
using System.Drawing;
using System.Drawing.Imaging;
using System.Windows.Forms;

namespace BaseLib.Forms.Base {
	public static class Printing {
		/// <summary>
		/// Draws the control at the given size and saves the picture to a file the user picks.
		/// </summary>
		public static void Print(Control control, string title, int width, int height) {
			SaveFileDialog dialog = new SaveFileDialog {
				Title = title, FileName = title, Filter = "PNG image (*.png)|*.png|Bitmap (*.bmp)|*.bmp|JPEG image (*.jpg)|*.jpg"
			};
			if (dialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			using (Bitmap bitmap = new Bitmap(width, height)) {
				control.DrawToBitmap(bitmap, new Rectangle(0, 0, width, height));
				ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg };
				bitmap.Save(dialog.FileName, formats[dialog.FilterIndex - 1]);
			}
		}
	}
}
