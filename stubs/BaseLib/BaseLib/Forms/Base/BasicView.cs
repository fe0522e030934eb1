// Stand-in for the view framework of the outside libraries: only the members this project calls.
namespace BaseLib.Forms.Base {
	/// <summary>
	/// Drawing and mouse handling of an area, independent of the control that shows it.
	/// </summary>
	public class BasicView {
		private BasicControl control;

		/// <summary>
		/// Shows this view in the control.
		/// </summary>
		public void Activate(BasicControl control1) {
			control = control1;
		}

		public void Invalidate() {
			control?.Invalidate();
		}

		protected internal virtual void OnPaint(Graphic.IGraphics g, int width, int height) { }
		protected internal virtual void OnMouseMoved(BasicMouseEventArgs e) { }
		protected internal virtual void OnMouseClick(BasicMouseEventArgs e) { }
		protected internal virtual void OnMouseIsDown(BasicMouseEventArgs e) { }
		protected internal virtual void OnMouseIsUp(BasicMouseEventArgs e) { }
		protected internal virtual void OnMouseDragged(BasicMouseEventArgs e) { }
	}
}
