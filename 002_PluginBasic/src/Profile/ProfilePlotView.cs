/*
 * Draws every row of a matrix as a line across its expression columns, with optional per-column
 * box plots and a header of column names, and lets clicks select profiles. ProfilePlotView lays
 * out a value axis, a name header and a plot area in a table. The small view and control classes
 * only pass painting and mouse events from those areas back to ProfilePlotView or to
 * ProfileDefinitionView. Init reads the data from ProfilePlotControl, which must be set
 * beforehand, and sizes the axis. Painting then draws into two cached bitmaps, reused until
 * InvalidateBackgroundImages drops them; zooming, resizing and a click that hits a profile each
 * drop them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BaseLib.Graphic;
using BaseLib.Forms.Axis;
using BaseLib.Forms.Base;
using BaseLib.Symbol;
using PerseusApi.Matrix;
using PluginBasic.Util;

namespace PluginBasic.Profile {
    /// <summary>
    /// Paints the name header of a ProfilePlotView, passing a horizontal offset of 0.
    /// </summary>
    public sealed class ScrollableControlColumnViewAux : BasicView
    {
        private readonly ProfilePlotView main;

        public ScrollableControlColumnViewAux(ProfilePlotView main)
        {
            this.main = main;
        }

        protected override void OnPaint(IGraphics g, int width, int height)
        {
            this.main.PaintColumnView(g, 0, width);
        }
    }

    /// <summary>
    /// The same header painting for a ProfileDefinitionView, which is given its current VisibleX as
    /// the horizontal offset.
    /// </summary>
    public sealed class ScrollableControlColumnViewAux2 : BasicView
    {
        private readonly ProfileDefinitionView main;
        public ScrollableControlColumnViewAux2(ProfileDefinitionView main)
        {
            this.main = main;
        }
        protected override void OnPaint(IGraphics g, int width, int height)
        {
            this.main.PaintColumnView(g, main.VisibleX, width);
        }
    }

    /// <summary>
    /// Plot area of a ProfilePlotView: painting goes to PaintMainView at offset (0, 0), clicks go
    /// to OnMouseClickMainView, and mouse moves are overridden to do nothing.
    /// </summary>
    public sealed class ScrollableControlMainViewAux : BasicView {
        private readonly ProfilePlotView main;

        public ScrollableControlMainViewAux(ProfilePlotView main) {
            this.main = main;
        }

        protected override void OnPaint(IGraphics g, int width, int height) {
            this.main.PaintMainView(g, 0, 0, width, height);
        }

        protected override void OnMouseMoved(BasicMouseEventArgs e) {
        }

        protected override void OnMouseClick(BasicMouseEventArgs e) {
            main.OnMouseClickMainView(e);
        }
    }

    /// <summary>
    /// Plot area of a ProfileDefinitionView, painted at its VisibleX and VisibleY offsets; clicks
    /// and drags are passed on, moves do nothing.
    /// </summary>
    public sealed class ScrollableControlMainViewAux2 : BasicView
    {
        private readonly ProfileDefinitionView main;
        public ScrollableControlMainViewAux2(ProfileDefinitionView main)
        {
            this.main = main;
        }
        protected override void OnPaint(IGraphics g, int width, int height)
        {
            this.main.PaintMainView(g, main.VisibleX, main.VisibleY, width, height);
        }
        protected override void OnMouseMoved(BasicMouseEventArgs e)
        {
        }
        protected override void OnMouseClick(BasicMouseEventArgs e)
        {
            this.main.OnMouseClickMainView(e);
        }
        protected override void OnMouseDragged(BasicMouseEventArgs e)
        {
            this.main.OnMouseDraggedMainView(e);
        }
    }

    /// <summary>
    /// Wraps the header view in a control that can be placed in a layout; Activate ties the view to
    /// this control.
    /// </summary>
    public sealed class ScrollableControlColumnControlAux2 : BasicControl
    {
        public ScrollableControlColumnControlAux2(ProfileDefinitionView main)
        {
            view = new ScrollableControlColumnViewAux2(main);
            view.Activate(this);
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

    /// <summary>
    /// Each of these controls builds its view from the same owner it is given, so painting and
    /// clicks reach that owner.
    /// </summary>
    public sealed class ScrollableControlColumnControlAux : BasicControl
    {
        public ScrollableControlColumnControlAux(ProfilePlotView main)
        {
            view = new ScrollableControlColumnViewAux(main);
            view.Activate(this);
        }
    }

    public sealed class ScrollableControlMainControlAux : BasicControl
    {
        public ScrollableControlMainControlAux(ProfilePlotView main)
        {
            view = new ScrollableControlMainViewAux(main);
            view.Activate(this);
        }
    }

    /// <summary>
    /// All profiles of the matrix in one plot: each row is a line through its values at the
    /// centres of the expression columns, styled as getPointProperties gives it, with the
    /// selected rows drawn last in the control's selection colour. Box plots of the columns can be
    /// shown, and the column names are written above in their colours. A click selects the
    /// profile under the cursor (with Ctrl it is added to or removed from the selection) and a
    /// click beside every profile clears the selection. The value axis on the left zooms by
    /// dragging.
    /// </summary>
    public class ProfilePlotView : UserControl
    {
        /// <summary>
        /// Filled by Init, one name per expression column.
        /// </summary>
        private string[] columnNames = new string[0];
        /// <summary>
        /// Stays -1 until Init runs; painting and clicks do nothing while it is below 1.
        /// </summary>
        private int columnCount = -1;
        /// <summary>
        /// One entry per column, from GetBoxPlot; PaintBoxPlots reads indices 0 to 4 and skips null
        /// entries.
        /// </summary>
        private double[][] boxPlots = new double[0][];
        /// <summary>
        /// Cached pictures of header and plot area, owned and disposed here; null means they are
        /// drawn anew on the next paint.
        /// </summary>
        private Bitmap columnViewBuffer;
        private Bitmap mainViewBuffer;
        /// <summary>
        /// Row indices into the matrix; indices outside it are ignored when drawing.
        /// </summary>
        private int[] selection = new int[0];
        /// <summary>
        /// Match the 40-pixel sizes set in InitializeComponent; the setters replace the table's
        /// first column or row style.
        /// </summary>
        private int rowHeaderWidth = 40;
        private int columnHeaderHeight = 40;
        private TableLayoutPanel tableLayoutPanel1;
        private ScrollableControlMainControlAux mainView;
        private NumericAxis rowView;
        private ScrollableControlColumnControlAux columnView;
        private Panel cornerView;
        private ProfilePlotControl profilePlotControl;
        /// <summary>
        /// Gives the line and symbol style of a row by its index; painting and hit testing do
        /// nothing while it is null.
        /// </summary>
        public GetSymbolLineProperties getPointProperties;

        /// <summary>
        /// Raised only after a click in the plot changes the selection, not by the Selection
        /// setter.
        /// </summary>
        public event EventHandler SelectionChanged;

        public ProfilePlotView()
        {
            this.InitializeComponent();
            this.ResizeRedraw = true;
            // Every zoom of the value axis drops the cached pictures, because the y positions of
            // profiles depend on the zoom.
            this.rowView.GetView().OnZoomChange += this.RowViewOnZoomChange;
        }

        internal ProfilePlotControl ProfilePlotControl
        {
            get { return this.profilePlotControl; }
            set { this.profilePlotControl = value; }
        }

        /// <summary>
        /// The selected matrix rows. Setting it only redraws on the next paint; SelectionChanged
        /// is raised for selections made in the plot.
        /// </summary>
        public int[] Selection
        {
            get { return this.selection; }
            // A null value becomes an empty array, so the loops over the selection need no null
            // check.
            set { this.selection = value ?? new int[0]; }
        }

        /// <summary>
        /// The value range shown, bottom to top.
        /// </summary>
        public float Min
        {
            get { return (float) this.rowView.GetView().ZoomMin; }
        }

        public float Max
        {
            get { return (float) this.rowView.GetView().ZoomMax; }
        }

        public int RowHeaderWidth
        {
            get { return this.rowHeaderWidth; }
            set
            {
                this.rowHeaderWidth = value;
                // Replaces the style at index 0, which InitializeComponent created.
                this.tableLayoutPanel1.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, value);
            }
        }

        public int ColumnHeaderHeight
        {
            get { return this.columnHeaderHeight; }
            set
            {
                this.columnHeaderHeight = value;
                this.tableLayoutPanel1.RowStyles[0] = new RowStyle(SizeType.Absolute, value);
            }
        }

        /// <summary>
        /// ProfilePlotControl must be set first. The axis spans the values of all rows with a
        /// margin of 5% of their range on either side (1 when all values are equal).
        /// </summary>
        public void Init()
        {
            ProfilePlotResult result = this.profilePlotControl.plotResult;
            IMatrixData matrixData = result.matrixData;
            this.columnCount = matrixData.ExpressionColumnCount;
            // Names and box plots are copied now; later changes to the matrix are not seen until
            // Init runs again.
            this.columnNames = matrixData.ExpressionColumnNames.ToArray();
            this.boxPlots = new double[this.columnCount][];
            for (int j = 0; j < this.columnCount; j++)
                this.boxPlots[j] = result.GetBoxPlot(j);
            double min;
            double max;
            ValueRange.Get(matrixData.ExpressionValues, out min, out max);
            // For values 2 to 10 the margin is 0.4 and the axis spans 1.6 to 10.4; if every value
            // is 5 the margin is 1 and the axis spans 4 to 6, so it never has zero width.
            double margin = max > min ? 0.05 * (max - min) : 1;
            NumericAxisView axis = this.rowView.GetView();
            // Total and zoom limits are set alike, so any earlier zoom is reset to the whole
            // range.
            axis.TotalMin = min - margin;
            axis.ZoomMin = min - margin;
            axis.TotalMax = max + margin;
            axis.ZoomMax = max + margin;
            this.InvalidateBackgroundImages();
        }

        private void RowViewOnZoomChange(object source, double min, double max)
        {
            this.InvalidateBackgroundImages();
            // Passing true also invalidates the child controls, so the plot area and header
            // repaint, not only this control.
            this.Invalidate(true);
        }

        /// <summary>
        /// Both pictures are drawn anew on the next paint. Call this after any change of the
        /// styles, the selection, the zoom or the size.
        /// </summary>
        public void InvalidateBackgroundImages()
        {
            if (this.columnViewBuffer != null)
            {
                // Disposed before being dropped so the bitmap's GDI+ memory is freed at once
                // instead of at finalization.
                this.columnViewBuffer.Dispose();
                this.columnViewBuffer = null;
            }
            if (this.mainViewBuffer != null)
            {
                this.mainViewBuffer.Dispose();
                this.mainViewBuffer = null;
            }
        }

        /// <summary>
        /// Saves the plot with its axis and column names as an image file the user picks.
        /// </summary>
        public void Print()
        {
            Printing.PrintVisibleSize(this, "Profile plot");
        }

        protected override void OnResize(EventArgs e)
        {
            // Dropped before the base handler, which with ResizeRedraw set invalidates the
            // control, so the next paint rebuilds at the new size.
            this.InvalidateBackgroundImages();
            base.OnResize(e);
        }

        /// <summary>
        /// x and y are not used; the cached picture always goes to the top left corner.
        /// </summary>
        public void PaintMainView(IGraphics g, int x, int y, int width, int height)
        {
            // A Bitmap cannot have a zero or negative size.
            if (width <= 0 || height <= 0)
                return;
            // The picture is reused while its size matches; a size change rebuilds it even without
            // an earlier invalidation.
            if (this.mainViewBuffer == null || this.mainViewBuffer.Width != width || this.mainViewBuffer.Height != height)
                this.CreateMainViewBitmap(width, height);
            g.DrawImageUnscaled(this.mainViewBuffer, 0, 0);
        }

        public void PaintColumnView(IGraphics g, int x, int width)
        {
            // The header height comes from ColumnHeaderHeight, not from the view, so the picture
            // keeps the table row's height.
            if (width <= 0 || this.ColumnHeaderHeight <= 0)
                return;
            if (this.columnViewBuffer == null || this.columnViewBuffer.Width != width ||
                this.columnViewBuffer.Height != this.ColumnHeaderHeight)
                this.CreateColumnViewBitmap(width);
            g.DrawImageUnscaled(this.columnViewBuffer, 0, 0);
        }

        private void CreateMainViewBitmap(int width, int height)
        {
            if (this.mainViewBuffer != null)
                this.mainViewBuffer.Dispose();
            this.mainViewBuffer = new Bitmap(width, height);
            using (Graphics graphics = Graphics.FromImage(this.mainViewBuffer))
            {
                CGraphics g = new CGraphics(graphics);
                // White background first, since a new Bitmap starts transparent.
                g.FillRectangle(Brushes.White, 0, 0, width, height);
                // Profiles are drawn without antialiasing, unlike the header text.
                this.PaintProfiles(g, width, height);
            }
        }

        private void CreateColumnViewBitmap(int width)
        {
            if (this.columnViewBuffer != null)
                this.columnViewBuffer.Dispose();
            this.columnViewBuffer = new Bitmap(width, this.ColumnHeaderHeight);
            using (Graphics graphics = Graphics.FromImage(this.columnViewBuffer))
            {
                CGraphics g = new CGraphics(graphics);
                g.FillRectangle(Brushes.White, 0, 0, width, this.ColumnHeaderHeight);
                // Antialiasing smooths the rotated column names.
                g.SmoothingMode = SmoothingMode.AntiAlias;
                this.PaintColumnNames(g, width);
                g.SmoothingMode = SmoothingMode.Default;
            }
        }

        /// <summary>
        /// Grid lines at the column centres, then the unselected profiles, the box plots and the
        /// selected profiles, so that the selection stays on top.
        /// </summary>
        private void PaintProfiles(IGraphics g, int width, int height)
        {
            if (this.profilePlotControl == null || this.columnCount < 1 || this.getPointProperties == null)
                return;
            IMatrixData matrixData = this.profilePlotControl.plotResult.matrixData;
            // Each column owns a slot of equal width with its centre at (j + 0.5) * slot: for
            // width 400 and 4 columns the centres are at 50, 150, 250 and 350.
            double slot = (double) width / this.columnCount;
            for (int j = 0; j < this.columnCount; j++)
            {
                int x = (int) ((j + 0.5) * slot);
                g.DrawLine(Pens.LightGray, x, 0, x, height);
            }
            // A lookup by row so that the first pass can skip selected rows directly.
            bool[] isSelected = new bool[matrixData.RowCount];
            foreach (int row in this.selection)
            {
                // Indices outside the matrix are ignored here and again in the last pass.
                if (row >= 0 && row < isSelected.Length)
                    isSelected[row] = true;
            }
            for (int row = 0; row < matrixData.RowCount; row++)
            {
                if (isSelected[row])
                    continue;
                SymbolLineProperties slp = this.getPointProperties(row);
                this.PaintProfile(g, matrixData.GetExpressionRow(row), slot, height, slp.LineProperties.Color,
                    slp.SymbolProperties.Color, slp);
            }
            // Box plots go between the two passes: over the unselected profiles, under the
            // selected ones.
            if (this.profilePlotControl.ShowBoxPlots)
                this.PaintBoxPlots(g, slot, height);
            Color selectionColor = this.profilePlotControl.SelectionColor;
            // In selection order, so a row listed twice is drawn twice. Line and symbol take the
            // selection colour but keep the row's width, size and symbol type.
            foreach (int row in this.selection)
            {
                if (row < 0 || row >= isSelected.Length)
                    continue;
                SymbolLineProperties slp = this.getPointProperties(row);
                this.PaintProfile(g, matrixData.GetExpressionRow(row), slot, height, selectionColor, selectionColor, slp);
            }
        }

        /// <summary>
        /// Lines join the values of adjacent columns when the line width is positive; a value
        /// whose neighbour is NaN gets a short stub towards it, as in the profile editor. Symbols
        /// are drawn at the values when the symbol type is 0 or more.
        /// </summary>
        private void PaintProfile(IGraphics g, float[] values, double slot, int height, Color lineColor, Color symbolColor,
            SymbolLineProperties slp)
        {
            int lineWidth = slp.LineProperties.Width;
            if (lineWidth > 0)
            {
                using (Pen pen = new Pen(lineColor, lineWidth))
                {
                    // One segment per pair of neighbouring columns, so n columns give n - 1
                    // segments.
                    for (int i = 0; i < this.columnCount - 1; i++)
                    {
                        int x1 = (int) ((i + 0.5) * slot);
                        int x2 = (int) ((i + 1.5) * slot);
                        float p1 = values[i];
                        float p2 = values[i + 1];
                        // At most 8 pixels and under half the gap: a slot of 100 gives 8, a slot
                        // of 10 gives 10 / 2 - 1 = 4.
                        int stub = Math.Min(8, (x2 - x1) / 2 - 1);
                        // When both ends are NaN nothing is drawn for this pair.
                        if (!float.IsNaN(p1) && !float.IsNaN(p2))
                            g.DrawLine(pen, x1, this.ToView(p1, height), x2, this.ToView(p2, height));
                        else if (!float.IsNaN(p1))
                            g.DrawLine(pen, x1, this.ToView(p1, height), x1 + stub, this.ToView(p1, height));
                        else if (!float.IsNaN(p2))
                            g.DrawLine(pen, x2 - stub, this.ToView(p2, height), x2, this.ToView(p2, height));
                    }
                }
            }
            int type = slp.SymbolProperties.Type;
            // Types outside the symbol table, negative or too large, draw no symbols.
            if (type < 0 || type >= SymbolType.allSymbols.Length)
                return;
            using (Pen pen = new Pen(symbolColor))
            using (Brush brush = new SolidBrush(symbolColor))
            {
                for (int j = 0; j < this.columnCount; j++)
                {
                    // Missing values get no symbol.
                    if (float.IsNaN(values[j]))
                        continue;
                    SymbolType.allSymbols[type].Draw(slp.SymbolProperties.Size, (int) ((j + 0.5) * slot),
                        this.ToView(values[j], height), g, pen, brush);
                }
            }
        }

        /// <summary>
        /// Per column, in its colour: a box from the lower to the upper quartile with a line at
        /// the median, and whiskers with end caps out to the minimum and maximum.
        /// </summary>
        private void PaintBoxPlots(IGraphics g, double slot, int height)
        {
            // Half the box width is 0.2 of the slot, held between 2 and 15 pixels: a slot of 30
            // gives 6, a slot of 100 gives 15, a slot of 5 gives 2.
            int halfWidth = (int) Math.Max(2, Math.Min(15, 0.2 * slot));
            for (int j = 0; j < this.columnCount; j++)
            {
                double[] box = this.boxPlots[j];
                if (box == null)
                    continue;
                int x = (int) ((j + 0.5) * slot);
                // All five values go through the same axis mapping as the profiles, so the boxes
                // zoom with them.
                int yMin = this.ToView((float) box[0], height);
                int yLow = this.ToView((float) box[1], height);
                int yMedian = this.ToView((float) box[2], height);
                int yHigh = this.ToView((float) box[3], height);
                int yMax = this.ToView((float) box[4], height);
                using (Pen pen = new Pen(this.profilePlotControl.GetColumnColor(j), this.profilePlotControl.plotResult.boxPlotLineWidth))
                {
                    // The box starts at yHigh and is yLow - yHigh tall, which is positive only
                    // while larger values map to smaller y.
                    g.DrawRectangle(pen, x - halfWidth, yHigh, 2 * halfWidth, yLow - yHigh);
                    g.DrawLine(pen, x - halfWidth, yMedian, x + halfWidth, yMedian);
                    g.DrawLine(pen, x, yHigh, x, yMax);
                    g.DrawLine(pen, x, yLow, x, yMin);
                    // End caps reach half of halfWidth either side: for halfWidth 15 that is 7
                    // pixels by integer division.
                    g.DrawLine(pen, x - halfWidth / 2, yMax, x + halfWidth / 2, yMax);
                    g.DrawLine(pen, x - halfWidth / 2, yMin, x + halfWidth / 2, yMin);
                }
            }
        }

        /// <summary>
        /// The column names, written downwards at the column centres in their colours. The font
        /// size is the slot width minus 3, at most the control's font size; below 2 no name is
        /// written.
        /// </summary>
        private void PaintColumnNames(IGraphics g, int width)
        {
            if (this.columnCount < 1 || this.profilePlotControl == null)
                return;
            // For width 400 and 4 columns the slot rounds to 100 and the size is 97, capped at
            // fontSize; for width 40 and 10 columns it is 4 - 3 = 1, so no names are written.
            int size = Math.Min((int) Math.Round((double) width / this.columnCount) - 3, this.profilePlotControl.fontSize);
            if (size < 2)
                return;
            double slot = (double) width / this.columnCount;
            using (StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical))
            using (Font font = new Font("Arial", size, FontStyle.Regular))
            {
                for (int i = 0; i < this.columnCount; i++)
                {
                    // Vertical text starts at x, so it is moved left by 0.6 of the font's line
                    // height to sit about on the column centre.
                    int x = (int) ((i + 0.5) * slot) - (int) (0.6f * font.Height);
                    // A brush per column because each column has its own colour.
                    using (Brush brush = new SolidBrush(this.profilePlotControl.GetColumnColor(i)))
                        g.DrawString(this.columnNames[i], font, brush, new Point(x, 0), format);
                }
            }
        }

        /// <summary>
        /// The y of a value in a main view of the given height, as the axis beside it shows it.
        /// </summary>
        private int ToView(float value, int height)
        {
            // Rounded to whole pixels for drawing; GetProfileAt uses the unrounded mapping.
            return (int) Math.Round(this.rowView.GetView().ModelToView(value, height));
        }

        public void OnMouseClickMainView(BasicMouseEventArgs e)
        {
            if (this.profilePlotControl == null || this.columnCount < 1 || this.getPointProperties == null)
                return;
            // e.Width and e.Height give the plot area's size, from which the slots are computed as
            // in painting.
            int row = this.GetProfileAt(e.X, e.Y, e.Width, e.Height);
            if (row < 0)
            {
                // A miss with Ctrl held leaves the selection unchanged.
                if (!e.ControlPressed)
                    this.profilePlotControl.ClearSelectionButtonClick();
                return;
            }
            // Without Ctrl the list starts empty, so the hit row becomes the only selection even
            // if it was already selected; with Ctrl it is toggled in a copy of the current
            // selection.
            List<int> sel = e.ControlPressed ? new List<int>(this.selection) : new List<int>();
            if (sel.Contains(row))
                sel.Remove(row);
            else
                sel.Add(row);
            // The selection is kept sorted ascending.
            sel.Sort();
            this.selection = sel.ToArray();
            // The new selection only appears after the cached pictures are dropped.
            this.InvalidateBackgroundImages();
            this.Invalidate(true);
            // Raised after the selection is stored and a repaint requested, so handlers read the
            // new Selection.
            if (this.SelectionChanged != null)
                this.SelectionChanged(this, EventArgs.Empty);
        }

        /// <summary>
        /// The row whose drawn profile passes closest to (x, y), within 4 pixels plus half its
        /// line width, or -1. Between two column centres a profile's y is that of its line there;
        /// near a column centre it is also hit at its value there (a symbol or the end of a line).
        /// Profiles with neither line nor symbol cannot be hit.
        /// </summary>
        private int GetProfileAt(int x, int y, int width, int height)
        {
            IMatrixData matrixData = this.profilePlotControl.plotResult.matrixData;
            double slot = (double) width / this.columnCount;
            // pos is x in column units, column j's centre at pos = j: for slot 100 and x = 180,
            // pos = 1.3, so the segment from column 1 to 2 is tested and the nearest centre, 150,
            // is 30 pixels away, too far for a centre hit.
            double pos = x / slot - 0.5;
            // Left of the first centre left is -1, right of the last centre right equals
            // columnCount; no segment is tested there.
            int left = (int) Math.Floor(pos);
            int right = left + 1;
            // Clamped so that clicks beyond the outer centres still test the first or last column.
            int nearest = Math.Max(0, Math.Min(this.columnCount - 1, (int) Math.Round(pos)));
            // A centre hit needs x within 4 pixels of the nearest centre: x = 152 with slot 100
            // qualifies.
            bool nearCentre = Math.Abs((nearest + 0.5) * slot - x) <= 4;
            int best = -1;
            double bestDist = double.MaxValue;
            for (int row = 0; row < matrixData.RowCount; row++)
            {
                SymbolLineProperties slp = this.getPointProperties(row);
                int lineWidth = slp.LineProperties.Width;
                if (lineWidth <= 0 && slp.SymbolProperties.Type < 0)
                    continue;
                float[] values = matrixData.GetExpressionRow(row);
                // A line of width 2 can be hit up to 5 pixels away.
                double tolerance = 4 + Math.Max(0, lineWidth) / 2.0;
                double d = double.MaxValue;
                if (lineWidth > 0 && left >= 0 && right < this.columnCount && !float.IsNaN(values[left]) &&
                    !float.IsNaN(values[right]))
                {
                    double y1 = this.rowView.GetView().ModelToView(values[left], height);
                    double y2 = this.rowView.GetView().ModelToView(values[right], height);
                    // Linear interpolation between the two column values, matching the straight
                    // segment drawn between the centres.
                    d = Math.Abs(y1 + (pos - left) * (y2 - y1) - y);
                }
                if (nearCentre && !float.IsNaN(values[nearest]))
                {
                    d = Math.Min(d, Math.Abs(this.rowView.GetView().ModelToView(values[nearest], height) - y));
                    // A symbol of size 10 widens the tolerance to 9 pixels.
                    tolerance = Math.Max(tolerance, 4 + slp.SymbolProperties.Size / 2.0);
                }
                // Strict comparison keeps the earlier row when two are equally close.
                if (d <= tolerance && d < bestDist)
                {
                    best = row;
                    bestDist = d;
                }
            }
            return best;
        }

        /// <summary>
        /// A 2 by 2 table: empty corner top left, column names top right, the value axis bottom
        /// left and the plot bottom right; the first row and column are 40 pixels, the rest fills
        /// the control.
        /// </summary>
        private void InitializeComponent()
        {
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.mainView = new PluginBasic.Profile.ScrollableControlMainControlAux(this);
            this.rowView = new BaseLib.Forms.Axis.NumericAxis();
            this.columnView = new PluginBasic.Profile.ScrollableControlColumnControlAux(this);
            this.cornerView = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            this.tableLayoutPanel1.ColumnCount = 2;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.mainView, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.rowView, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.columnView, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.cornerView, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(391, 372);
            this.mainView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.mainView.Margin = new System.Windows.Forms.Padding(0);
            this.mainView.Name = "mainView";
            this.rowView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.rowView.Margin = new System.Windows.Forms.Padding(0);
            this.rowView.Name = "rowView";
            this.rowView.GetView().Positioning = BaseLib.Forms.Axis.AxisPositioning.Left;
            this.rowView.GetView().Reverse = true;
            this.rowView.BackColor = System.Drawing.Color.White;
            this.rowView.GetView().Configurable = true;
            this.columnView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnView.Margin = new System.Windows.Forms.Padding(0);
            this.columnView.Name = "columnView";
            this.cornerView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.cornerView.Margin = new System.Windows.Forms.Padding(0);
            this.cornerView.Name = "cornerView";
            this.cornerView.BackColor = System.Drawing.Color.White;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Name = "ProfilePlotView";
            this.Size = new System.Drawing.Size(409, 390);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
