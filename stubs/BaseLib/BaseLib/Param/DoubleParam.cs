// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Globalization;
using System.Windows.Controls;

namespace BaseLib.Param {
	[Serializable]
	public class DoubleParam : Parameter {
		public DoubleParam(string name, double value) : base(name) {
			Value = value;
		}

		public double Value { get; set; }

		public override string StringValue => Value.ToString(CultureInfo.InvariantCulture);

		public override object CreateControl() {
			control = new TextBox { Text = StringValue };
			return control;
		}

		/// <summary>
		/// Text that is not a number leaves the value as it was.
		/// </summary>
		public override void SetValueFromControl() {
			if (double.TryParse(((TextBox)control).Text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value)) {
				Value = value;
			}
		}
	}
}
