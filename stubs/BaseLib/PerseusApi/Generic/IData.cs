// Stand-in for the plug-in API of the host program: only the members this project calls.
using System;

namespace PerseusApi.Generic {
	public interface IData : ICloneable, IDisposable {
		string Name { get; set; }
		string Description { get; set; }
		string Origin { get; set; }
		string User { get; set; }
		DateTime CreationDate { get; set; }
		IData CreateNewInstance();
		IData CreateNewInstance(DataType type);
		void Clear();
	}
}
