// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System;
using System.Drawing;

namespace BaseLib.Symbol {
	/// <summary>
	/// How a point of a 3D plot is drawn: colour, size and the index of its symbol type.
	/// </summary>
	[Serializable]
	public class Symbol3DProperties {
		public Symbol3DProperties(Color color, int size, int type) {
			Color = color;
			Size = size;
			Type = type;
		}

		public Color Color { get; }
		public int Size { get; }
		public int Type { get; }
	}
}
