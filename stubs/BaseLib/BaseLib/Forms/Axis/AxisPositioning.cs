// Stand-in for the axis views of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Axis {
	/// <summary>
	/// The side of the plot the axis stands on; its ticks and numbers point away from the plot.
	/// </summary>
	public enum AxisPositioning {
		Left,
		Top,
		Right,
		Bottom
	}
}
