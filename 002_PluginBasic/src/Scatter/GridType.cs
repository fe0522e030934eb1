/*
 * Three grid settings for a plot: no grid, major lines only, or all lines.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms.Integration;
using BaseLib.Util;
using MouseEventArgs=System.Windows.Input.MouseEventArgs;

namespace PluginBasic.Scatter {
    public enum GridType {
        None,
        Major,
        All
    }
}
