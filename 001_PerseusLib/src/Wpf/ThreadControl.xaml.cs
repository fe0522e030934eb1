using System.Windows.Controls;
using System.Windows;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusLib.Workflow;

namespace PerseusLib.Wpf
{
	/// <summary>
	/// Interaction logic for ThreadControl.xaml
	/// </summary>
	public partial class ThreadControl : System.Windows.Controls.UserControl
	{
		
		public ThreadControl()
		{
			InitializeComponent();
			ThreadTableView.TableModel = CreateThreadTableModel();
		}

		private ITableModel CreateThreadTableModel()
		{
			return null;
		}

		/// <summary>
		/// Starts the given node directly, so pnode must not be null.
		/// </summary>
		public void Run(ActivityNode pnode)
		{
			pnode.Start();
		}
	}
}
