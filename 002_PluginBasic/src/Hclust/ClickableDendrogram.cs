using System.Drawing;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Forms;
using MessageBox = System.Windows.MessageBox;
using Point = System.Drawing.Point;
using UserControl = System.Windows.Controls.UserControl;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Callback carrying cluster arrays, their sizes and the selected index.
    /// </summary>
    public delegate void ClusterUpdate(int[] clusters, int[] sizes, int selectedIndex);
}
