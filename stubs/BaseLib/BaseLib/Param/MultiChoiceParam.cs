// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;

namespace BaseLib.Param {
	/// <summary>
	/// Any number of a list of values; Value holds the indices of the chosen ones, ascending.
	/// </summary>
	[Serializable]
	public class MultiChoiceParam : Parameter {
		public MultiChoiceParam(string name) : base(name) { }

		public IList<string> Values { get; set; } = new string[0];
		public int[] Value { get; set; } = new int[0];

		public override string StringValue => string.Join(";", Value.Where(i => i >= 0 && i < Values.Count).Select(i => Values[i]));

		public override object CreateControl() {
			ListBox list = new ListBox { SelectionMode = SelectionMode.Extended, MinHeight = 80, MaxHeight = 300 };
			foreach (string value in Values) {
				list.Items.Add(new ListBoxItem { Content = value });
			}
			foreach (int i in Value.Where(i => i >= 0 && i < Values.Count)) {
				list.SelectedItems.Add(list.Items[i]);
			}
			control = list;
			return control;
		}

		public override void SetValueFromControl() {
			ListBox list = (ListBox)control;
			Value = Enumerable.Range(0, list.Items.Count).Where(i => list.SelectedItems.Contains(list.Items[i])).ToArray();
		}
	}
}
