/*
 * Two scatter plot enums: what the mouse does (zoom or select), and which points get labels (none,
 * the selected ones, or all).
 */
using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Forms.Integration;
using BaseLib.Symbol;
using Point=System.Windows.Point;

namespace PluginBasic.Scatter {
    internal enum ScatterPlotMouseMode {
        Zoom,
        Select
    }

    public enum ScatterPlotLabelMode {
        None,
        Selected,
        All
    }
}
