// Stand-in for the WinForms helpers of the outside libraries: only the members this project calls.
namespace BaseLib.Forms {
	/// <summary>
	/// Column widths that tables share.
	/// </summary>
	public static class GuiConstants {
		public const int StringColExpandableWidth = 150;
		public const int IntColWidth = 60;
	}
}
