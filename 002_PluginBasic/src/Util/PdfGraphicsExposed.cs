namespace PluginBasic.Util {
	/// <summary>
	/// The PDF drawing surface under the name the plug-in's views use; it is the framework's own,
	/// drawing on one page of width × height points that is written to the file on Dispose.
	/// </summary>
	public class PdfGraphicsExposed : BaseLib.Graphic.PdfGraphicsExposed {
		public PdfGraphicsExposed(string fileName, int width, int height) : base(fileName, width, height) {
		}
	}
}
