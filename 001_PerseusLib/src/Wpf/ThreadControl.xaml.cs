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
		private DataTable2 threadTable;

		public ThreadControl()
		{
			InitializeComponent();
			ThreadTableView.TableModel = CreateThreadTableModel();
		}

		/// <summary>
		/// One row per activity started here, with its name and kind.
		/// </summary>
		private ITableModel CreateThreadTableModel()
		{
			threadTable = new DataTable2("Threads", "");
			threadTable.AddColumn("Activity", 200, ColumnType.String);
			threadTable.AddColumn("Type", 100, ColumnType.String);
			return threadTable;
		}

		/// <summary>
		/// Starts the given node directly, so pnode must not be null.
		/// </summary>
		public void Run(ActivityNode pnode)
		{
			pnode.Start();
			DataRow2 row = threadTable.NewRow();
			row["Activity"] = pnode.name;
			row["Type"] = pnode.TypeName;
			threadTable.AddRow(row);
			ThreadTableView.Invalidate(true);
		}
	}
}
