// Stand-in for the WPF dialogs of the outside libraries: only the members this project calls.
using System.Globalization;
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Query {
	/// <summary>
	/// Asks for a number; Value holds it after OK. Other input keeps the dialog open.
	/// </summary>
	public class DoubleQueryWindow : Window {
		public DoubleQueryWindow(double value) {
			Value = value;
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			TextBox textBox = new TextBox { Text = value.ToString(CultureInfo.InvariantCulture), Width = 120, Margin = new Thickness(4) };
			Button ok = new Button { Content = "OK", Width = 60, Margin = new Thickness(4), IsDefault = true };
			ok.Click += (sender, args) => {
				if (double.TryParse(textBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double v)) {
					Value = v;
					DialogResult = true;
				}
			};
			StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
			panel.Children.Add(textBox);
			panel.Children.Add(ok);
			Content = panel;
		}

		public double Value { get; private set; }
	}
}
