// Stand-in for the WPF helpers of the outside libraries: only the members this project calls.
using System.IO;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BaseLib.Wpf {
	public static class WpfUtils {
		/// <summary>
		/// The bitmap as a WPF image; null gives null.
		/// </summary>
		public static BitmapSource LoadBitmap(System.Drawing.Bitmap bitmap) {
			if (bitmap == null) {
				return null;
			}
			MemoryStream stream = new MemoryStream();
			bitmap.Save(stream, System.Drawing.Imaging.ImageFormat.Png);
			stream.Position = 0;
			BitmapImage image = new BitmapImage();
			image.BeginInit();
			image.CacheOption = BitmapCacheOption.OnLoad;
			image.StreamSource = stream;
			image.EndInit();
			image.Freeze();
			return image;
		}

		// The library's own icons are blank squares in this stand-in.
		public static ImageSource GetHelpBitmap() => Blank();
		public static ImageSource GetMinMaxRibbonBitmap() => Blank();
		public static ImageSource GetSaveBitmap() => Blank();
		public static ImageSource GetSaveAsBitmap() => Blank();
		public static ImageSource GetPdfBitmap() => Blank();
		public static ImageSource GetExitBitmap() => Blank();
		public static ImageSource GetOpenBitmap() => Blank();
		public static ImageSource GetNewBitmap() => Blank();
		public static ImageSource GetNewWindowBitmap() => Blank();

		private static ImageSource Blank() {
			return BitmapSource.Create(16, 16, 96, 96, PixelFormats.Bgra32, null, new byte[16 * 16 * 4], 16 * 4);
		}
	}
}
