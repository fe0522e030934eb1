// Stand-in for the view framework of the outside libraries: only the members this project calls.
using System.Windows.Forms;
using BaseLib.Graphic;

namespace BaseLib.Forms.Base {
	/// <summary>
	/// A WinForms control that shows a BasicView: it paints through the view and hands mouse
	/// moves, clicks and drags (moves with the main button down) to it.
	/// </summary>
	public class BasicControl : Control {
		protected BasicView view;

		public BasicControl() {
			DoubleBuffered = true;
			ResizeRedraw = true;
		}

		private BasicMouseEventArgs Args(MouseEventArgs e) {
			return new BasicMouseEventArgs(e.X, e.Y, Width, Height, e.Button == MouseButtons.Left, (ModifierKeys & Keys.Control) == Keys.Control);
		}

		protected override void OnPaint(PaintEventArgs e) {
			base.OnPaint(e);
			view?.OnPaint(new CGraphics(e.Graphics), Width, Height);
		}

		protected override void OnMouseMove(MouseEventArgs e) {
			base.OnMouseMove(e);
			if (view == null) {
				return;
			}
			if (e.Button == MouseButtons.Left) {
				view.OnMouseDragged(Args(e));
			} else {
				view.OnMouseMoved(Args(e));
			}
		}

		protected override void OnMouseDown(MouseEventArgs e) {
			base.OnMouseDown(e);
			view?.OnMouseIsDown(Args(e));
		}

		protected override void OnMouseUp(MouseEventArgs e) {
			base.OnMouseUp(e);
			view?.OnMouseIsUp(Args(e));
		}

		protected override void OnMouseClick(MouseEventArgs e) {
			base.OnMouseClick(e);
			view?.OnMouseClick(Args(e));
		}
	}
}
