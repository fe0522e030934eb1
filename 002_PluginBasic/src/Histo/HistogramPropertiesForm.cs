using System;
using System.Globalization;
using System.Windows.Forms;

namespace PluginBasic.Histo {
	/// <summary>
	/// Asks for the size of each histogram, the range and the number of bins. A limit that is not
	/// a number reads back as NaN.
	/// </summary>
	public class HistogramPropertiesForm : Form {
		private readonly NumericUpDown widthUpDown = new NumericUpDown {Minimum = 10, Maximum = 10000};
		private readonly NumericUpDown heightUpDown = new NumericUpDown {Minimum = 10, Maximum = 10000};
		private readonly TextBox minTextBox = new TextBox();
		private readonly TextBox maxTextBox = new TextBox();
		private readonly NumericUpDown nbinsUpDown = new NumericUpDown {Minimum = 1, Maximum = 100000};

		public HistogramPropertiesForm(int width, int height, double min, double max, int nbins) {
			Text = "Histogram properties";
			FormBorderStyle = FormBorderStyle.FixedDialog;
			MaximizeBox = false;
			MinimizeBox = false;
			StartPosition = FormStartPosition.CenterParent;
			AutoSize = true;
			AutoSizeMode = AutoSizeMode.GrowAndShrink;
			widthUpDown.Value = Math.Max(widthUpDown.Minimum, Math.Min(widthUpDown.Maximum, width));
			heightUpDown.Value = Math.Max(heightUpDown.Minimum, Math.Min(heightUpDown.Maximum, height));
			minTextBox.Text = min.ToString(CultureInfo.InvariantCulture);
			maxTextBox.Text = max.ToString(CultureInfo.InvariantCulture);
			nbinsUpDown.Value = Math.Max(nbinsUpDown.Minimum, Math.Min(nbinsUpDown.Maximum, nbins));
			var table = new TableLayoutPanel {ColumnCount = 2, AutoSize = true, Dock = DockStyle.Fill, Padding = new Padding(8)};
			AddRow(table, "Width", widthUpDown);
			AddRow(table, "Height", heightUpDown);
			AddRow(table, "Minimum", minTextBox);
			AddRow(table, "Maximum", maxTextBox);
			AddRow(table, "Number of bins", nbinsUpDown);
			var okButton = new Button {Text = "OK", DialogResult = DialogResult.OK};
			var cancelButton = new Button {Text = "Cancel", DialogResult = DialogResult.Cancel};
			var buttons = new FlowLayoutPanel {AutoSize = true, Anchor = AnchorStyles.Right};
			buttons.Controls.Add(cancelButton);
			buttons.Controls.Add(okButton);
			table.Controls.Add(buttons);
			table.SetColumnSpan(buttons, 2);
			Controls.Add(table);
			AcceptButton = okButton;
			CancelButton = cancelButton;
		}

		private static void AddRow(TableLayoutPanel table, string label, Control control) {
			table.Controls.Add(new Label {Text = label, AutoSize = true, Anchor = AnchorStyles.Left});
			control.Width = 120;
			table.Controls.Add(control);
		}

		public int HistogramWidth => (int) widthUpDown.Value;
		public int HistogramHeight => (int) heightUpDown.Value;
		public int Nbins => (int) nbinsUpDown.Value;
		public double Min => Parse(minTextBox.Text);
		public double Max => Parse(maxTextBox.Text);

		private static double Parse(string s) {
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out var x) ? x : double.NaN;
		}
	}
}
