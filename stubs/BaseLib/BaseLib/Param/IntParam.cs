// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Windows.Controls;

namespace BaseLib.Param {
	[Serializable]
	public class IntParam : Parameter {
		public IntParam(string name, int value) : base(name) {
			Value = value;
		}

		public int Value { get; set; }

		public override string StringValue => Value.ToString();

		public override object CreateControl() {
			control = new TextBox { Text = Value.ToString() };
			return control;
		}

		/// <summary>
		/// Text that is not a whole number leaves the value as it was.
		/// </summary>
		public override void SetValueFromControl() {
			if (int.TryParse(((TextBox)control).Text, out int value)) {
				Value = value;
			}
		}
	}
}
