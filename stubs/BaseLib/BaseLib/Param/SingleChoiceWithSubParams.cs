// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BaseLib.Param {
	/// <summary>
	/// One of a list of values, each with parameters of its own (SubParams, parallel to Values)
	/// that are asked for below the choice while it is the chosen one.
	/// </summary>
	[Serializable]
	public class SingleChoiceWithSubParams : Parameter {
		public SingleChoiceWithSubParams(string name) : base(name) { }

		public IList<string> Values { get; set; } = new string[0];
		public Parameters[] SubParams { get; set; } = new Parameters[0];
		public int Value { get; set; }

		public override string StringValue => Value >= 0 && Value < Values.Count ? Values[Value] : "";

		/// <summary>
		/// The parameters of the chosen value; empty ones when there are none.
		/// </summary>
		public Parameters GetSubParameters() {
			return Value >= 0 && Value < SubParams.Length ? SubParams[Value] : new Parameters();
		}

		/// <summary>
		/// A box with the values and, below it, the editors of the chosen value's parameters.
		/// </summary>
		public override object CreateControl() {
			var box = new ComboBox { ItemsSource = Values, SelectedIndex = Value };
			var panel = new StackPanel();
			var sub = new ContentControl();
			panel.Children.Add(box);
			panel.Children.Add(sub);
			UIElement[] editors = new UIElement[SubParams.Length];
			for (int i = 0; i < editors.Length; i++) {
				editors[i] = CreateEditors(SubParams[i]);
			}
			box.SelectionChanged += (sender, e) => sub.Content = box.SelectedIndex >= 0 && box.SelectedIndex < editors.Length ? editors[box.SelectedIndex] : null;
			sub.Content = Value >= 0 && Value < editors.Length ? editors[Value] : null;
			control = box;
			return panel;
		}

		/// <summary>
		/// Takes up the choice and the values of every value's parameters.
		/// </summary>
		public override void SetValueFromControl() {
			Value = ((ComboBox)control).SelectedIndex;
			foreach (Parameters parameters in SubParams) {
				for (int i = 0; i < parameters.Count; i++) {
					parameters[i].SetValueFromControl();
				}
			}
		}

		private static UIElement CreateEditors(Parameters parameters) {
			var grid = new Grid { Margin = new Thickness(12, 2, 0, 2) };
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = GridLength.Auto });
			grid.ColumnDefinitions.Add(new ColumnDefinition { Width = new GridLength(1, GridUnitType.Star) });
			for (int i = 0; i < parameters.Count; i++) {
				grid.RowDefinitions.Add(new RowDefinition { Height = GridLength.Auto });
				var label = new Label { Content = parameters[i].Name, ToolTip = parameters[i].Help };
				var editor = (UIElement)parameters[i].CreateControl();
				Grid.SetRow(label, i);
				Grid.SetRow(editor, i);
				Grid.SetColumn(editor, 1);
				grid.Children.Add(label);
				grid.Children.Add(editor);
			}
			return grid;
		}
	}
}
