// Stand-in for the WPF dialogs of the outside libraries: only the members this project calls.
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Query {
	/// <summary>
	/// Asks for one line of text; Value holds it after OK.
	/// </summary>
	public class StringQueryWindow : Window {
		private readonly TextBox textBox;

		public StringQueryWindow(string value) {
			Value = value;
			Title = "";
			SizeToContent = SizeToContent.WidthAndHeight;
			WindowStyle = WindowStyle.ToolWindow;
			textBox = new TextBox { Text = value, Width = 200, Margin = new Thickness(4) };
			Button ok = new Button { Content = "OK", Width = 60, Margin = new Thickness(4), IsDefault = true };
			ok.Click += (sender, args) => {
				Value = textBox.Text;
				DialogResult = true;
			};
			StackPanel panel = new StackPanel { Orientation = Orientation.Horizontal };
			panel.Children.Add(textBox);
			panel.Children.Add(ok);
			Content = panel;
		}

		public string Value { get; private set; }
	}
}
