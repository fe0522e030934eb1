using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Forms.Scroll;
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;

namespace PluginBasic.Hclust {
    /// <summary>
    /// What the heat maps of clusters and of biclusters share: cells coloured by a colour scale
    /// in a display order of rows and columns, zoomed by the size of a cell; the row header holds,
    /// from left to right, a free area (a tree), the row colour bar and the row names; the column
    /// header, from top to bottom, a free area, the column colour bar and the column names.
    /// </summary>
    public abstract class HeatMap : CompoundScrollableControl {
        private const int scrollBarSize = 18;
        protected ColorScale colorScale;
        protected Action<IData> newMatrix;
        protected Action<string> updateStatusLabel;
        internal RowNameInfo rowNameInfo;
        internal ColumnNameInfo columnNameInfo;
        internal int rowColorBarIndex = -1;
        internal int columnColorBarIndex = -1;
        private int rowNamesWidth;
        private int columnNamesHeight;
        private Color invalidColor = Color.Gray;
        protected double cellWidth = 20;
        protected double cellHeight = 12;
        private bool initialZoom = true;
        private Bitmap mainViewBuffer;
        private Rectangle mainViewBufferArea;
        private Color[] rowBarColors, columnBarColors;

        /// <summary>
        /// The matrix the values come from; null until the data are set.
        /// </summary>
        protected abstract IMatrixData MatrixData { get; }

        /// <summary>
        /// One row per matrix row, one column per entry of ColumnIndices.
        /// </summary>
        protected abstract float[,] Values { get; }

        /// <summary>
        /// The matrix column of each column of Values: expression columns, then numeric columns
        /// as in ClusterUtil.GetColumn.
        /// </summary>
        protected abstract int[] ColumnIndices { get; }

        /// <summary>
        /// The row of Values shown at each position.
        /// </summary>
        protected abstract int[] RowOrderInv { get; }

        protected abstract int[] ColumnOrderInv { get; }
        protected abstract int RowColorBarSize { get; }
        protected abstract int ColumnColorBarSize { get; }
        protected abstract int CellBorderWidth { get; }
        protected abstract Color CellBorderColor { get; }

        protected int RowCount {
            get { return Values.GetLength(0); }
        }

        protected int ColumnCount {
            get { return Values.GetLength(1); }
        }

        public int RowNamesWidth {
            get { return rowNamesWidth; }
            set {
                rowNamesWidth = value;
                Invalidate(true);
            }
        }

        public int ColumnNamesHeight {
            get { return columnNamesHeight; }
            set {
                columnNamesHeight = value;
                Invalidate(true);
            }
        }

        public Color InvalidColor {
            get { return invalidColor; }
            set {
                invalidColor = value;
                InvalidateBackgroundImages();
                Invalidate(true);
            }
        }

        public override int TotalWidth {
            get { return MatrixData == null ? 0 : (int) Math.Round(ColumnCount * cellWidth); }
        }

        public override int TotalHeight {
            get { return MatrixData == null ? 0 : (int) Math.Round(RowCount * cellHeight); }
        }

        protected int MainWidth {
            get { return Width - RowHeaderWidth - RowFooterWidth - scrollBarSize; }
        }

        protected int MainHeight {
            get { return Height - ColumnHeaderHeight - ColumnFooterHeight - scrollBarSize; }
        }

        /// <summary>
        /// The part every SetData does once the data are in place: the names start from the
        /// usual columns, and a change of the colours draws the cells anew.
        /// </summary>
        protected void InitData(ColorScale colorScale, Action<IData> newMatrix, Action<string> updateStatusLabel) {
            this.colorScale = colorScale;
            this.newMatrix = newMatrix;
            this.updateStatusLabel = updateStatusLabel;
            rowNameInfo = new RowNameInfo(MatrixData);
            ClusterUtil.PreSelectRowNames(MatrixData, rowNameInfo);
            columnNameInfo = new ColumnNameInfo(MatrixData);
            ClusterUtil.PreSelectColumnNames(columnNameInfo);
            colorScale.OnColorChange += () => {
                InvalidateBackgroundImages();
                Invalidate(true);
            };
        }

        internal void SetStatusLabelUpdate(Action<string> updateStatusLabel) {
            this.updateStatusLabel = updateStatusLabel;
        }

        protected int RowTreeWidth {
            get { return RowHeaderWidth - RowNamesWidth - RowColorBarWidth; }
        }

        private int RowColorBarWidth {
            get { return rowColorBarIndex >= 0 ? RowColorBarSize : 0; }
        }

        protected int ColumnTreeHeight {
            get { return ColumnHeaderHeight - ColumnNamesHeight - ColumnColorBarHeight; }
        }

        protected int ColumnColorBarHeight {
            get { return columnColorBarIndex >= 0 ? ColumnColorBarSize : 0; }
        }

        /// <summary>
        /// The items shown in a stretch of the view: for each, its position and the pixels from
        /// and up to (excluding) where it is drawn. Items that fall below one pixel are skipped.
        /// </summary>
        protected static List<int[]> Bands(int offset, int length, double cell, int count) {
            List<int[]> bands = new List<int[]>();
            for (int p = Math.Max(0, (int) (offset / cell)); p < count; p++) {
                int from = (int) Math.Round(p * cell) - offset;
                int to = (int) Math.Round((p + 1) * cell) - offset;
                if (from >= length) {
                    break;
                }
                if (to > from && to > 0) {
                    bands.Add(new[] {p, Math.Max(0, from), Math.Min(length, to)});
                }
            }
            return bands;
        }

        /// <summary>
        /// The pixel ranges of the runs of consecutive bands whose positions are selected.
        /// </summary>
        protected static List<int[]> Runs(List<int[]> bands, Func<int, bool> selected) {
            List<int[]> runs = new List<int[]>();
            for (int i = 0; i < bands.Count; i++) {
                if (!selected(bands[i][0])) {
                    continue;
                }
                int j = i;
                while (j + 1 < bands.Count && selected(bands[j + 1][0])) {
                    j++;
                }
                runs.Add(new[] {bands[i][1], bands[j][2]});
                i = j;
            }
            return runs;
        }

        protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height) {
            if (MatrixData == null || width <= 0 || height <= 0) {
                return;
            }
            Rectangle area = new Rectangle(x, y, width, height);
            if (mainViewBuffer == null || mainViewBufferArea != area) {
                if (mainViewBuffer != null) {
                    mainViewBuffer.Dispose();
                }
                mainViewBuffer = CreateCells(x, y, width, height);
                mainViewBufferArea = area;
            }
            g.DrawImageUnscaled(mainViewBuffer, 0, 0);
            PaintSelection(g, Bands(y, height, cellHeight, RowCount), Bands(x, width, cellWidth, ColumnCount));
        }

        /// <summary>
        /// Draws what is selected over the cells; rows and columns are the bands in view.
        /// </summary>
        protected abstract void PaintSelection(IGraphics g, List<int[]> rows, List<int[]> columns);

        /// <summary>
        /// Whether the row at a position is drawn as selected in the names.
        /// </summary>
        protected abstract bool IsRowSelected(int position);

        private Bitmap CreateCells(int x, int y, int width, int height) {
            List<int[]> rows = Bands(y, height, cellHeight, RowCount);
            List<int[]> columns = Bands(x, width, cellWidth, ColumnCount);
            int[] rowOrderInv = RowOrderInv;
            int[] columnOrderInv = ColumnOrderInv;
            UnsafeBitmap bitmap = new UnsafeBitmap(width, height);
            bitmap.LockBitmap();
            bitmap.FillRectangle(BackColor, 0, 0, width, height);
            foreach (int[] r in rows) {
                foreach (int[] c in columns) {
                    float value = Values[rowOrderInv[r[0]], columnOrderInv[c[0]]];
                    Color color = float.IsNaN(value) ? invalidColor : colorScale.GetColor(value);
                    bitmap.FillRectangle(color, c[1], r[1], c[2] - c[1], r[2] - r[1]);
                }
            }
            bitmap.UnlockBitmap();
            if (CellBorderWidth > 0 && cellWidth >= 3 && cellHeight >= 3 && rows.Count > 0 && columns.Count > 0) {
                using (Graphics g = Graphics.FromImage(bitmap.Bitmap))
                using (Pen pen = new Pen(CellBorderColor, CellBorderWidth)) {
                    int bottom = rows[rows.Count - 1][2];
                    int right = columns[columns.Count - 1][2];
                    foreach (int[] r in rows) {
                        g.DrawLine(pen, 0, r[1], right, r[1]);
                    }
                    foreach (int[] c in columns) {
                        g.DrawLine(pen, c[1], 0, c[1], bottom);
                    }
                }
            }
            return bitmap.Bitmap;
        }

        /// <summary>
        /// Draws into the free area of the row header, width pixels wide.
        /// </summary>
        protected virtual void PaintRowTree(IGraphics g, int y, int height, int width) { }

        protected virtual void PaintColumnTree(IGraphics g, int x, int width, int height) { }

        protected override void OnPaintRowHeaderView(IGraphics g, int y, int height) {
            g.FillRectangle(Brushes.White, 0, 0, RowHeaderWidth, height);
            if (MatrixData == null) {
                return;
            }
            PaintRowTree(g, y, height, RowTreeWidth);
            List<int[]> rows = Bands(y, height, cellHeight, RowCount);
            if (RowColorBarWidth > 0) {
                Color[] colors = GetRowBarColors();
                foreach (int[] r in rows) {
                    using (Brush b = new SolidBrush(colors[RowOrderInv[r[0]]])) {
                        g.FillRectangle(b, RowTreeWidth, r[1], RowColorBarWidth, r[2] - r[1]);
                    }
                }
            }
            if (cellHeight < 5) {
                return;
            }
            int x0 = RowHeaderWidth - RowNamesWidth;
            using (Font font = new Font("Arial", (float) Math.Min(9, cellHeight * 0.7))) {
                foreach (int[] r in rows) {
                    if (IsRowSelected(r[0])) {
                        g.FillRectangle(Brushes.LightSkyBlue, x0, r[1], RowNamesWidth, r[2] - r[1]);
                    }
                    g.DrawString(GetRowName(RowOrderInv[r[0]]), font, Brushes.Black, x0 + 2, (int) Math.Round(r[0] * cellHeight) - y);
                }
            }
        }

        protected override void OnPaintColumnHeaderView(IGraphics g, int x, int width) {
            g.FillRectangle(Brushes.White, 0, 0, width, ColumnHeaderHeight);
            if (MatrixData == null) {
                return;
            }
            PaintColumnTree(g, x, width, ColumnTreeHeight);
            List<int[]> columns = Bands(x, width, cellWidth, ColumnCount);
            if (ColumnColorBarHeight > 0) {
                Color[] colors = GetColumnBarColors();
                foreach (int[] c in columns) {
                    using (Brush b = new SolidBrush(colors[ColumnOrderInv[c[0]]])) {
                        g.FillRectangle(b, c[1], ColumnTreeHeight, c[2] - c[1], ColumnColorBarHeight);
                    }
                }
            }
            if (cellWidth < 5) {
                return;
            }
            int y0 = ColumnHeaderHeight - ColumnNamesHeight;
            using (Font font = new Font("Arial", (float) Math.Min(9, cellWidth * 0.7)))
            using (StringFormat format = new StringFormat(StringFormatFlags.DirectionVertical)) {
                foreach (int[] c in columns) {
                    g.DrawString(GetColumnName(ColumnOrderInv[c[0]]), font, Brushes.Black,
                        new Point((int) Math.Round(c[0] * cellWidth) - x, y0 + 2), format);
                }
            }
        }

        protected override void OnMouseMoveMainView(BasicMouseEventArgs e) {
            if (MatrixData == null || updateStatusLabel == null) {
                return;
            }
            int rowPos = (int) ((e.Y + VisibleY) / cellHeight);
            int columnPos = (int) ((e.X + VisibleX) / cellWidth);
            if (rowPos < 0 || rowPos >= RowCount || columnPos < 0 || columnPos >= ColumnCount) {
                updateStatusLabel("");
                return;
            }
            int row = RowOrderInv[rowPos];
            int column = ColumnOrderInv[columnPos];
            string desc = rowNameInfo.GetRowDescription(row);
            updateStatusLabel(GetRowName(row) + (desc.Length > 0 ? " (" + desc + ")" : "") + ", " + GetColumnName(column) + ": " +
                Values[row, column]);
        }

        protected string GetRowName(int row) {
            string name2 = rowNameInfo.GetRowName2(row);
            return rowNameInfo.GetRowName(row) + (name2.Length > 0 ? " " + name2 : "");
        }

        /// <summary>
        /// The name of a column of Values from the source chosen in columnNameInfo: the names, a
        /// category row or, past those, a numeric row. A numeric column has only its name.
        /// </summary>
        protected string GetColumnName(int column) {
            string name = GetColumnEntry(column, columnNameInfo.NameColumnIndex, false);
            string name2 = GetColumnEntry(column, columnNameInfo.Name2ColumnIndex, true);
            return name + (name2.Length > 0 ? " " + name2 : "");
        }

        private string GetColumnEntry(int column, int source, bool second) {
            IMatrixData mdata = MatrixData;
            int ind = ColumnIndices[column];
            if (source < 0) {
                return "";
            }
            if (ind >= mdata.ExpressionColumnCount) {
                return source == 0 ? mdata.NumericColumnNames[ind - mdata.ExpressionColumnCount] : "";
            }
            if (source > mdata.CategoryRowCount) {
                return "" + mdata.NumericRows[source - 1 - mdata.CategoryRowCount][ind];
            }
            return second ? columnNameInfo.GetColumnName2(ind) : columnNameInfo.GetColumnName(ind);
        }

        /// <summary>
        /// A colour per row for the first value of the chosen category column; rows without one
        /// are white.
        /// </summary>
        private Color[] GetRowBarColors() {
            if (rowBarColors == null) {
                rowBarColors = CategoryColors(MatrixData.GetCategoryColumnAt(rowColorBarIndex));
            }
            return rowBarColors;
        }

        protected Color[] GetColumnBarColors() {
            if (columnBarColors == null) {
                IMatrixData mdata = MatrixData;
                string[][] cats = ColumnIndices.Select(ind =>
                    ind < mdata.ExpressionColumnCount ? mdata.GetCategoryRowEntryAt(columnColorBarIndex, ind) : new string[0]).ToArray();
                columnBarColors = CategoryColors(cats);
            }
            return columnBarColors;
        }

        private static Color[] CategoryColors(string[][] cats) {
            string[] firsts = cats.Select(c => c.Length > 0 ? c[0] : "").ToArray();
            string[] values = ArrayUtils.UniqueValues(firsts);
            return firsts.Select(f => f.Length == 0 ? Color.White : Array.IndexOf(values, f).GetPredefinedColor()).ToArray();
        }

        /// <summary>
        /// The column names and colour bar colours (null without a bar) in display order, as the
        /// profile plot takes them.
        /// </summary>
        protected void GetProfileColumns(out string[] names, out Color[] colors) {
            names = ColumnOrderInv.Select(GetColumnName).ToArray();
            colors = ColumnColorBarHeight > 0 ? ColumnOrderInv.Select(j => GetColumnBarColors()[j]).ToArray() : null;
        }

        /// <summary>
        /// The values of a row in display order of the columns.
        /// </summary>
        protected float[] GetProfile(int row) {
            return ColumnOrderInv.Select(j => Values[row, j]).ToArray();
        }

        internal void ScrollToRow(int position) {
            VisibleY = (int) (position * cellHeight) - MainHeight / 2;
        }

        internal void SetFullZoom() {
            if (MatrixData == null || MainWidth <= 0 || MainHeight <= 0) {
                return;
            }
            SetCellSize(MainWidth / (double) ColumnCount, MainHeight / (double) RowCount);
            VisibleX = 0;
            VisibleY = 0;
        }

        internal void ZoomIn() {
            Zoom(1.5);
        }

        internal void ZoomOut() {
            Zoom(1 / 1.5);
        }

        /// <summary>
        /// Scales the cells, keeping the point in the middle of the view where it is.
        /// </summary>
        private void Zoom(double factor) {
            double centerX = (VisibleX + MainWidth / 2.0) / cellWidth;
            double centerY = (VisibleY + MainHeight / 2.0) / cellHeight;
            SetCellSize(cellWidth * factor, cellHeight * factor);
            VisibleX = (int) (centerX * cellWidth - MainWidth / 2.0);
            VisibleY = (int) (centerY * cellHeight - MainHeight / 2.0);
        }

        private void SetCellSize(double width, double height) {
            cellWidth = Math.Max(0.01, width);
            cellHeight = Math.Max(0.01, height);
            UpdateScrollBars();
            InvalidateBackgroundImages();
            Invalidate(true);
        }

        /// <summary>
        /// The first time the view has a size, the cells are fitted to it, but not made larger
        /// than 40 by 15 pixels.
        /// </summary>
        protected override void OnResize(EventArgs e) {
            base.OnResize(e);
            if (initialZoom && MatrixData != null && MainWidth > 0 && MainHeight > 0) {
                initialZoom = false;
                SetCellSize(Math.Min(40, MainWidth / (double) ColumnCount), Math.Min(15, MainHeight / (double) RowCount));
            }
        }

        public override void InvalidateBackgroundImages() {
            if (mainViewBuffer != null) {
                mainViewBuffer.Dispose();
                mainViewBuffer = null;
            }
            rowBarColors = null;
            columnBarColors = null;
        }
    }
}
