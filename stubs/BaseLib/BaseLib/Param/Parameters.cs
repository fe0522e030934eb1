// Stand-in for the parameter model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Linq;

namespace BaseLib.Param {
	/// <summary>
	/// The parameters an activity asks for and reads back when it runs. Saved in sessions with
	/// the workflow, so it must stay serializable.
	/// </summary>
	[Serializable]
	public class Parameters {
		private readonly List<Parameter> parameters = new List<Parameter>();

		public Parameters(params Parameter[] parameters) {
			this.parameters.AddRange(parameters);
		}

		public int Count => parameters.Count;

		public Parameter this[int index] => parameters[index];

		/// <summary>
		/// The parameter of that name, or null.
		/// </summary>
		public Parameter GetParam(string name) {
			return parameters.FirstOrDefault(p => p.Name == name);
		}

		public IntParam GetIntParam(string name) {
			return (IntParam)GetParam(name);
		}

		public SingleChoiceParam GetSingleChoiceParam(string name) {
			return (SingleChoiceParam)GetParam(name);
		}

		public FileParam GetFileParam(string name) {
			return (FileParam)GetParam(name);
		}

		public IDropTarget[] GetDropTargets() {
			return parameters.OfType<IDropTarget>().ToArray();
		}

		public MultiChoiceParam GetMultiChoiceParam(string name) {
			return (MultiChoiceParam)GetParam(name);
		}

		public DoubleParam GetDoubleParam(string name) {
			return (DoubleParam)GetParam(name);
		}

		public BoolParam GetBoolParam(string name) {
			return (BoolParam)GetParam(name);
		}

		public SingleChoiceWithSubParams GetSingleChoiceWithSubParams(string name) {
			return (SingleChoiceWithSubParams)GetParam(name);
		}
	}
}
