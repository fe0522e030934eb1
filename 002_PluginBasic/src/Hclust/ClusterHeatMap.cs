using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Colors;
using BaseLib.Forms.Scroll;
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using Utils.Num.Clust;
using Utils.Num.Distance;

namespace PluginBasic.Hclust {
    /// <summary>
    /// The heat map of a hierarchical clustering. The row header holds, from left to right, the
    /// row tree, the row colour bar and the row names; the column header, from top to bottom, the
    /// column tree, the column colour bar and the column names. Rows and columns are shown in the
    /// order of their trees. A click on a tree makes the merge under the mouse a cluster; a click
    /// on a cell selects the row cluster that holds it.
    /// </summary>
    public class ClusterHeatMap : CompoundScrollableControl {
        private const int scrollBarSize = 18;
        private ClusterControl clusterControl;
        private ClusterResult result;
        private ColorScale colorScale;
        private Action<IData> newMatrix;
        private Action<string> updateStatusLabel;
        private ClusterDetailControl detailControl;
        private ClickableDendrogram rowTree;
        private ClickableDendrogram columnTree;
        internal RowNameInfo rowNameInfo;
        internal ColumnNameInfo columnNameInfo;
        internal int rowColorBarIndex = -1;
        internal int columnColorBarIndex = -1;
        private int rowNamesWidth;
        private int columnNamesHeight;
        private Color invalidColor = Color.Gray;
        private double cellWidth = 20;
        private double cellHeight = 12;
        private bool initialZoom = true;
        private int[] rowOrder, rowOrderInv, columnOrderInv;
        /// <summary>
        /// The row positions of the selected clusters; null when nothing is selected.
        /// </summary>
        private bool[] selectedRows;
        private Bitmap mainViewBuffer;
        private Rectangle mainViewBufferArea;
        private Color[] rowBarColors, columnBarColors;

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
            get { return result == null ? 0 : (int) Math.Round(result.ColumnCount * cellWidth); }
        }

        public override int TotalHeight {
            get { return result == null ? 0 : (int) Math.Round(result.RowCount * cellHeight); }
        }

        private int MainWidth {
            get { return Width - RowHeaderWidth - RowFooterWidth - scrollBarSize; }
        }

        private int MainHeight {
            get { return Height - ColumnHeaderHeight - ColumnFooterHeight - scrollBarSize; }
        }

        internal void SetData(ClusterControl clusterControl1, ClusterResult result1, ColorScale colorScale1, Action<IData> newMatrix1,
            Action<string> updateStatusLabel1, ClusterDetailControl detailControl1) {
            clusterControl = clusterControl1;
            result = result1;
            colorScale = colorScale1;
            newMatrix = newMatrix1;
            updateStatusLabel = updateStatusLabel1;
            detailControl = detailControl1;
            IMatrixData mdata = result.mdata;
            rowNameInfo = new RowNameInfo(mdata);
            ClusterUtil.PreSelectRowNames(mdata, rowNameInfo);
            columnNameInfo = new ColumnNameInfo(mdata);
            ClusterUtil.PreSelectColumnNames(columnNameInfo);
            rowOrder = result.rowItemOrder ?? ArrayUtils.ConsecutiveInts(0, result.RowCount);
            rowOrderInv = result.rowItemOrderInv ?? ArrayUtils.ConsecutiveInts(0, result.RowCount);
            columnOrderInv = result.columnItemOrderInv ?? ArrayUtils.ConsecutiveInts(0, result.ColumnCount);
            colorScale.OnColorChange += () => {
                InvalidateBackgroundImages();
                Invalidate(true);
            };
            double min, max;
            result.GetMinMaxValue(out min, out max);
            detailControl.SetMinMax((float) min, (float) max);
            if (result.rowNodes != null) {
                rowTree = new ClickableDendrogram(result.rowNodes, result.rowItemOrder, result.rowStart, result.rowEnd, result.rowSizes,
                    false) {ClusterUpdate = clusterControl.UpdateRowClusters};
                rowTree.SetClusters(result.rowClusters, -1);
            }
            if (result.columnNodes != null) {
                columnTree = new ClickableDendrogram(result.columnNodes, result.columnItemOrder, result.columnStart, result.columnEnd,
                    result.columnSizes, true);
                columnTree.SetClusters(result.columnClusters, -1);
            }
            UpdateScrollBars();
        }

        internal void SetStatusLabelUpdate(Action<string> updateStatusLabel1) {
            updateStatusLabel = updateStatusLabel1;
        }

        private int RowTreeWidth {
            get { return RowHeaderWidth - RowNamesWidth - RowColorBarWidth; }
        }

        private int RowColorBarWidth {
            get { return rowColorBarIndex >= 0 ? result.rowColorBarWidth : 0; }
        }

        private int ColumnTreeHeight {
            get { return ColumnHeaderHeight - ColumnNamesHeight - ColumnColorBarHeight; }
        }

        private int ColumnColorBarHeight {
            get { return columnColorBarIndex >= 0 ? result.columnColorBarHeight : 0; }
        }

        /// <summary>
        /// The items shown in a stretch of the view: for each, its position and the pixels from
        /// and up to (excluding) where it is drawn. Items that fall below one pixel are skipped.
        /// </summary>
        private static List<int[]> Bands(int offset, int length, double cell, int count) {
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

        protected override void OnPaintMainView(IGraphics g, int x, int y, int width, int height) {
            if (result == null || width <= 0 || height <= 0) {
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
            if (selectedRows == null) {
                return;
            }
            // Each run of selected rows gets a frame over the full width of the cells.
            List<int[]> rows = Bands(y, height, cellHeight, result.RowCount);
            int right = Math.Min(width, TotalWidth - x) - 1;
            using (Pen pen = new Pen(Color.Black, 2)) {
                for (int i = 0; i < rows.Count; i++) {
                    if (!selectedRows[rows[i][0]] || i > 0 && selectedRows[rows[i - 1][0]]) {
                        continue;
                    }
                    int j = i;
                    while (j + 1 < rows.Count && selectedRows[rows[j + 1][0]]) {
                        j++;
                    }
                    g.DrawRectangle(pen, 1, rows[i][1] + 1, right - 1, rows[j][2] - rows[i][1] - 2);
                }
            }
        }

        private Bitmap CreateCells(int x, int y, int width, int height) {
            List<int[]> rows = Bands(y, height, cellHeight, result.RowCount);
            List<int[]> columns = Bands(x, width, cellWidth, result.ColumnCount);
            UnsafeBitmap bitmap = new UnsafeBitmap(width, height);
            bitmap.LockBitmap();
            bitmap.FillRectangle(BackColor, 0, 0, width, height);
            foreach (int[] r in rows) {
                foreach (int[] c in columns) {
                    float value = result.data[rowOrderInv[r[0]], columnOrderInv[c[0]]];
                    Color color = float.IsNaN(value) ? invalidColor : colorScale.GetColor(value);
                    bitmap.FillRectangle(color, c[1], r[1], c[2] - c[1], r[2] - r[1]);
                }
            }
            bitmap.UnlockBitmap();
            if (result.cellBorderLineWidth > 0 && cellWidth >= 3 && cellHeight >= 3 && rows.Count > 0 && columns.Count > 0) {
                using (Graphics g = Graphics.FromImage(bitmap.Bitmap))
                using (Pen pen = new Pen(result.cellBorderColor, result.cellBorderLineWidth)) {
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

        protected override void OnPaintRowHeaderView(IGraphics g, int y, int height) {
            g.FillRectangle(Brushes.White, 0, 0, RowHeaderWidth, height);
            if (result == null) {
                return;
            }
            if (rowTree != null) {
                rowTree.Paint(g, y, height, cellHeight, RowTreeWidth, result.rowTreeLineWidth);
            }
            List<int[]> rows = Bands(y, height, cellHeight, result.RowCount);
            if (RowColorBarWidth > 0) {
                Color[] colors = GetRowBarColors();
                foreach (int[] r in rows) {
                    using (Brush b = new SolidBrush(colors[rowOrderInv[r[0]]])) {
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
                    if (selectedRows != null && selectedRows[r[0]]) {
                        g.FillRectangle(Brushes.LightSkyBlue, x0, r[1], RowNamesWidth, r[2] - r[1]);
                    }
                    int row = rowOrderInv[r[0]];
                    g.DrawString(GetRowName(row), font, Brushes.Black, x0 + 2, (int) Math.Round(r[0] * cellHeight) - y);
                }
            }
        }

        protected override void OnPaintColumnHeaderView(IGraphics g, int x, int width) {
            g.FillRectangle(Brushes.White, 0, 0, width, ColumnHeaderHeight);
            if (result == null) {
                return;
            }
            if (columnTree != null) {
                columnTree.Paint(g, x, width, cellWidth, ColumnTreeHeight, result.columnTreeLineWidth);
            }
            List<int[]> columns = Bands(x, width, cellWidth, result.ColumnCount);
            if (ColumnColorBarHeight > 0) {
                Color[] colors = GetColumnBarColors();
                foreach (int[] c in columns) {
                    using (Brush b = new SolidBrush(colors[columnOrderInv[c[0]]])) {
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
                    g.DrawString(GetColumnName(columnOrderInv[c[0]]), font, Brushes.Black,
                        new Point((int) Math.Round(c[0] * cellWidth) - x, y0 + 2), format);
                }
            }
        }

        protected override void OnMouseClickRowHeaderView(BasicMouseEventArgs e) {
            if (rowTree == null || e.X >= RowTreeWidth) {
                return;
            }
            int? node = rowTree.GetNodeAt(e.Y, e.X, VisibleY, cellHeight, RowTreeWidth);
            if (node.HasValue) {
                rowTree.Click(node.Value);
                result.rowClusters = rowTree.Clusters;
                InvalidateBackgroundImages();
                Invalidate(true);
            }
        }

        protected override void OnMouseClickColumnHeaderView(BasicMouseEventArgs e) {
            if (columnTree == null || e.Y >= ColumnTreeHeight) {
                return;
            }
            int? node = columnTree.GetNodeAt(e.X, e.Y, VisibleX, cellWidth, ColumnTreeHeight);
            if (node.HasValue) {
                columnTree.Click(node.Value);
                result.columnClusters = columnTree.Clusters;
                InvalidateBackgroundImages();
                Invalidate(true);
            }
        }

        protected override void OnMouseClickMainView(BasicMouseEventArgs e) {
            if (rowTree == null) {
                return;
            }
            int index = rowTree.IndexOfClusterAt((int) ((e.Y + VisibleY) / cellHeight));
            if (index >= 0) {
                rowTree.SetClusters(rowTree.Clusters, index);
            }
        }

        protected override void OnMouseMoveMainView(BasicMouseEventArgs e) {
            if (result == null || updateStatusLabel == null) {
                return;
            }
            int rowPos = (int) ((e.Y + VisibleY) / cellHeight);
            int columnPos = (int) ((e.X + VisibleX) / cellWidth);
            if (rowPos < 0 || rowPos >= result.RowCount || columnPos < 0 || columnPos >= result.ColumnCount) {
                updateStatusLabel("");
                return;
            }
            int row = rowOrderInv[rowPos];
            int column = columnOrderInv[columnPos];
            string desc = rowNameInfo.GetRowDescription(row);
            updateStatusLabel(GetRowName(row) + (desc.Length > 0 ? " (" + desc + ")" : "") + ", " + GetColumnName(column) + ": " +
                result.data[row, column]);
        }

        private string GetRowName(int row) {
            string name2 = rowNameInfo.GetRowName2(row);
            return rowNameInfo.GetRowName(row) + (name2.Length > 0 ? " " + name2 : "");
        }

        /// <summary>
        /// The name of a column of the heat map from the source chosen in columnNameInfo: the
        /// names, a category row or, past those, a numeric row. A numeric column has only its
        /// name.
        /// </summary>
        private string GetColumnName(int column) {
            string name = GetColumnEntry(column, columnNameInfo.NameColumnIndex, false);
            string name2 = GetColumnEntry(column, columnNameInfo.Name2ColumnIndex, true);
            return name + (name2.Length > 0 ? " " + name2 : "");
        }

        private string GetColumnEntry(int column, int source, bool second) {
            IMatrixData mdata = result.mdata;
            int ind = result.colInds[column];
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
                string[][] cats = result.mdata.GetCategoryColumnAt(rowColorBarIndex);
                rowBarColors = CategoryColors(cats);
            }
            return rowBarColors;
        }

        private Color[] GetColumnBarColors() {
            if (columnBarColors == null) {
                IMatrixData mdata = result.mdata;
                string[][] cats = result.colInds.Select(ind =>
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
        /// The leaves of a row cluster, in the order of the tree.
        /// </summary>
        private int[] GetRowLeaves(int cluster) {
            return cluster < 0 ? HierarchicalClustering.GetLeaves(cluster, result.rowNodes) : new[] {cluster};
        }

        /// <summary>
        /// Shows the profiles of the rows in the clusters selected in the detail control and
        /// frames those rows. Each profile is coloured by its cluster and measured by its
        /// distance from the cluster's centroid; the columns follow the heat map.
        /// </summary>
        internal void UpdateRowClusterProfiles() {
            int[] clusters = detailControl.GetSelectedClusters();
            selectedRows = clusters.Length == 0
                ? null
                : ClusterUtil.RowsFromClusterSelection(clusters, result.RowCount, result.rowStart, result.rowEnd, rowOrder, rowOrderInv);
            List<float[]> profiles = new List<float[]>();
            List<Color> colors = new List<Color>();
            List<float> dists = new List<float>();
            EuclideanDistance distance = new EuclideanDistance();
            foreach (int cluster in clusters) {
                float[][] clusterProfiles = GetRowLeaves(cluster).Select(GetProfile).ToArray();
                float[] centroid = ClusterUtil.GetCentroid(clusterProfiles);
                Color color = rowTree != null ? rowTree.GetColor(cluster) : cluster.GetPredefinedColor();
                foreach (float[] profile in clusterProfiles) {
                    profiles.Add(profile);
                    colors.Add(color);
                    dists.Add((float) distance.Get(profile, centroid));
                }
            }
            string[] names = columnOrderInv.Select(GetColumnName).ToArray();
            Color[] columnColors = ColumnColorBarHeight > 0 ? columnOrderInv.Select(j => GetColumnBarColors()[j]).ToArray() : null;
            detailControl.SetData(names, columnColors, profiles.ToArray(), colors.ToArray(), dists.ToArray());
        }

        private float[] GetProfile(int row) {
            return columnOrderInv.Select(j => result.data[row, j]).ToArray();
        }

        internal void DefineRowClusters(double dist) {
            result.rowClusters = ClusterUtil.DefineClusters(dist, result.rowNodes);
            rowTree.SetClusters(result.rowClusters, -1);
        }

        internal void DefineColumnClusters(double dist) {
            result.columnClusters = ClusterUtil.DefineClusters(dist, result.columnNodes);
            columnTree.SetClusters(result.columnClusters, -1);
        }

        /// <summary>
        /// A copy of the matrix with a category column that names each row's cluster.
        /// </summary>
        internal void ExportRowClusters() {
            if (rowTree == null) {
                MessageBox.Show("Clustering of rows has not been performed.");
                return;
            }
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            string[][] clusterNames = new string[result.RowCount][];
            for (int i = 0; i < clusterNames.Length; i++) {
                clusterNames[i] = new string[0];
            }
            for (int k = 0; k < rowTree.Clusters.Length; k++) {
                foreach (int row in GetRowLeaves(rowTree.Clusters[k])) {
                    clusterNames[row] = new[] {"Cluster " + (k + 1)};
                }
            }
            mdata.AddCategoryColumn("Row cluster", "", clusterNames);
            newMatrix(mdata);
        }

        /// <summary>
        /// A copy of the matrix with a category row that names each expression column's cluster.
        /// </summary>
        internal void ExportColumnClusters() {
            if (columnTree == null) {
                MessageBox.Show("Clustering of columns has not been performed.");
                return;
            }
            IMatrixData mdata = (IMatrixData) result.mdata.Clone();
            string[][] clusterNames = new string[mdata.ExpressionColumnCount][];
            for (int i = 0; i < clusterNames.Length; i++) {
                clusterNames[i] = new string[0];
            }
            for (int k = 0; k < columnTree.Clusters.Length; k++) {
                int c = columnTree.Clusters[k];
                foreach (int column in c < 0 ? HierarchicalClustering.GetLeaves(c, result.columnNodes) : new[] {c}) {
                    if (result.colInds[column] < clusterNames.Length) {
                        clusterNames[result.colInds[column]] = new[] {"Cluster " + (k + 1)};
                    }
                }
            }
            mdata.AddCategoryRow("Column cluster", "", clusterNames);
            newMatrix(mdata);
        }

        internal void ScrollToRow(int position) {
            VisibleY = (int) (position * cellHeight) - MainHeight / 2;
        }

        internal void SetFullZoom() {
            if (result == null || MainWidth <= 0 || MainHeight <= 0) {
                return;
            }
            SetCellSize(MainWidth / (double) result.ColumnCount, MainHeight / (double) result.RowCount);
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
            if (initialZoom && result != null && MainWidth > 0 && MainHeight > 0) {
                initialZoom = false;
                SetCellSize(Math.Min(40, MainWidth / (double) result.ColumnCount), Math.Min(15, MainHeight / (double) result.RowCount));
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
