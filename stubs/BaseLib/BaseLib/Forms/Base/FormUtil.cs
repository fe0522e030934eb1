// Stand-in for the WinForms helpers of the outside libraries: only the members this project calls.
using System.Drawing;

namespace BaseLib.Forms.Base {
	public static class FormUtil {
		private static readonly Color[] predefinedColors = {
			Color.Blue, Color.Red, Color.Green, Color.Orange, Color.Purple, Color.Brown, Color.Magenta, Color.DarkCyan,
			Color.Olive, Color.Navy, Color.Maroon, Color.Teal, Color.Gold, Color.SlateGray, Color.DeepPink, Color.LimeGreen
		};

		/// <summary>
		/// A colour for the index from a fixed palette that repeats; negative indices count too.
		/// </summary>
		public static Color GetPredefinedColor(this int index) {
			int n = predefinedColors.Length;
			return predefinedColors[((index % n) + n) % n];
		}
	}
}
