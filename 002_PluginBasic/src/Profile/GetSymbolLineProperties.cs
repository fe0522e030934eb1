/*
 * A delegate that returns the symbol and line properties to draw the item at index with.
 */
using System.Drawing;
using BaseLib.Param;
using BaseLib.Util;
using FormsWindow=System.Windows.Window;
using MessageBox=System.Windows.MessageBox;
using MessageBoxButton=System.Windows.MessageBoxButton;
using Point=System.Windows.Point;

namespace PluginBasic.Profile {
    public delegate BaseLib.Symbol.SymbolLineProperties GetSymbolLineProperties(int index);
}
