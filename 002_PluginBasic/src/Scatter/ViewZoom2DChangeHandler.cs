/*
 * Reports a 2D zoom change: two index ranges, a flag and the view size.
 */
namespace PluginBasic.Scatter {
    public delegate void ViewZoom2DChangeHandler(object source, int imin, int imax, int jmin, int jmax,
        bool relativeToVisibleAxis, int width, int height);
}
