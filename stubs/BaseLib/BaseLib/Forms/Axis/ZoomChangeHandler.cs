// Stand-in for the axis views of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Axis {
	/// <summary>
	/// The range an axis shows has changed to min..max.
	/// </summary>
	public delegate void ZoomChangeHandler(object source, double min, double max);
}
