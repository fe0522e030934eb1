/*
 * Shows a dialog prefilled with the current histogram width, height, range and bin count, and
 * reads the edited values back through its properties. Number boxes hold the integers, and text
 * boxes hold the limits, which go through PropertiesFormUtil both ways.
 */
using System.Windows.Forms;
using PluginBasic.Scatter;

namespace PluginBasic.Histo {
	/// <summary>
	/// Asks for the size of each histogram, the range and the number of bins. A limit that is not
	/// a number reads back as NaN.
	/// </summary>
	public class HistogramPropertiesForm : Form {
		/// <summary>
		/// The lower bound of 10 matches the minimum that HistogramPanel enforces on PlotWidth and
		/// PlotHeight.
		/// </summary>
		private readonly NumericUpDown widthUpDown = new NumericUpDown {Minimum = 10, Maximum = 10000, Width = 120};
		private readonly NumericUpDown heightUpDown = new NumericUpDown {Minimum = 10, Maximum = 10000, Width = 120};
		private readonly TextBox minTextBox = new TextBox {Width = 120};
		private readonly TextBox maxTextBox = new TextBox {Width = 120};
		private readonly NumericUpDown nbinsUpDown = new NumericUpDown {Minimum = 1, Maximum = 100000, Width = 120};

		public HistogramPropertiesForm(int width, int height, double min, double max, int nbins) {
			Text = "Histogram properties";
			// NumericUpDown.Value throws outside Minimum to Maximum, so each value passes through
			// PropertiesFormUtil.Clamp with its box first.
			widthUpDown.Value = PropertiesFormUtil.Clamp(width, widthUpDown);
			heightUpDown.Value = PropertiesFormUtil.Clamp(height, heightUpDown);
			minTextBox.Text = PropertiesFormUtil.Format(min);
			maxTextBox.Text = PropertiesFormUtil.Format(max);
			nbinsUpDown.Value = PropertiesFormUtil.Clamp(nbins, nbinsUpDown);
			// Labels pair with controls by position, so both arrays must keep the same length and
			// order.
			PropertiesFormUtil.Layout(this, new[] {"Width", "Height", "Minimum", "Maximum", "Number of bins"},
				new Control[] {widthUpDown, heightUpDown, minTextBox, maxTextBox, nbinsUpDown});
		}

		public int HistogramWidth => (int) widthUpDown.Value;
		public int HistogramHeight => (int) heightUpDown.Value;
		public int Nbins => (int) nbinsUpDown.Value;
		/// <summary>
		/// The text is parsed again on each read, so the value reflects the current contents of the
		/// box.
		/// </summary>
		public double Min => PropertiesFormUtil.Parse(minTextBox.Text);
		public double Max => PropertiesFormUtil.Parse(maxTextBox.Text);
	}
}
