// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System.Drawing.Drawing2D;

namespace BaseLib.Symbol {
	/// <summary>
	/// The dash styles a user can choose from, by index.
	/// </summary>
	public static class DashStyles {
		public static readonly DashStyle[] allStyles = { DashStyle.Solid, DashStyle.Dash, DashStyle.Dot, DashStyle.DashDot, DashStyle.DashDotDot };
		public static readonly string[] allNames = { "Solid", "Dash", "Dot", "Dash dot", "Dash dot dot" };

		/// <summary>
		/// The style at the index; indices out of range give solid lines.
		/// </summary>
		public static DashStyle DashStyleFromIndex(int index) {
			return index >= 0 && index < allStyles.Length ? allStyles[index] : DashStyle.Solid;
		}
	}
}
