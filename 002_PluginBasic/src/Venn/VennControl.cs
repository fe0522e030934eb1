/*
 * Builds, in its constructor, one table row per region and two lists in step with the table: the
 * matrix rows of each region and the diagram masks it covers. In a mask, bit i stands for set
 * colNames[i], and combinationsInds is indexed by mask, with entry 0 holding the rows in no set.
 * The nested DiagramView reads the owner's fields directly. Selecting table rows repaints the
 * diagram, which highlights the masks of the selected regions, and clicking a region of the
 * diagram selects its Combination row through combinationTableRow. Export clones the matrix, keeps
 * the chosen rows and adds two columns about set membership.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Forms.Base;
using BaseLib.Forms.Table;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Venn {
    /// <summary>
    /// Shows the counts of a numerical Venn analysis: a diagram of two or three sets with the count
    /// of each region, and a table of every region (each set, each set alone, the rows in exactly k
    /// sets, each combination of sets). Choosing regions in the table or clicking them in the
    /// diagram selects them; their rows go to a new matrix with the export button, or at once
    /// with a double click in the diagram.
    /// </summary>
    public class VennControl : UserControl {
        /// <summary>
        /// Names of the sets; index i is bit i of every mask.
        /// </summary>
        private readonly string[] colNames;
        /// <summary>
        /// catCols[j][row] tells whether matrix row row is in set j; Export reads it by the
        /// original row index.
        /// </summary>
        private readonly bool[][] catCols;
        /// <summary>
        /// One value per matrix row, copied for the exported rows as "Venn set count".
        /// </summary>
        private readonly double[] countCol;
        /// <summary>
        /// Shown next to each set's name in the diagram.
        /// </summary>
        private readonly int[] totalCounts;
        private readonly IMatrixData data;
        /// <summary>
        /// combinationsInds[mask] holds the matrix rows whose sets are exactly those of mask, and
        /// its length bounds every mask loop.
        /// </summary>
        private readonly int[][] combinationsInds;
        /// <summary>
        /// Receives each exported matrix.
        /// </summary>
        private readonly Action<IData> newMatrix;
        /// <summary>
        /// For each row of the region table, its rows of the matrix and the combinations (bit
        /// masks) of the diagram that it covers.
        /// </summary>
        private readonly List<int[]> regionRows = new List<int[]>();
        /// <summary>
        /// Added together with regionRows and the table row in AddRegion, so one index serves all
        /// three.
        /// </summary>
        private readonly List<int[]> regionMasks = new List<int[]>();
        /// <summary>
        /// Maps a mask to the table row of its Combination region; when there are more than three
        /// sets, empty combinations have no entry.
        /// </summary>
        private readonly Dictionary<int, int> combinationTableRow = new Dictionary<int, int>();
        private readonly TableView tableView;
        private readonly DiagramView diagramView;

        public VennControl(string[] colNames, bool[][] catCols, double[] countCol, int[] totalCounts,
            int[] exclusiveCounts, int[] countStat, IMatrixData data, int[][] totalsInds, int[][] exclusiveInds,
            int[][] occurrenceInds, int[][] combinationsInds, Action<IData> newMatrix) {
            this.colNames = colNames;
            this.catCols = catCols;
            this.countCol = countCol;
            this.totalCounts = totalCounts;
            this.data = data;
            this.combinationsInds = combinationsInds;
            this.newMatrix = newMatrix;
            int n = colNames.Length;
            var table = new DataTable2("Regions", "");
            table.AddColumn("Kind", 80, ColumnType.String);
            table.AddColumn("Region", 250, ColumnType.String);
            table.AddColumn("Count", 60, ColumnType.Integer);
            for (int i = 0; i < n; i++) {
                int set = i;
                // A set's Total covers every mask with its bit; for three sets, set index 1 (bit
                // 2) covers masks 2, 3, 6 and 7.
                AddRegion(table, "Total", colNames[i], totalCounts[i], totalsInds[i],
                    Enumerable.Range(1, combinationsInds.Length - 1).Where(m => (m & (1 << set)) != 0));
            }
            for (int i = 0; i < n; i++) {
                // The Exclusive region of set i is the single mask with only bit i.
                AddRegion(table, "Exclusive", colNames[i] + " only", exclusiveCounts[i], exclusiveInds[i], new[] {1 << i});
            }
            for (int k = 0; k < countStat.Length; k++) {
                int count = k;
                // Occurrence k covers the masks with k bits, so for three sets k = 2 gives masks
                // 3, 5 and 6, and k = 0 matches no mask and highlights nothing.
                AddRegion(table, "Occurrence", "In exactly " + k + (k == 1 ? " set" : " sets"), countStat[k],
                    occurrenceInds[k], Enumerable.Range(1, combinationsInds.Length - 1).Where(m => BitCount(m) == count));
            }
            // With more than three sets the diagram is not drawn, and only combinations that hold
            // rows are listed.
            for (int mask = 1; mask < combinationsInds.Length; mask++) {
                if (n > 3 && combinationsInds[mask].Length == 0) {
                    continue;
                }
                // The row index is taken before AddRegion appends, so it is the index of the row
                // about to be added.
                combinationTableRow.Add(mask, table.RowCount);
                AddRegion(table, "Combination", GetCombinationName(mask), combinationsInds[mask].Length,
                    combinationsInds[mask], new[] {mask});
            }
            // With sorting off, the table rows keep the order in which AddRegion appended them,
            // and the selected row numbers index regionRows and regionMasks directly.
            tableView = new TableView {Dock = DockStyle.Fill, MultiSelect = true, Sortable = false};
            tableView.TableModel = table;
            // The repaint reads the new selection through SelectedMasks.
            tableView.SelectionChanged += (sender, e) => diagramView.Invalidate();
            var exportButton = new ToolStripButton {Text = "Export rows to matrix", ToolTipText = "The rows of the selected regions as a new matrix"};
            // Joins the rows of all selected regions; Export removes the duplicates from
            // overlapping regions.
            exportButton.Click += (sender, e) => Export(tableView.GetSelectedRows().SelectMany(r => regionRows[r]));
            var toolStrip = new ToolStrip();
            toolStrip.Items.Add(exportButton);
            diagramView = new DiagramView(this) {Dock = DockStyle.Fill};
            // Size is set before SplitterDistance in the initializer, so that 450 lies within the
            // container's width.
            var splitContainer = new SplitContainer {Dock = DockStyle.Fill, Size = new Size(900, 600), SplitterDistance = 450};
            splitContainer.Panel1.Controls.Add(diagramView);
            splitContainer.Panel2.Controls.Add(tableView);
            // Added after the table, which fills the panel, the tool strip (docked to the top by
            // default) takes its band first and the table gets the rest.
            splitContainer.Panel2.Controls.Add(toolStrip);
            Controls.Add(splitContainer);
            Size = new Size(900, 600);
        }

        /// <summary>
        /// Appends the table row and its entries in regionRows and regionMasks in the same call,
        /// which keeps the three aligned.
        /// </summary>
        private void AddRegion(DataTable2 table, string kind, string name, int count, int[] rows, IEnumerable<int> masks) {
            DataRow2 row = table.NewRow();
            row["Kind"] = kind;
            row["Region"] = name;
            row["Count"] = count;
            table.AddRow(row);
            regionRows.Add(rows);
            regionMasks.Add(masks.ToArray());
        }

        /// <summary>
        /// Counts the set bits by shifting; 6 (binary 110) gives 2.
        /// </summary>
        private static int BitCount(int mask) {
            int count = 0;
            for (; mask != 0; mask >>= 1) {
                count += mask & 1;
            }
            return count;
        }

        /// <summary>
        /// Joins the names of the sets in the mask in index order; mask 5 with sets A, B, C gives
        /// "A &amp; C".
        /// </summary>
        private string GetCombinationName(int mask) {
            var names = new List<string>();
            for (int i = 0; i < colNames.Length; i++) {
                if ((mask & (1 << i)) != 0) {
                    names.Add(colNames[i]);
                }
            }
            return StringUtils.Concat(" & ", names);
        }

        /// <summary>
        /// The combinations that the selected rows of the table cover, to be highlighted.
        /// </summary>
        private HashSet<int> SelectedMasks() {
            // Masks covered by several selected regions appear once.
            return new HashSet<int>(tableView.GetSelectedRows().SelectMany(r => regionMasks[r]));
        }

        /// <summary>
        /// Replaces the table selection with the single Combination row of the mask, if that row
        /// exists.
        /// </summary>
        private void SelectCombination(int mask) {
            if (combinationTableRow.ContainsKey(mask)) {
                tableView.SetSelectedRows(new[] {combinationTableRow[mask]});
            }
        }

        /// <summary>
        /// A copy of the matrix with the given rows, each once and in their order, annotated with
        /// the sets each row is in and their number.
        /// </summary>
        private void Export(IEnumerable<int> rows) {
            // Rows {5, 2, 5} become [2, 5]. An empty selection, or regions without rows, only
            // shows a message.
            int[] inds = rows.Distinct().OrderBy(i => i).ToArray();
            if (inds.Length == 0) {
                MessageBox.Show("Please select a region that holds rows.");
                return;
            }
            // The clone keeps the shown matrix unchanged while the copy is cut down to the chosen
            // rows.
            var mdata = (IMatrixData) data.Clone();
            mdata.ExtractExpressionRows(inds);
            var sets = new string[inds.Length][];
            for (int i = 0; i < inds.Length; i++) {
                int row = inds[i];
                // Uses the original row number, since catCols is indexed over the full matrix.
                sets[i] = Enumerable.Range(0, colNames.Length).Where(j => catCols[j][row]).Select(j => colNames[j]).ToArray();
            }
            mdata.AddCategoryColumn("Venn sets", "The chosen sets that the row is in", sets);
            // SubArray takes the values at the same original indices, so they line up with the
            // extracted rows.
            mdata.AddNumericColumn("Venn set count", "The number of chosen sets that the row is in", countCol.SubArray(inds));
            newMatrix(mdata);
        }

        /// <summary>
        /// The circles of two or three sets, each region labelled with its count of rows.
        /// </summary>
        private class DiagramView : Control {
            private static readonly Font font = new Font("Arial", 9);
            private static readonly Font boldFont = new Font("Arial", 9, FontStyle.Bold);
            /// <summary>
            /// Gives the view access to the enclosing control's private fields and methods.
            /// </summary>
            private readonly VennControl owner;

            internal DiagramView(VennControl owner) {
                this.owner = owner;
                // Painting goes through an off-screen buffer, and any resize repaints the whole
                // view.
                DoubleBuffered = true;
                ResizeRedraw = true;
                BackColor = Color.White;
            }

            private int SetCount => owner.colNames.Length;

            /// <summary>
            /// The circles' centres and radius for the current size.
            /// </summary>
            private PointF[] GetCentres(out float radius) {
                // For a 400 × 300 view, radius = 81 and d = 48.6. Two sets then sit at (151.4,
                // 150) and (248.6, 150). Three sets sit at (151.4, 120.84), (248.6, 120.84) and
                // (200, 198.6), 97.2 apart, less than the 162 of a diameter, so every pair
                // overlaps.
                float cx = Width / 2f;
                float cy = Height / 2f;
                radius = Math.Min(Width, Height) * 0.27f;
                float d = radius * 0.6f;
                if (SetCount == 2) {
                    return new[] {new PointF(cx - d, cy), new PointF(cx + d, cy)};
                }
                return new[] {new PointF(cx - d, cy - d * 0.6f), new PointF(cx + d, cy - d * 0.6f), new PointF(cx, cy + d)};
            }

            /// <summary>
            /// Sets bit i when the point lies inside circle i or on its edge; a point outside all
            /// circles gives 0.
            /// </summary>
            private int MaskAt(PointF[] centres, float radius, float x, float y) {
                int mask = 0;
                for (int i = 0; i < centres.Length; i++) {
                    float dx = x - centres[i].X;
                    float dy = y - centres[i].Y;
                    if (dx * dx + dy * dy <= radius * radius) {
                        mask |= 1 << i;
                    }
                }
                return mask;
            }

            protected override void OnPaint(PaintEventArgs e) {
                base.OnPaint(e);
                Graphics g = e.Graphics;
                g.SmoothingMode = SmoothingMode.AntiAlias;
                // Only two or three sets are drawn, matching GetCentres and the masks up to 7.
                if (SetCount < 2 || SetCount > 3) {
                    g.DrawString("The diagram shows two or three sets; the table lists all regions.", font, Brushes.Black, 10, 10);
                    return;
                }
                PointF[] centres = GetCentres(out float radius);
                // Below 5 the view, with its shorter side under about 19 pixels, draws nothing.
                if (radius < 5) {
                    return;
                }
                HashSet<int> selected = owner.SelectedMasks();
                for (int i = 0; i < centres.Length; i++) {
                    Color c = FormUtil.GetPredefinedColor(i);
                    // Faint fills overlap, so shared regions look darker.
                    using (var brush = new SolidBrush(Color.FromArgb(50, c))) {
                        g.FillEllipse(brush, centres[i].X - radius, centres[i].Y - radius, 2 * radius, 2 * radius);
                    }
                }
                // The selection is filled after the circles and before the outlines and labels,
                // which stay on top.
                foreach (int mask in selected) {
                    using (Region region = GetRegion(centres, radius, mask))
                    using (var brush = new SolidBrush(Color.FromArgb(120, Color.Orange))) {
                        g.FillRegion(brush, region);
                    }
                }
                float cx = Width / 2f;
                float cy = Height / 2f;
                for (int i = 0; i < centres.Length; i++) {
                    Color c = FormUtil.GetPredefinedColor(i);
                    using (var pen = new Pen(c, 2)) {
                        g.DrawEllipse(pen, centres[i].X - radius, centres[i].Y - radius, 2 * radius, 2 * radius);
                    }
                    // The name goes beyond the circle, on the side away from the middle.
                    float dx = centres[i].X - cx;
                    float dy = centres[i].Y - cy;
                    // len is never 0: with two sets it equals d, and the third centre of three
                    // lies d below the middle.
                    float len = (float) Math.Sqrt(dx * dx + dy * dy);
                    string label = owner.colNames[i] + " (" + owner.totalCounts[i] + ")";
                    SizeF size = g.MeasureString(label, boldFont);
                    // The label's centre is moved out along the unit direction by the radius, half
                    // the label's width or height and 4 pixels.
                    float lx = centres[i].X + dx / len * (radius + size.Width / 2 + 4);
                    float ly = centres[i].Y + dy / len * (radius + size.Height / 2 + 4);
                    using (var brush = new SolidBrush(c)) {
                        g.DrawString(label, boldFont, brush, lx - size.Width / 2, ly - size.Height / 2);
                    }
                }
                PointF[] labelPositions = GetLabelPositions(centres, radius);
                // Mask 0, the outside, is skipped here and written as a line at the bottom left.
                for (int mask = 1; mask < labelPositions.Length; mask++) {
                    string s = owner.combinationsInds[mask].Length.ToString();
                    SizeF size = g.MeasureString(s, font);
                    g.DrawString(s, font, Brushes.Black, labelPositions[mask].X - size.Width / 2, labelPositions[mask].Y - size.Height / 2);
                }
                g.DrawString("In no set: " + owner.combinationsInds[0].Length, font, Brushes.Black, 10, Height - 20);
            }

            /// <summary>
            /// The area inside the circles of the mask and outside the others.
            /// </summary>
            private Region GetRegion(PointF[] centres, float radius, int mask) {
                // Starts from the whole view, intersects it with each circle of the mask and
                // excludes the others; with three sets, mask 3 is inside circles 0 and 1 and
                // outside circle 2.
                var region = new Region(new RectangleF(0, 0, Width, Height));
                for (int i = 0; i < centres.Length; i++) {
                    using (var path = new GraphicsPath()) {
                        path.AddEllipse(centres[i].X - radius, centres[i].Y - radius, 2 * radius, 2 * radius);
                        if ((mask & (1 << i)) != 0) {
                            region.Intersect(path);
                        } else {
                            region.Exclude(path);
                        }
                    }
                }
                return region;
            }

            /// <summary>
            /// The middle of each region, found as the mean of the points of a grid that fall in
            /// it.
            /// </summary>
            private PointF[] GetLabelPositions(PointF[] centres, float radius) {
                // Covers the bounding box of the circles with about 80 steps across each diameter
                // (step 2.025 for radius 81). Points outside all circles add to mask 0, and a mask
                // that no grid point reaches gets the point (0, 0).
                int nmasks = 1 << centres.Length;
                var sx = new double[nmasks];
                var sy = new double[nmasks];
                var count = new int[nmasks];
                float step = Math.Max(1, radius / 40);
                for (float x = centres.Min(p => p.X) - radius; x <= centres.Max(p => p.X) + radius; x += step) {
                    for (float y = centres.Min(p => p.Y) - radius; y <= centres.Max(p => p.Y) + radius; y += step) {
                        int mask = MaskAt(centres, radius, x, y);
                        sx[mask] += x;
                        sy[mask] += y;
                        count[mask]++;
                    }
                }
                var ret = new PointF[nmasks];
                for (int mask = 0; mask < nmasks; mask++) {
                    ret[mask] = count[mask] == 0 ? PointF.Empty : new PointF((float) (sx[mask] / count[mask]), (float) (sy[mask] / count[mask]));
                }
                return ret;
            }

            protected override void OnMouseClick(MouseEventArgs e) {
                base.OnMouseClick(e);
                int mask = MaskAtMouse(e);
                // A click outside every circle gives 0 and does nothing.
                if (mask > 0) {
                    owner.SelectCombination(mask);
                }
            }

            protected override void OnMouseDoubleClick(MouseEventArgs e) {
                base.OnMouseDoubleClick(e);
                int mask = MaskAtMouse(e);
                if (mask > 0) {
                    // Exports the combination's rows at once; an empty combination only shows
                    // Export's message.
                    owner.Export(owner.combinationsInds[mask]);
                }
            }

            private int MaskAtMouse(MouseEventArgs e) {
                // Returns 0 for diagrams that are not drawn, so clicks there are ignored.
                if (SetCount < 2 || SetCount > 3) {
                    return 0;
                }
                // Recomputes the geometry from the current size, which is the same geometry
                // OnPaint drew.
                PointF[] centres = GetCentres(out float radius);
                return MaskAt(centres, radius, e.X, e.Y);
            }
        }
    }
}
