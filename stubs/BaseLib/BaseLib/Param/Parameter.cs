// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Param {
	/// <summary>
	/// One value an activity asks the user for. The parameter window shows the control that
	/// CreateControl makes and, on OK, takes its value back with SetValueFromControl.
	/// </summary>
	[Serializable]
	public abstract class Parameter {
		/// <summary>
		/// The control currently showing this parameter; not saved with the parameter.
		/// </summary>
		[NonSerialized] protected object control;

		protected Parameter(string name) {
			Name = name;
		}

		public string Name { get; }
		public string Help { get; set; }

		/// <summary>
		/// The value as the properties of a finished activity show it.
		/// </summary>
		public abstract string StringValue { get; }

		/// <summary>
		/// A WPF element that edits the value, filled with the current value.
		/// </summary>
		public abstract object CreateControl();

		public abstract void SetValueFromControl();
	}
}
