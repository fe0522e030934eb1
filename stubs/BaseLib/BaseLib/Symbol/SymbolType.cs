// Stand-in for the symbols of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using BaseLib.Graphic;

namespace BaseLib.Symbol {
	/// <summary>
	/// A shape for points: circle, square, triangle up or down, diamond, each outlined or
	/// filled, and a cross and a plus.
	/// </summary>
	public class SymbolType {
		private enum Shape {
			Circle,
			Square,
			TriangleUp,
			TriangleDown,
			Diamond,
			Cross,
			Plus
		}

		public static readonly SymbolType[] allSymbols = {
			new SymbolType("Circle", Shape.Circle, false), new SymbolType("Filled circle", Shape.Circle, true),
			new SymbolType("Square", Shape.Square, false), new SymbolType("Filled square", Shape.Square, true),
			new SymbolType("Triangle up", Shape.TriangleUp, false), new SymbolType("Filled triangle up", Shape.TriangleUp, true),
			new SymbolType("Triangle down", Shape.TriangleDown, false), new SymbolType("Filled triangle down", Shape.TriangleDown, true),
			new SymbolType("Diamond", Shape.Diamond, false), new SymbolType("Filled diamond", Shape.Diamond, true),
			new SymbolType("Cross", Shape.Cross, false), new SymbolType("Plus", Shape.Plus, false)
		};

		public static readonly string[] allNames = Array.ConvertAll(allSymbols, s => s.Name);

		private readonly Shape shape;
		private readonly bool filled;

		private SymbolType(string name, Shape shape, bool filled) {
			Name = name;
			this.shape = shape;
			this.filled = filled;
		}

		public string Name { get; }

		/// <summary>
		/// Draws the symbol of the given size centred at (x, y), outlined with the pen and, when
		/// filled, filled with the brush.
		/// </summary>
		public void Draw(int size, int x, int y, IGraphics g, Pen pen, Brush brush) {
			float r = size / 2f;
			switch (shape) {
				case Shape.Circle:
					if (filled) {
						g.FillEllipse(brush, x - r, y - r, size, size);
					}
					g.DrawEllipse(pen, x - r, y - r, size, size);
					return;
				case Shape.Square:
					if (filled) {
						g.FillRectangle(brush, x - r, y - r, size, size);
					}
					g.DrawRectangle(pen, x - r, y - r, size, size);
					return;
				case Shape.Cross:
					g.DrawLine(pen, x - r, y - r, x + r, y + r);
					g.DrawLine(pen, x - r, y + r, x + r, y - r);
					return;
				case Shape.Plus:
					g.DrawLine(pen, x - r, y, x + r, y);
					g.DrawLine(pen, x, y - r, x, y + r);
					return;
			}
			PointF[] points = shape == Shape.TriangleUp
				? new[] { new PointF(x, y - r), new PointF(x + r, y + r), new PointF(x - r, y + r) }
				: shape == Shape.TriangleDown
					? new[] { new PointF(x - r, y - r), new PointF(x + r, y - r), new PointF(x, y + r) }
					: new[] { new PointF(x, y - r), new PointF(x + r, y), new PointF(x, y + r), new PointF(x - r, y) };
			if (filled) {
				g.FillPolygon(brush, points);
			}
			g.DrawPolygon(pen, points);
		}
	}
}
