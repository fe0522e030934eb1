// Stand-in for the WPF dialogs of the outside libraries: only the members this project calls.
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Query {
	/// <summary>
	/// Asks for a whole number from min to max; Value holds it after OK. Other input keeps the
	/// dialog open.
	/// </summary>
	public class IntQueryWindow : Window {
		public IntQueryWindow(int value, int min, int max) {
			Value = value;
			Title = "Value from " + min + " to " + max;
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStartupLocation = WindowStartupLocation.CenterOwner;
			TextBox textBox = new TextBox { Text = value.ToString(), Width = 120, Margin = new Thickness(4) };
			Button ok = new Button { Content = "OK", Width = 60, Margin = new Thickness(4), IsDefault = true };
			ok.Click += (sender, args) => {
				if (int.TryParse(textBox.Text, out int v) && v >= min && v <= max) {
					Value = v;
					DialogResult = true;
				}
			};
			StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
			panel.Children.Add(textBox);
			panel.Children.Add(ok);
			Content = panel;
		}

		public int Value { get; private set; }
	}
}
