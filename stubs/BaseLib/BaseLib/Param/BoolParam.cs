// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Windows.Controls;

namespace BaseLib.Param {
	[Serializable]
	public class BoolParam : Parameter {
		public BoolParam(string name, bool value) : base(name) {
			Value = value;
		}

		public bool Value { get; set; }

		public override string StringValue => Value.ToString();

		public override object CreateControl() {
			control = new CheckBox { IsChecked = Value };
			return control;
		}

		public override void SetValueFromControl() {
			Value = ((CheckBox)control).IsChecked == true;
		}
	}
}
