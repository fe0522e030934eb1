/*
 * Lets the user pick which data nodes feed a multi-input processing step, with one table row per
 * input, and passes the chosen node names to the main window. Init must run before the window is
 * shown. It stores the processing, the data type and the main window, then builds the table that
 * the button handlers and SetInput later edit in place. Closing only hides the window, so the same
 * instance is reused. OK stays disabled while any row lacks data, and Add and Remove keep the row
 * count between the processing's minimum and maximum inputs.
 */
using BaseLib.Forms.Table;
using BaseLib.Wpf;
using PerseusApi.Generic;
using PerseusLib.Workflow;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace PerseusLib.Wpf;

public partial class MultiProcessingInputWindow : Window
{
	private PerseusMainWindow mainForm;

	private IMultiProcessing processing;

	private DataType2 type;

	private DataTable2 table;

	public bool Ok { get; set; }

	public MultiProcessingInputWindow()
	{
		InitializeComponent();
	}

	public void Init(IMultiProcessing processing, DataType2 type, DataNode[] dataNodes, PerseusMainWindow mainForm)
	{
		this.processing = processing;
		this.mainForm = mainForm;
		this.type = type;
		Title = processing.Name + " - select input";
		// The buttons may still be disabled or hidden from an earlier use of the window.
		OkButton.IsEnabled = AddButton.IsEnabled = true;
		AddButton.Visibility = RemoveButton.Visibility = Visibility.Visible;
		// CreateTable may disable OK when there are no data nodes, so it must run after OK is
		// re-enabled above.
		InputTableView.TableModel = CreateTable(processing, dataNodes);
		InputTableView.MultiSelect = false;
		InputTableView.Sortable = false;
		// With a fixed input count the rows never change, so Add and Remove are hidden. Otherwise
		// the table starts at the minimum, so nothing can be removed yet.
		if (processing.MinNumInput == processing.MaxNumInput)
		{
			AddButton.Visibility = Visibility.Hidden;
			RemoveButton.Visibility = Visibility.Hidden;
		}
		else
		{
			RemoveButton.IsEnabled = false;
		}
	}

	internal DataTable2 CreateTable(IMultiProcessing processing, DataNode[] dataNodes)
	{
		dataNodes = SortNodes(dataNodes);
		table = new DataTable2("InputTable", "");
		table.AddColumn("Input name", 200, ColumnType.String, "", Visibility.Visible);
		table.AddColumn("Input data", 200, ColumnType.String, "", Visibility.Visible);
		for (int i = 0; i < processing.MinNumInput; i++)
		{
			DataRow2 row = table.NewRow();
			row["Input name"] = processing.GetInputName(i);
			if (dataNodes.Length != 0)
			{
				// The sorted nodes are handed out in turn and wrap around: with nodes A and B and
				// three inputs, the rows get A, B, A.
				row["Input data"] = dataNodes[i % dataNodes.Length].name;
			}
			else
			{
				OkButton.IsEnabled = false;
			}
			table.AddRow(row);
		}
		return table;
	}

	private static DataNode[] SortNodes(IList<DataNode> dataNodes)
	{
		string[] names = new string[dataNodes.Count];
		for (int i = 0; i < names.Length; i++)
		{
			names[i] = dataNodes[i].name;
		}
		int[] indices = BaseLib.Util.ArrayUtils.Order(names);
		return BaseLib.Util.ArrayUtils.SubArray(dataNodes, indices);
	}

	protected override void OnClosing(CancelEventArgs e)
	{
		// Cancelling the close keeps the window alive to be shown again, and it is treated like
		// Cancel.
		e.Cancel = true;
		Ok = false;
		Visibility = Visibility.Hidden;
	}

	private void CancelButtonClick(object sender, EventArgs e)
	{
		Ok = false;
		Visibility = Visibility.Hidden;
	}

	private void OkButtonClick(object sender, EventArgs e)
	{
		Ok = true;
		Visibility = Visibility.Hidden;
		// Column 1 is the input data column, so the main window receives the chosen node names in
		// row order.
		mainForm.ContinueMultiProcessing(processing, table.GetStringValuesInColumn(1), type);
	}

	private void AddButtonClick(object sender, EventArgs e)
	{
		AddRow();
		if (table.RowCount >= processing.MaxNumInput)
		{
			AddButton.IsEnabled = false;
		}
		if (table.RowCount > processing.MinNumInput)
		{
			RemoveButton.IsEnabled = true;
		}
	}

	private void AddRow()
	{
		DataRow2 row = table.NewRow();
		// RowCount before adding is the new row's index, so the name matches its input position.
		// The new row has no data yet, which is why OK is disabled.
		row["Input name"] = processing.GetInputName(table.RowCount);
		OkButton.IsEnabled = false;
		table.AddRow(row);
		InputTableView.Invalidate(true);
	}

	private void RemoveButtonClick(object sender, EventArgs e)
	{
		RemoveRow();
		if (table.RowCount <= processing.MinNumInput)
		{
			RemoveButton.IsEnabled = false;
		}
		if (table.RowCount < processing.MaxNumInput)
		{
			AddButton.IsEnabled = true;
		}
		if (ValidInput())
		{
			OkButton.IsEnabled = true;
		}
	}

	private bool ValidInput()
	{
		for (int i = 0; i < table.RowCount; i++)
		{
			string text = (string)table.GetEntry(i, "Input data");
			if (text != null)
			{
				text = text.Trim();
			}
			if (string.IsNullOrEmpty(text))
			{
				return false;
			}
		}
		return true;
	}

	private void RemoveRow()
	{
		table.RemoveRow(table.RowCount - 1);
		InputTableView.Invalidate(true);
	}

	public void SetInput(DataNode dataNode)
	{
		// Ignored before Init or when the node's data type differs from the window's type. Only a
		// single selected row is filled.
		if (processing == null || type != dataNode.DataType)
		{
			return;
		}
		int[] selectedRows = InputTableView.GetSelectedRows();
		if (selectedRows.Length == 1)
		{
			table.SetEntry(selectedRows[0], "Input data", dataNode.name);
			InputTableView.Invalidate(true);
			if (ValidInput())
			{
				OkButton.IsEnabled = true;
			}
		}
	}
}
