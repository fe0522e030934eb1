// Stand-in for the view framework of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Forms.Base {
	/// <summary>
	/// A mouse event on a view: the position in the view, the view's size, and whether it is the
	/// main (left) button.
	/// </summary>
	public class BasicMouseEventArgs : EventArgs {
		public BasicMouseEventArgs(int x, int y, int width, int height, bool isMainButton, bool controlPressed) {
			X = x;
			Y = y;
			Width = width;
			Height = height;
			IsMainButton = isMainButton;
			ControlPressed = controlPressed;
		}

		public int X { get; }
		public int Y { get; }
		public int Width { get; }
		public int Height { get; }
		public bool IsMainButton { get; }
		public bool ControlPressed { get; }
	}
}
