using System.Windows.Forms;
using BaseLib.Graphic;
using BaseLib.Forms.Base;

namespace PluginBasic.Profile {
    public sealed class ScrollableControlColumnViewAux : BasicView
    {
        private readonly ProfilePlotView main;

        public ScrollableControlColumnViewAux(ProfilePlotView main)
        {
            this.main = main;
        }

        protected override void OnPaint(IGraphics g, int width, int height)
        {
            // The offset is always 0, so this header is painted from its origin whatever the
            // scroll position.
            this.main.PaintColumnView(g, 0, width);
        }
    }

    public sealed class ScrollableControlColumnViewAux2 : BasicView
    {
        private readonly ProfileDefinitionView main;
        public ScrollableControlColumnViewAux2(ProfileDefinitionView main)
        {
            this.main = main;
        }
        protected override void OnPaint(IGraphics g, int width, int height)
        {
            // Only the horizontal offset is passed, so the header follows sideways scrolling of
            // the main area.
            this.main.PaintColumnView(g, main.VisibleX, width);
        }
    }

    public sealed class ScrollableControlMainViewAux : BasicView {
        private readonly ProfilePlotView main;

        public ScrollableControlMainViewAux(ProfilePlotView main) {
            this.main = main;
        }

        protected override void OnPaint(IGraphics g, int width, int height) {
            // Always painted from (0, 0); unlike the editor view, this ignores scroll offsets.
            this.main.PaintMainView(g, 0, 0, width, height);
        }

        protected override void OnMouseMoved(BasicMouseEventArgs e) {
        }

        protected override void OnMouseClick(BasicMouseEventArgs e) {
            main.OnMouseClickMainView(e);
        }
    }

    public sealed class ScrollableControlMainViewAux2 : BasicView
    {
        private readonly ProfileDefinitionView main;
        public ScrollableControlMainViewAux2(ProfileDefinitionView main)
        {
            this.main = main;
        }
        protected override void OnPaint(IGraphics g, int width, int height)
        {
            // Both scroll offsets are passed, so painting starts at the scrolled-to position.
            this.main.PaintMainView(g, main.VisibleX, main.VisibleY, width, height);
        }
        protected override void OnMouseMoved(BasicMouseEventArgs e)
        {
        }
        protected override void OnMouseClick(BasicMouseEventArgs e)
        {
            this.main.OnMouseClickMainView(e);
        }
        /// <summary>
        /// Only the definition editor receives drags; the plot view forwards clicks alone.
        /// </summary>
        protected override void OnMouseDragged(BasicMouseEventArgs e)
        {
            this.main.OnMouseDraggedMainView(e);
        }
    }

    public sealed class ScrollableControlColumnControlAux2 : BasicControl
    {
        public ScrollableControlColumnControlAux2(ProfileDefinitionView main)
        {
            // The view is assigned before Activate is called on it.
            base.view = new PluginBasic.Profile.ScrollableControlColumnViewAux2(main);
            base.view.Activate(this);
        }
    }

    public sealed class ScrollableControlMainControlAux2 : BasicControl
    {
        public ScrollableControlMainControlAux2(ProfileDefinitionView main)
        {
            view = new ScrollableControlMainViewAux2(main);
            view.Activate(this);
        }
    }
}
