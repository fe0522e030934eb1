/*
 * Shows an editable reference profile as a grid: one vertical slot per expression column, a
 * numeric value axis on the left, column names across the top and a white corner cell. Mouse
 * clicks and drags near a slot's centre line set or clear that column's value in the owning
 * ProfilePlotControl and then redraw. The main area and column header are painted into cached
 * bitmaps that are built on first paint and dropped on zoom, scroll, resize or edit, so the next
 * paint rebuilds them. Init must run after ProfilePlotControl is set, because until then
 * columnCount stays -1 and the grid lines and column names are skipped.
 */
using BaseLib.Forms.Base;
using BaseLib.Forms.Axis;
using System;
using Utils;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using PerseusApi.Matrix;
using BaseLib.Symbol;
using System.IO;
using BaseLib.Graphic;

namespace PluginBasic.Profile {
	public class ProfileDefinitionView : UserControl {

		private string[] columnNames;
		private Bitmap columnViewBuffer;
		private Bitmap mainViewBuffer;
		private int columnCount = -1;
		/// <summary>
		/// Colours and sizes used for every painted profile: red symbols and a solid orange line
		/// two pixels wide.
		/// </summary>
		public SymbolLineProperties defaultProperties = new SymbolLineProperties(new SymbolProperties(Color.Red, 7, 9), new LineProperties(Color.Orange, 2, DashStyle.Solid));
		private int visibleX;
		private int visibleY;
		private int rowHeaderWidth = 40;
		protected int columnHeaderHeight = 40;
		private TableLayoutPanel tableLayoutPanel2;
		private ScrollableControlMainControlAux2 mainView;
		public NumericAxis rowView;
		private ScrollableControlColumnControlAux2 columnView;
		private Panel cornerView;
		private ProfilePlotControl profilePlotControl;

		public event EventHandler SelectionChanged;

		internal ProfilePlotControl ProfilePlotControl {
			get {return profilePlotControl;}
			set {profilePlotControl = value;}
		}

		private double HorizFactor {
			get {
				return columnCount != -1 ? (double)columnCount / (double)columnCount : 1.0;
			}
		}
		public int TotalWidth {
			get {
				return (int)Math.Round((double)(Width - RowHeaderWidth) * HorizFactor);
			}
		}

		public int TotalHeight {
			get {
				return (int)Math.Round(1.0 * (double)(Height - ColumnHeaderHeight));
			}
		}

		/// <summary>
		/// ResizeRedraw repaints on resize, and the zoom handler drops the cached bitmaps so the
		/// profile is redrawn against the new axis range.
		/// </summary>
		public ProfileDefinitionView() {
			InitializeComponent();
			ResizeRedraw = true;
			rowView.GetView().OnZoomChange += new ZoomChangeHandler(rowView_OnZoomChange);
		}

		private void rowView_OnZoomChange(object source, double min, double max) {
			InvalidateBackgroundImages();
			Invalidate(true);
		}

		/// <summary>
		/// Raises SelectionChanged only when a handler is attached.
		/// </summary>
		internal void FireSelectionChanged() {
			if (SelectionChanged != null) {
				SelectionChanged(this, new EventArgs());
			}
		}

		/// <summary>
		/// The main button sets the column's value from the cursor height, while any other button
		/// stores NaN, which clears that column's point.
		/// </summary>
		public void OnMouseClickMainView(BasicMouseEventArgs e) {
			int singleColumnIndex = GetSingleColumnIndex(e.X);
			if (singleColumnIndex >= 0) {
				ProfilePlotControl.SetReferenceProfileAt(singleColumnIndex, !e.IsMainButton ? float.NaN : ToModel(e.Y));
				InvalidateBackgroundImages();
				Invalidate(true);
			}
		}
		public void OnMouseDraggedMainView(BasicMouseEventArgs e) {
			int singleColumnIndex = GetSingleColumnIndex(e.X);
			if (singleColumnIndex >= 0) {
				ProfilePlotControl.SetReferenceProfileAt(singleColumnIndex, ToModel(e.Y));
				InvalidateBackgroundImages();
				Invalidate(true);
			}
		}

		/// <summary>
		/// Finds the column whose centre line lies within 4 pixels of x, or returns -1. With
		/// VisibleWidth 300 and 10 columns the slot is 30: x=47 falls in column 1, whose centre is
		/// 45, so 1 is returned; x=52 is 7 pixels off that centre, giving -1.
		/// </summary>
		private int GetSingleColumnIndex(int x) {double slot = (double)VisibleWidth / (double)columnCount;int column = (int)((double)x / slot);if (column < 0 || column >= columnCount) {return -1;}int centre = (int)(((double)column + 0.5) * slot);return (Math.Abs(centre - x) <= 4) ? column : (-1);}

		/// <summary>
		/// The position and size are used only when the buffer has to be rebuilt; the cached bitmap
		/// is always drawn at the origin.
		/// </summary>
		public void PaintMainView(IGraphics g, int x, int y, int width, int height) {
			if (mainViewBuffer == null) {
				CreateMainViewBitmap(x, y, width, height);
			}
			g.DrawImageUnscaled(mainViewBuffer, 0, 0);
		}

		public void PaintRowView(IGraphics g, int y, int height) {
			Brush brush = new SolidBrush(Color.White);
			g.FillRectangle(brush, 0f, 0f, RowHeaderWidth, height);
			brush.Dispose();
		}


		public void PaintColumnView(IGraphics g, int x, int width) {
			if (columnViewBuffer == null) {
				CreateColumnViewBitmap(x, width);
			}
			g.DrawImageUnscaled(columnViewBuffer, 0, 0);
		}

		/// <summary>
		/// Paints the white background first, then the grid lines, then the profiles, so the
		/// profile lines and symbols sit above the grid.
		/// </summary>
		public void CreateMainViewBitmap(int x, int y, int width, int height) {
			if (mainViewBuffer != null) {
				mainViewBuffer.Dispose();
			}
			mainViewBuffer = new Bitmap(width, height);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(mainViewBuffer);
			CGraphics cGraphics = new CGraphics(graphics);
			Brush brush = new SolidBrush(Color.White);
			cGraphics.FillRectangle(brush, 0f, 0f, width, height);
			PaintGridLines(cGraphics, width, height);
			PaintProfiles(cGraphics, width);
			brush.Dispose();
			graphics.Dispose();
		}

		/// <summary>
		/// Joins two neighbouring slot centres with a line when both values are present. When only
		/// one is present, a short horizontal stub of at most 8 pixels is drawn from that side:
		/// with a 30-pixel slot, (30/2)-1=14 is capped to 8. When both are NaN, nothing is drawn.
		/// </summary>
		private void PaintProfile(IGraphics g, float p1, float p2, int x1, int x2, Pen pen) {
			if (!float.IsNaN(p1) && !float.IsNaN(p2)) {
				int y1 = ToView(p1);
				int y2 = ToView(p2);
				g.DrawLine(pen, x1, y1, x2, y2);
			} else {
				int stub = Math.Min(8, (x2 - x1) / 2 - 1);
				if (!float.IsNaN(p1)) {
					int y1 = ToView(p1);
					g.DrawLine(pen, x1, y1, x1 + stub, y1);
				} else if (!float.IsNaN(p2)) {
					int y2 = ToView(p2);
					g.DrawLine(pen, x2 - stub, y2, x2, y2);
				}
			}
		}

		/// <summary>
		/// Maps a value to a pixel row within the area below the header, with higher values nearer
		/// the top. With Height 400, header 40, Min 0, Max 10, the value 5 gives 360-0.5*360=180.
		/// ToModel is the inverse, so y=180 maps back to 5.
		/// </summary>
		private int ToView(float p) {
			return (int)((float)Height - (float)ColumnHeaderHeight - (p - Min) / (Max - Min) * (float)(Height - ColumnHeaderHeight));
		}

		private float ToModel(int y) {
			return Min + (float)(Height - ColumnHeaderHeight - y) / (float)(Height - ColumnHeaderHeight) * (Max - Min);
		}

		private float Min {
			get { return (float)rowView.GetView().ZoomMin; }
		}

		private float Max {
			get { return (float)rowView.GetView().ZoomMax; }
		}

		/// <summary>
		/// Lines between neighbours are skipped when the line width is not positive, and symbols
		/// are skipped when the symbol type is negative. A non-negative type indexes
		/// SymbolType.allSymbols.
		/// </summary>
		private void PaintProfile(IGraphics g, int width, Color lineColor, Color symbolColor, SymbolLineProperties slp) {
			int lineWidth = slp.LineProperties.Width;
			Pen linePen = new Pen(lineColor, lineWidth);
			Pen symbolPen = new Pen(symbolColor);
			Brush brush = new SolidBrush(symbolColor);
			double slot = (double)width / (double)columnCount;
			if (lineWidth > 0) {
				for (int i = 0; i < columnCount - 1; i++) {
					int x = (int)(((double)i + 0.5) * slot);
					int nextX = (int)(((double)i + 1.5) * slot);
					PaintProfile(g, ProfilePlotControl.GetReferenceProfileAt(i), ProfilePlotControl.GetReferenceProfileAt(i + 1), x, nextX, linePen);
				}
			}
			for (int j = 0; j < columnCount; j++) {
				int x = (int)(((double)j + 0.5) * slot);
				float referenceProfileAt = ProfilePlotControl.GetReferenceProfileAt(j);
				if (!float.IsNaN(referenceProfileAt)) {
					int type = slp.SymbolProperties.Type;
					if (type >= 0) {
						int y = ToView(referenceProfileAt);
						SymbolType symbolType = SymbolType.allSymbols[type];
						int size = slp.SymbolProperties.Size;
						symbolType.Draw(size, x, y, g, symbolPen, brush);
					}
				}
			}
			linePen.Dispose();
			symbolPen.Dispose();
			brush.Dispose();
		}

		/// <summary>
		/// Does nothing until a ProfilePlotControl is attached, and paints with the colours in
		/// defaultProperties.
		/// </summary>
		private void PaintProfiles(IGraphics g, int width) {
			if (ProfilePlotControl == null) {
				return;
			}
			IMatrixData matrixData = ProfilePlotControl.plotResult.matrixData;
			for (int i = 0; i < matrixData.RowCount; i++) {
				PaintProfile(g, width, defaultProperties.LineProperties.Color, defaultProperties.SymbolProperties.Color, defaultProperties);
			}
		}

		/// <summary>
		/// Grid lines are drawn only when a slot is wide enough: with width 300 and 100 columns,
		/// round(3)-3=0 is below 2, so no lines appear.
		/// </summary>
		private void PaintGridLines(IGraphics g, int width, int height) {
			Pen lightGray = Pens.LightGray;
			if (columnCount == -1) {
				return;
			}
			int size = (int)Math.Round((double)width / (double)columnCount) - 3;
			size = Math.Min(size, 10);
			if (size >= 2) {
				double slot = (double)width / (double)columnCount;
				for (int i = 0; i < columnCount; i++) {
					int x = (int)(((double)i + 0.5) * slot);
					g.DrawLine(lightGray, x, 0f, x, height);
				}
			}
		}

		/// <summary>
		/// The bitmap height is fixed to the header height; drawing is delegated to the IGraphics
		/// overload, which PDF export also calls directly.
		/// </summary>
		public void CreateColumnViewBitmap(int x, int width) {
			if (columnViewBuffer != null) {
				columnViewBuffer.Dispose();
			}
			columnViewBuffer = new Bitmap(width, ColumnHeaderHeight);
			System.Drawing.Graphics graphics = System.Drawing.Graphics.FromImage(columnViewBuffer);
			CreateColumnViewBitmap(new CGraphics(graphics), x, width);
			graphics.Dispose();
		}

		public void CreateColumnViewBitmap(IGraphics g, int x, int width) {
			Brush brush = new SolidBrush(Color.White);
			g.FillRectangle(brush, 0f, 0f, width, ColumnHeaderHeight);
			// Antialiasing is switched on only for the column names and reset afterwards.
			g.SmoothingMode = SmoothingMode.AntiAlias;
			PaintColumnNames(g, width);
			g.SmoothingMode = SmoothingMode.Default;
		}

		private void PaintColumnNames(IGraphics g, int width) {
			if (columnCount == -1 || ProfilePlotControl == null) {
				return;
			}
			// The font size is the slot width minus 3, capped at the control's fontSize; names are
			// skipped when this is below 2.
			int size = (int)Math.Round((double)width / (double)columnCount) - 3;
			size = Math.Min(size, ProfilePlotControl.fontSize);
			if (size >= 2) {
				StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical);
				Font font = new Font("Arial", size, FontStyle.Regular);
				double slot = (double)width / (double)columnCount;
				for (int i = 0; i < columnCount; i++) {
					// Text runs vertically, so it is shifted left by 0.6 of the font height to
					// centre it on the slot's centre line.
					int x = (int)(((double)i + 0.5) * slot) - (int)(0.6f * font.Height);
					string s = columnNames[i];
					Brush brush = new SolidBrush(ProfilePlotControl.GetColumnColor(i));
					g.DrawString(s, font, brush, new Point(x, 0), format);
					brush.Dispose();
				}
				font.Dispose();
				format.Dispose();
			}
		}

		/// <summary>
		/// Releasing and nulling both buffers makes the next PaintMainView and PaintColumnView
		/// rebuild them with the current state.
		/// </summary>
		public void InvalidateBackgroundImages() {
			if (columnViewBuffer != null) {
				columnViewBuffer.Dispose();
				columnViewBuffer = null;
			}
			if (mainViewBuffer != null) {
				mainViewBuffer.Dispose();
				mainViewBuffer = null;
			}
		}

		/// <summary>
		/// Paints the header, the axis strip and the main area in turn, each under its own clipping
		/// mask.
		/// </summary>
		public void ExportPdf(string filename) {
			using FileStream fileStream = new FileStream(filename, FileMode.CreateNew);
			Util.PdfGraphicsExposed pdfGraphicsExposed = new Util.PdfGraphicsExposed(filename, Width, Height);

			pdfGraphicsExposed.SetClippingMask(Width - RowHeaderWidth, Height, RowHeaderWidth, 0);
			CreateColumnViewBitmap(pdfGraphicsExposed, VisibleX, Width - RowHeaderWidth);

			pdfGraphicsExposed.SetClippingMask(RowHeaderWidth, Height - ColumnHeaderHeight, 0, ColumnHeaderHeight);
			PaintRowView(pdfGraphicsExposed, VisibleY, Height);

			pdfGraphicsExposed.SetClippingMask(Width, Height, RowHeaderWidth, ColumnHeaderHeight);
			PaintMainView(pdfGraphicsExposed, VisibleX, VisibleY, Width, Height);
			pdfGraphicsExposed.Dispose();
			fileStream.Close();
		}

		/// <summary>
		/// Sets the column count and names from the matrix data, and sets both the full range and
		/// the zoom range of the value axis to [min, max].
		/// </summary>
		public void Init(float min, float max) {
			IMatrixData matrixData = ProfilePlotControl.plotResult.matrixData;
			columnCount = matrixData.ExpressionColumnCount;
			rowView.GetView().TotalMin = min;
			rowView.GetView().ZoomMin = min;
			rowView.GetView().TotalMax = max;
			rowView.GetView().ZoomMax = max;
			columnNames = matrixData.ExpressionColumnNames.ToArray();
		}

		/// <summary>
		/// Changing the scroll offset drops the cached bitmaps and repaints only the panes that
		/// scroll in that direction.
		/// </summary>
		public int VisibleX {
			get { return visibleX; }
			set {
				visibleX = value;
				InvalidateBackgroundImages();
				mainView.Invalidate();
				columnView.Invalidate();
			}
		}

		public int VisibleY {
			get { return visibleY; }
			set {
				visibleY = value;
				InvalidateBackgroundImages();
				mainView.Invalidate();
				rowView.Invalidate();
			}
		}

		/// <summary>
		/// Keeps the layout's first column in step with the header width used in painting.
		/// </summary>
		public int RowHeaderWidth {
			get { return rowHeaderWidth; }
			set {
				rowHeaderWidth = value;
				tableLayoutPanel2.ColumnStyles[0] = new ColumnStyle(SizeType.Absolute, rowHeaderWidth);
			}
		}

		public virtual int ColumnHeaderHeight {
			get { return columnHeaderHeight; }
			set {
				columnHeaderHeight = value;
				tableLayoutPanel2.RowStyles[0] = new RowStyle(SizeType.Absolute, value);
			}
		}

		public int VisibleWidth {
			get { return mainView.Width; }
		}

		public int VisibleHeight {
			get { return mainView.Height; }
		}

		/// <summary>
		/// Clamps each scroll offset to the range from 0 to total minus visible minus 1; Max is
		/// applied after Min, so when the content fits the offset becomes 0.
		/// </summary>
		protected override void OnResize(EventArgs e) {
			VisibleX = Math.Max(0, Math.Min(VisibleX, TotalWidth - VisibleWidth - 1));
			VisibleY = Math.Max(0, Math.Min(VisibleY, TotalHeight - VisibleHeight - 1));
			InvalidateBackgroundImages();
			base.OnResize(e);
		}

		#region Component Designer generated code
		private void InitializeComponent() {
			this.tableLayoutPanel2 = new System.Windows.Forms.TableLayoutPanel();
			this.mainView = new PluginBasic.Profile.ScrollableControlMainControlAux2(this);
			this.rowView = new BaseLib.Forms.Axis.NumericAxis();
			this.columnView = new PluginBasic.Profile.ScrollableControlColumnControlAux2(this);
			this.cornerView = new System.Windows.Forms.Panel();
			this.tableLayoutPanel2.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel2
			// 
			this.tableLayoutPanel2.ColumnCount = 2;
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel2.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Controls.Add(this.mainView, 1, 1);
			this.tableLayoutPanel2.Controls.Add(this.rowView, 0, 1);
			this.tableLayoutPanel2.Controls.Add(this.columnView, 1, 0);
			this.tableLayoutPanel2.Controls.Add(this.cornerView, 0, 0);
			this.tableLayoutPanel2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel2.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel2.Margin = new System.Windows.Forms.Padding(0);
			this.tableLayoutPanel2.Name = "tableLayoutPanel2";
			this.tableLayoutPanel2.RowCount = 2;
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel2.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel2.Size = new System.Drawing.Size(391, 372);
			this.tableLayoutPanel2.TabIndex = 0;
			// 
			// mainView
			// 
			this.mainView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.mainView.Location = new System.Drawing.Point(40, 40);
			this.mainView.Margin = new System.Windows.Forms.Padding(0);
			this.mainView.Name = "mainView";
			this.mainView.Size = new System.Drawing.Size(351, 332);
			this.mainView.TabIndex = 0;
			this.mainView.Text = "scrollableControlView1";
			// 
			// rowView
			// 
			this.rowView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rowView.Location = new System.Drawing.Point(0, 40);
			this.rowView.Margin = new System.Windows.Forms.Padding(0);
			this.rowView.Name = "rowView";
			this.rowView.Size = new System.Drawing.Size(40, 332);
			this.rowView.TabIndex = 1;
			this.rowView.Text = "";
			this.rowView.GetView().Positioning = BaseLib.Forms.Axis.AxisPositioning.Left;
			this.rowView.GetView().Reverse = true;
			this.rowView.BackColor = System.Drawing.Color.White;
			this.rowView.GetView().Configurable = true;
			// 
			// columnView
			// 
			this.columnView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.columnView.Location = new System.Drawing.Point(40, 0);
			this.columnView.Margin = new System.Windows.Forms.Padding(0);
			this.columnView.Name = "columnView";
			this.columnView.Size = new System.Drawing.Size(351, 40);
			this.columnView.TabIndex = 2;
			this.columnView.Text = "scrollableControlColumnView1";
			// 
			// cornerView
			// 
			this.cornerView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.cornerView.Location = new System.Drawing.Point(0, 0);
			this.cornerView.Margin = new System.Windows.Forms.Padding(0);
			this.cornerView.Name = "cornerView";
			this.cornerView.Size = new System.Drawing.Size(40, 40);
			this.cornerView.TabIndex = 3;
			this.cornerView.Text = "scrollableControlCornerView1";
			// 
			// ProfileDefinitionView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.tableLayoutPanel2);
			this.Name = "ProfileDefinitionView";
			this.Size = new System.Drawing.Size(409, 390);
			this.tableLayoutPanel2.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Fills the top-left cell, where the axis strip meets the column header, with white.
		/// </summary>
		public virtual void PaintCornerView(IGraphics g) {
			g.FillRectangle(Brushes.White, 0f, 0f, (float)RowHeaderWidth, (float)ColumnHeaderHeight);
		}
	}
}
