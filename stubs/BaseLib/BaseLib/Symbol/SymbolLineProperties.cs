// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Symbol {
	/// <summary>
	/// How a line through points and the points on it are drawn.
	/// </summary>
	[Serializable]
	public class SymbolLineProperties {
		public SymbolLineProperties(SymbolProperties symbolProperties, LineProperties lineProperties) {
			SymbolProperties = symbolProperties;
			LineProperties = lineProperties;
		}

		public SymbolProperties SymbolProperties { get; }
		public LineProperties LineProperties { get; }
	}
}
