// Stand-in for the view framework of the outside libraries: only the members this project calls.
using System;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Graphic;

namespace BaseLib.Forms.Scroll {
	/// <summary>
	/// A scrollable main view of TotalWidth × TotalHeight with a row header on the left, a column
	/// header on top and a column footer below, and room for a row footer on the right; the
	/// headers scroll along with the main view. Subclasses draw the parts in their OnPaint… methods, in the
	/// coordinates of each part, with the scroll position passed in.
	/// </summary>
	public class CompoundScrollableControl : UserControl {
		private const int scrollBarSize = 18;
		private readonly PartView mainView;
		private readonly PartView rowHeaderView;
		private readonly PartView columnHeaderView;
		private readonly PartView columnFooterView;
		private readonly HScrollBar horizontalScrollBar = new HScrollBar();
		private readonly VScrollBar verticalScrollBar = new VScrollBar();
		private int rowHeaderWidth;
		private int rowFooterWidth;
		private int columnHeaderHeight;
		private int columnFooterHeight;

		public CompoundScrollableControl() {
			mainView = new PartView(this, g => OnPaintMainView(g, VisibleX, VisibleY, MainWidth, MainHeight));
			rowHeaderView = new PartView(this, g => OnPaintRowHeaderView(g, VisibleY, MainHeight));
			columnHeaderView = new PartView(this, g => OnPaintColumnHeaderView(g, VisibleX, MainWidth));
			columnFooterView = new PartView(this, g => OnPaintColumnFooterView(g, VisibleX, MainWidth));
			mainView.Clicked += e => OnMouseClickMainView(e);
			mainView.Moved += e => OnMouseMoveMainView(e);
			rowHeaderView.Clicked += e => OnMouseClickRowHeaderView(e);
			columnHeaderView.Clicked += e => OnMouseClickColumnHeaderView(e);
			mainView.MouseWheel += (sender, e) => VisibleY -= e.Delta / 2;
			horizontalScrollBar.Scroll += (sender, e) => VisibleX = e.NewValue;
			verticalScrollBar.Scroll += (sender, e) => VisibleY = e.NewValue;
			Controls.AddRange(new Control[] { mainView, rowHeaderView, columnHeaderView, columnFooterView, horizontalScrollBar, verticalScrollBar });
			DoubleBuffered = true;
		}

		public int RowHeaderWidth {
			get { return rowHeaderWidth; }
			set { rowHeaderWidth = value; LayoutParts(); }
		}

		public int RowFooterWidth {
			get { return rowFooterWidth; }
			set { rowFooterWidth = value; LayoutParts(); }
		}

		public int ColumnHeaderHeight {
			get { return columnHeaderHeight; }
			set { columnHeaderHeight = value; LayoutParts(); }
		}

		public int ColumnFooterHeight {
			get { return columnFooterHeight; }
			set { columnFooterHeight = value; LayoutParts(); }
		}

		/// <summary>
		/// The scroll position: the left edge of the main view within TotalWidth.
		/// </summary>
		public int VisibleX {
			get { return horizontalScrollBar.Value; }
			set {
				horizontalScrollBar.Value = Math.Max(0, Math.Min(value, Math.Max(0, TotalWidth - MainWidth)));
				Invalidate(true);
			}
		}

		public int VisibleY {
			get { return verticalScrollBar.Value; }
			set {
				verticalScrollBar.Value = Math.Max(0, Math.Min(value, Math.Max(0, TotalHeight - MainHeight)));
				Invalidate(true);
			}
		}

		/// <summary>
		/// The size of the whole main view; by default the part that is shown.
		/// </summary>
		public virtual int TotalWidth => MainWidth;
		public virtual int TotalHeight => MainHeight;

		private int MainWidth => Math.Max(0, Width - rowHeaderWidth - rowFooterWidth - scrollBarSize);
		private int MainHeight => Math.Max(0, Height - columnHeaderHeight - columnFooterHeight - scrollBarSize);

		protected virtual void OnPaintMainView(IGraphics g, int x, int y, int width, int height) { }
		protected virtual void OnPaintRowHeaderView(IGraphics g, int y, int height) { }
		protected virtual void OnPaintColumnHeaderView(IGraphics g, int x, int width) { }
		protected virtual void OnPaintColumnFooterView(IGraphics g, int x, int width) { }
		protected virtual void OnMouseClickMainView(BasicMouseEventArgs e) { }
		protected virtual void OnMouseMoveMainView(BasicMouseEventArgs e) { }
		protected virtual void OnMouseClickRowHeaderView(BasicMouseEventArgs e) { }
		protected virtual void OnMouseClickColumnHeaderView(BasicMouseEventArgs e) { }

		/// <summary>
		/// Drops pictures a subclass keeps of its parts, so that they are drawn anew.
		/// </summary>
		public virtual void InvalidateBackgroundImages() { }

		/// <summary>
		/// Draws all of the main view, not only the part shown, with its headers and footers.
		/// </summary>
		public void PaintFull(IGraphics g) {
			int w = TotalWidth;
			int h = TotalHeight;
			g.TranslateTransform(rowHeaderWidth, columnHeaderHeight);
			OnPaintMainView(g, 0, 0, w, h);
			g.ResetTransform();
			g.TranslateTransform(0, columnHeaderHeight);
			OnPaintRowHeaderView(g, 0, h);
			g.ResetTransform();
			g.TranslateTransform(rowHeaderWidth, 0);
			OnPaintColumnHeaderView(g, 0, w);
			g.ResetTransform();
			g.TranslateTransform(rowHeaderWidth, columnHeaderHeight + h);
			OnPaintColumnFooterView(g, 0, w);
			g.ResetTransform();
		}

		public int FullWidth => rowHeaderWidth + TotalWidth + rowFooterWidth;
		public int FullHeight => columnHeaderHeight + TotalHeight + columnFooterHeight;

		protected override void OnResize(EventArgs e) {
			base.OnResize(e);
			LayoutParts();
		}

		private void LayoutParts() {
			int w = MainWidth;
			int h = MainHeight;
			columnHeaderView.SetBounds(rowHeaderWidth, 0, w, columnHeaderHeight);
			rowHeaderView.SetBounds(0, columnHeaderHeight, rowHeaderWidth, h);
			mainView.SetBounds(rowHeaderWidth, columnHeaderHeight, w, h);
			columnFooterView.SetBounds(rowHeaderWidth, columnHeaderHeight + h, w, columnFooterHeight);
			verticalScrollBar.SetBounds(rowHeaderWidth + w + rowFooterWidth, columnHeaderHeight, scrollBarSize, h);
			horizontalScrollBar.SetBounds(rowHeaderWidth, columnHeaderHeight + h + columnFooterHeight, w, scrollBarSize);
			horizontalScrollBar.Maximum = Math.Max(0, TotalWidth - 1);
			horizontalScrollBar.LargeChange = Math.Max(1, w);
			verticalScrollBar.Maximum = Math.Max(0, TotalHeight - 1);
			verticalScrollBar.LargeChange = Math.Max(1, h);
			Invalidate(true);
		}

		/// <summary>
		/// Lays the parts out again, e.g. after TotalWidth or TotalHeight changed.
		/// </summary>
		public void UpdateScrollBars() {
			LayoutParts();
		}

		/// <summary>
		/// One part of the control, painted and clicked through the given actions.
		/// </summary>
		private class PartView : Control {
			private readonly CompoundScrollableControl owner;
			private readonly Action<IGraphics> paint;

			internal PartView(CompoundScrollableControl owner, Action<IGraphics> paint) {
				this.owner = owner;
				this.paint = paint;
				DoubleBuffered = true;
				ResizeRedraw = true;
			}

			internal event Action<BasicMouseEventArgs> Clicked;
			internal event Action<BasicMouseEventArgs> Moved;

			private BasicMouseEventArgs Args(MouseEventArgs e) {
				return new BasicMouseEventArgs(e.X, e.Y, Width, Height, e.Button == MouseButtons.Left, (ModifierKeys & Keys.Control) == Keys.Control);
			}

			protected override void OnPaint(PaintEventArgs e) {
				e.Graphics.Clear(owner.BackColor);
				if (Width > 0 && Height > 0) {
					paint(new CGraphics(e.Graphics));
				}
			}

			protected override void OnMouseClick(MouseEventArgs e) {
				base.OnMouseClick(e);
				owner.Focus();
				Clicked?.Invoke(Args(e));
			}

			protected override void OnMouseMove(MouseEventArgs e) {
				base.OnMouseMove(e);
				Moved?.Invoke(Args(e));
			}
		}
	}
}
