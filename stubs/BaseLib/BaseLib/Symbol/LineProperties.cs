// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace BaseLib.Symbol {
	/// <summary>
	/// How a line is drawn: colour, width in pixels (0 for none) and dash style.
	/// </summary>
	[Serializable]
	public class LineProperties {
		public LineProperties(Color color, int width, DashStyle dashStyle) {
			Color = color;
			Width = width;
			DashStyle = dashStyle;
		}

		public Color Color { get; }
		public int Width { get; }
		public DashStyle DashStyle { get; }
	}
}
