// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BaseLib.Param {
	/// <summary>
	/// One of a list of values; Value is the index of the chosen one.
	/// </summary>
	[Serializable]
	public class SingleChoiceParam : Parameter {
		public SingleChoiceParam(string name) : base(name) { }

		public IList<string> Values { get; set; } = new string[0];
		public int Value { get; set; }

		public override string StringValue => Value >= 0 && Value < Values.Count ? Values[Value] : "";

		public override object CreateControl() {
			control = new ComboBox { ItemsSource = Values, SelectedIndex = Value };
			return control;
		}

		public override void SetValueFromControl() {
			Value = ((ComboBox)control).SelectedIndex;
		}
	}
}
