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
			Save(title, width, height, bitmap => control.DrawToBitmap(bitmap, new Rectangle(0, 0, width, height)));
		}

		/// <summary>
		/// Saves the part of the control that is shown.
		/// </summary>
		public static void PrintVisibleSize(Control control, string title) {
			Print(control, title, control.Width, control.Height);
		}

		/// <summary>
		/// Saves all of the control; of a scrollable view also the parts scrolled out of sight.
		/// </summary>
		public static void PrintFullSize(Control control, string title) {
			var scrollable = control as Scroll.CompoundScrollableControl;
			if (scrollable == null) {
				PrintVisibleSize(control, title);
				return;
			}
			Save(title, scrollable.FullWidth, scrollable.FullHeight, bitmap => {
				using (Graphics g = Graphics.FromImage(bitmap)) {
					g.Clear(Color.White);
					scrollable.PaintFull(new Graphic.CGraphics(g));
				}
			});
		}

		private static void Save(string title, int width, int height, System.Action<Bitmap> draw) {
			SaveFileDialog dialog = new SaveFileDialog {
				Title = title, FileName = title, Filter = "PNG image (*.png)|*.png|Bitmap (*.bmp)|*.bmp|JPEG image (*.jpg)|*.jpg"
			};
			if (dialog.ShowDialog() != DialogResult.OK) {
				return;
			}
			using (Bitmap bitmap = new Bitmap(width, height)) {
				draw(bitmap);
				ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Bmp, ImageFormat.Jpeg };
				bitmap.Save(dialog.FileName, formats[dialog.FilterIndex - 1]);
			}
		}
	}
}
