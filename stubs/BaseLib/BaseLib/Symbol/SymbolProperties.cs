// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System;
using System.Drawing;

namespace BaseLib.Symbol {
	/// <summary>
	/// How a point is drawn: colour, size in pixels and the index of its SymbolType (-1 for none).
	/// </summary>
	[Serializable]
	public class SymbolProperties {
		public SymbolProperties(Color color, int size, int type) {
			Color = color;
			Size = size;
			Type = type;
		}

		public Color Color { get; }
		public int Size { get; }
		public int Type { get; }
	}
}
