// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Param {
	/// <summary>
	/// The path of a file to read; a file dropped on the program sets it.
	/// </summary>
	[Serializable]
	public class FileParam : Parameter, IDropTarget {
		public FileParam(string name) : base(name) { }

		public string Value { get; set; } = "";
		public string Filter { get; set; }

		public override string StringValue => Value;

		public void Drop(string file) {
			Value = file;
		}

		public override object CreateControl() {
			TextBox text = new TextBox { Text = Value, MinWidth = 250 };
			Button browse = new Button { Content = "Select", Margin = new Thickness(4, 0, 0, 0) };
			browse.Click += (sender, args) => {
				Microsoft.Win32.OpenFileDialog dialog = new Microsoft.Win32.OpenFileDialog { Filter = Filter ?? "All files (*.*)|*.*" };
				if (dialog.ShowDialog() == true) {
					text.Text = dialog.FileName;
				}
			};
			DockPanel panel = new DockPanel();
			DockPanel.SetDock(browse, Dock.Right);
			panel.Children.Add(browse);
			panel.Children.Add(text);
			control = text;
			return panel;
		}

		public override void SetValueFromControl() {
			Value = ((TextBox)control).Text;
		}
	}
}
