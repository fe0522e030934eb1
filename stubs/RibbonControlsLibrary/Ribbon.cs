// Stand-in for the ribbon control library: each class is the same-named ribbon class of .NET.
namespace Microsoft.Windows.Controls.Ribbon {
	public class RibbonWindow : System.Windows.Controls.Ribbon.RibbonWindow { }
	public class Ribbon : System.Windows.Controls.Ribbon.Ribbon { }
	public class RibbonQuickAccessToolBar : System.Windows.Controls.Ribbon.RibbonQuickAccessToolBar { }
	public class RibbonApplicationMenu : System.Windows.Controls.Ribbon.RibbonApplicationMenu { }
	public class RibbonApplicationMenuItem : System.Windows.Controls.Ribbon.RibbonApplicationMenuItem { }
	public class RibbonTab : System.Windows.Controls.Ribbon.RibbonTab { }
	public class RibbonGroup : System.Windows.Controls.Ribbon.RibbonGroup { }
	public class RibbonButton : System.Windows.Controls.Ribbon.RibbonButton { }
	public class RibbonMenuButton : System.Windows.Controls.Ribbon.RibbonMenuButton { }
	public class RibbonMenuItem : System.Windows.Controls.Ribbon.RibbonMenuItem { }
}
