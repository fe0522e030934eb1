/*
 * Shows a grid of sequence-logo plots beside a sortable table that summarises each plot's
 * strongest p-value. The constructor stores parallel per-plot arrays for names, profiles, scale
 * factors, p-values and window counts, then builds the designer layout, the plot grid and the
 * table, in that order. The grid needs panel1, and the table's selection handler needs the grid.
 * Plots are placed row-major into a TableLayoutPanel that is ncols wide: changing the column count
 * disposes and rebuilds that panel, while the size buttons only restyle its rows and columns.
 * Toolbar toggles and colours are read back by the plots through MainControl, and the two export
 * buttons write either a PDF of the grid or a new p-value matrix handed to the host callback.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Graphic;
using BaseLib.Util;
using PerseusApi.Matrix;
using Utils.Forms;
using Utils.Util;

namespace PluginBasic.SeqLogo
{
    public class SequenceLogoControl : UserControl
    {
        /// <summary>
        /// Size in pixels of each grid cell; the size buttons scale these by 15% and SetSizes
        /// pushes them into the row and column styles.
        /// </summary>
        private int plotWidth = 300;
        private int plotHeight = 150;
        /// <summary>
        /// Number of grid columns, kept between 1 and Count by the add and remove buttons; every
        /// row and column index is derived from it.
        /// </summary>
        private int ncols = 2;

        /// <summary>
        /// Parallel arrays indexed by plot number; plotNames decides Count, while scaleFactors and
        /// sums may be null and are checked before use.
        /// </summary>
        private readonly string[] plotNames;
        private readonly float[][,] plotDatas;
        private readonly float[][] scaleFactors;
        private readonly float[][,] pValues;
        private readonly int[] sums;

        /// <summary>
        /// Indexed [row, column]; cells past the last plot in a partly filled final row stay null.
        /// </summary>
        private SiteClusterPanel[,] plots;
        private TableLayoutPanel tablePanel;
        private AminoAcidColorsForm colorsForm;
        /// <summary>
        /// Host callback that receives the matrix built by the p-value export.
        /// </summary>
        private readonly Action<PerseusApi.Generic.IData> createNewMatrix;
        private readonly IMatrixData mdata;

        private SplitContainer splitContainer1;
        private ToolStrip toolStrip1;
        private BaseLib.Forms.Table.TableView tableView1;
        private Panel panel1;
        private ToolStripButton enlargeHorizontalButton;
        private ToolStripButton enlargeVerticalButton;
        private ToolStripButton shrinkHorizontalButton;
        private ToolStripButton shrinkVerticalButton;
        private ToolStripButton addColumnButton;
        private ToolStripButton removeColumnButton;
        private ToolStripButton increaseProfilesButton;
        private ToolStripButton decreaseProfilesButton;
        private ToolStripButton scaleEntropyButton;
        private ToolStripButton aaColorsButton;
        private ToolStripButton exportButton;
        private ToolStripButton ExportAAPvals;
        private ToolStripButton orderByFrequencyButton;
        private IContainer components = null;

        public SequenceLogoControl(string[] plotNames, float[][,] plotDatas, float[][] scaleFactors,
            float[][,] pValues, IMatrixData mdata, int[] sums, Action<PerseusApi.Generic.IData> createNewMatrix)
        {
            this.plotNames = plotNames;
            this.plotDatas = plotDatas;
            this.scaleFactors = scaleFactors;
            this.pValues = pValues;
            this.sums = sums;
            this.mdata = mdata;
            this.createNewMatrix = createNewMatrix;
            // InitializeComponent must run first because it creates panel1 and tableView1, which
            // the later steps use, and the colour form exists before any plot is created.
            InitializeComponent();
            colorsForm = new AminoAcidColorsForm();
            // Any colour change repaints this control and all its children, so every logo picks up
            // the new palette.
            colorsForm.ColorsChanged += (sender, e) => Invalidate(true);
            InitializeComponent2();
            InitializeMotifTable();
        }

        /// <summary>
        /// One row per plot: its name, its number of windows, and the amino acid and position
        /// (0 in the middle) with the smallest enrichment p-value. Selecting a row scrolls its
        /// plot into view.
        /// </summary>
        private void InitializeMotifTable()
        {
            var table = new BaseLib.Forms.Table.DataTable2("Motifs", "");
            table.AddColumn("Motif name", 150, BaseLib.Forms.Table.ColumnType.Text);
            table.AddColumn("Windows", 60, BaseLib.Forms.Table.ColumnType.Integer);
            table.AddColumn("Most enriched", 90, BaseLib.Forms.Table.ColumnType.Text);
            table.AddColumn("p-value", 80, BaseLib.Forms.Table.ColumnType.Numeric);
            for (int i = 0; i < Count; i++)
            {
                var row = table.NewRow();
                row[0] = plotNames[i];
                // A missing sums array shows 0 windows here, while the plots themselves receive
                // -1.
                row[1] = sums != null ? sums[i] : 0;
                float[,] pv = pValues[i];
                int minAa = 0;
                int minPos = 0;
                // Scans every amino acid and position for the smallest p-value; on ties the first
                // one found wins, searching amino acid by amino acid.
                for (int aa = 0; aa < pv.GetLength(0); aa++)
                {
                    for (int pos = 0; pos < pv.GetLength(1); pos++)
                    {
                        if (pv[aa, pos] < pv[minAa, minPos])
                        {
                            minAa = aa;
                            minPos = pos;
                        }
                    }
                }
                // The position is reported relative to the centre column: with 15 positions the
                // centre index 7 shows as 0 and index 3 shows as -4.
                row[2] = SequenceLogo.aas[minAa] + " at " + (minPos - pv.GetLength(1)/2);
                row[3] = (double) pv[minAa, minPos];
                table.AddRow(row);
            }
            tableView1.TableModel = table;
            // Only the first selected row is used, and its index is mapped to a grid cell with the
            // same row-major arithmetic that placed the plots.
            tableView1.SelectionChanged += (sender, e) =>
            {
                int[] sel = tableView1.GetSelectedRows();
                if (sel.Length > 0)
                {
                    panel1.ScrollControlIntoView(plots[GetRow(sel[0]), GetColumn(sel[0])]);
                }
            };
        }

        /// <summary>
        /// Paints every grid child onto one graphics target for the PDF export, setting a clipping
        /// mask from each child's size and location before it draws; only SiteClusterPanel children
        /// are painted.
        /// </summary>
        private void DoPaint(IGraphics g)
        {
            foreach (Control tablePanelControl in tablePanel.Controls)
            {
                g.SetClippingMask(tablePanelControl.Width, tablePanelControl.Height, tablePanelControl.Location.X,
                    tablePanelControl.Location.Y);
                if (tablePanelControl is SiteClusterPanel)
                {
                    ((SiteClusterPanel) tablePanelControl).DoPaint(g);
                }
            }
        }

        /// <summary>
        /// Builds a fresh TableLayoutPanel sized from ncols, Nrows, plotWidth and plotHeight and
        /// fills it row-major with one new plot per name. It replaces the plots array, so panel1
        /// must exist and any earlier tablePanel must already be removed.
        /// </summary>
        public void InitializeComponent2()
        {
            plots = new SiteClusterPanel[Nrows, ncols];
            // tablePanel
            this.tablePanel = new TableLayoutPanel();
            // Layout is suspended while styles and children are added, then resumed without
            // forcing an immediate layout pass.
            tablePanel.SuspendLayout();
            panel1.Controls.Add(tablePanel);
            tablePanel.BackColor = Color.White;
            tablePanel.ColumnCount = ncols;
            for (int i = 0; i < ncols; i++)
                this.tablePanel.ColumnStyles.Add(new ColumnStyle(SizeType.Absolute, plotWidth));
            tablePanel.RowCount = Nrows;
            for (int i = 0; i < Nrows; i++)
                this.tablePanel.RowStyles.Add(new RowStyle(SizeType.Absolute, plotHeight));
            this.tablePanel.Location = new Point(3, 3);
            this.tablePanel.Name = "tablePanel";
            this.tablePanel.Size = new Size(ncols*plotWidth, Nrows*plotHeight);
            this.tablePanel.TabIndex = 1;
            // Example with 5 plots and 2 columns: plot 4 goes to row 2, column 0, and cell [2,1]
            // stays empty.
            for (int i = 0; i < Count; i++)
            {
                int row = GetRow(i);
                int col = GetColumn(i);
                var plot = CreatePlot();
                plots[row, col] = plot;
                // A missing scaleFactors array passes null and a missing sums array passes -1 for
                // every plot.
                plot.SetData(plotNames[i], plotDatas[i], scaleFactors != null ? scaleFactors[i] : null,
                    sums != null ? sums[i] : -1);
                tablePanel.Controls.Add(plot, col, row);
            }
            tablePanel.ResumeLayout(false);
        }

        private SiteClusterPanel CreatePlot()
        {
            // MainControl = this lets each plot read this control's toolbar state and colours
            // while painting.
            return new SiteClusterPanel
            {
                BackColor = Color.White,
                Dock = DockStyle.Fill,
                Margin = new Padding(1),
                Name = "plot",
                Text = "plot",
                MainControl = this
            };
        }

        /// <summary>
        /// Row-major mapping from plot index to cell: with ncols 3, plot 7 sits in row 2, column 1.
        /// </summary>
        private int GetColumn(int i)
        {
            return i%ncols;
        }

        private int GetRow(int i)
        {
            return i/ncols;
        }

        private int Count
        {
            get { return plotNames == null ? 0 : plotNames.Length; }
        }

        /// <summary>
        /// Ceiling division, so a partial last row still gets a row: 5 plots in 2 columns need 3
        /// rows, and no plots give 0 rows.
        /// </summary>
        private int Nrows
        {
            get { return (Count + ncols - 1)/ncols; }
        }

        /// <summary>
        /// Applies the current cell size to the existing styles without rebuilding; it relies on
        /// the style collections having ncols and Nrows entries, as InitializeComponent2 creates
        /// them.
        /// </summary>
        private void SetSizes()
        {
            tablePanel.SuspendLayout();
            for (int i = 0; i < ncols; i++)
            {
                tablePanel.ColumnStyles[i].Width = plotWidth;
            }
            for (int i = 0; i < Nrows; i++)
            {
                tablePanel.RowStyles[i].Height = plotHeight;
            }
            tablePanel.Size = new Size(ncols*plotWidth, Nrows*plotHeight);
            tablePanel.ResumeLayout();
        }

        private void EnlargeHorizontalButtonClick(object sender, EventArgs e)
        {
            // Grows by 15% with rounding: 300 becomes 345, and shrinking 345 gives 300 again.
            plotWidth = (int) Math.Round(plotWidth*1.15);
            SetSizes();
            Invalidate(true);
        }

        private void ShrinkHorizontalButtonClick(object sender, EventArgs e)
        {
            plotWidth = (int) Math.Round(plotWidth/1.15);
            SetSizes();
            Invalidate(true);
        }

        private void EnlargeVerticalButtonClick(object sender, EventArgs e)
        {
            plotHeight = (int) Math.Round(plotHeight*1.15);
            SetSizes();
            Invalidate(true);
        }

        private void ShrinkVerticalButtonClick(object sender, EventArgs e)
        {
            plotHeight = (int) Math.Round(plotHeight/1.15);
            SetSizes();
            Invalidate(true);
        }

        private void AddColumnButtonClick(object sender, EventArgs e)
        {
            // At most one column per plot. The grid is rebuilt rather than reflowed because plot
            // positions, the plots array and the style counts all depend on ncols; disposing the
            // old panel also disposes the plots it holds.
            if (ncols >= Count)
            {
                return;
            }
            ncols++;
            panel1.SuspendLayout();
            panel1.Controls.Remove(tablePanel);
            tablePanel.Dispose();
            InitializeComponent2();
            SetSizes();
            panel1.ResumeLayout();
            Invalidate(true);
        }

        private void RemoveColumnButtonClick(object sender, EventArgs e)
        {
            // At least one column always remains.
            if (ncols <= 1)
            {
                return;
            }
            ncols--;
            panel1.SuspendLayout();
            panel1.Controls.Remove(tablePanel);
            tablePanel.Dispose();
            InitializeComponent2();
            SetSizes();
            panel1.ResumeLayout();
            Invalidate(true);
        }

        private void IncreaseProfilesButtonClick(object sender, EventArgs e)
        {
            // The first plot's split is taken as the current value for all plots, since
            // SetProfileSplit gives every plot the same number. Example: 35 becomes 25, 5 becomes
            // 0, and at 0 nothing changes.
            int origSplit = plots[0, 0].GetSplitPercentage();
            int newSplit = Math.Max(0, origSplit - 10);
            if (newSplit != origSplit)
            {
                SetProfileSplit(newSplit);
            }
        }

        private void SetProfileSplit(int x)
        {
            for (int i = 0; i < plots.GetLength(0); i++)
            {
                for (int j = 0; j < plots.GetLength(1); j++)
                {
                    // Skips the empty cells at the end of a partly filled last row.
                    if(plots[i,j] != null)
                        plots[i, j].SetSplitPercentage(x);
                }
            }
            Invalidate(true);
        }

        private void DecreaseProfilesButtonClick(object sender, EventArgs e)
        {
            int origSplit = plots[0, 0].GetSplitPercentage();
            // Mirror of the increase button, capped at 100: 95 becomes 100, and at 100 nothing
            // changes.
            int newSplit = Math.Min(100, origSplit +10);
            if (newSplit != origSplit)
            {
                SetProfileSplit(newSplit);
            }
        }

        /// <summary>
        /// Read by the plots while they paint; the button toggles itself on click, so its handler
        /// only needs to repaint.
        /// </summary>
        public bool ScaleByEntropy
        {
            get { return scaleEntropyButton.Checked; }
        }

        private void ScaleEntropyButtonClick(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        private void AaColorsButtonClick(object sender, EventArgs e)
        {
            // The form is shown without blocking and is recreated only if the field has been set
            // to null.
            if (colorsForm == null)
            {
                colorsForm = new AminoAcidColorsForm();
            }
            colorsForm.Visible = true;
        }

        public Color[] GetColors()
        {
            // Returns null when there is no colour form; SequenceLogoPanel then falls back to a
            // single default colour.
            return colorsForm == null ? null : colorsForm.GetColors();
        }

        private void ExportButtonClick(object sender, EventArgs e)
        {
            var saveFileDialog = new SaveFileDialog();
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // The PDF page matches the whole grid panel rather than the visible scroll area,
                // so every plot is exported.
                var pdf = new PdfGraphicsExposed(saveFileDialog.FileName, tablePanel.Width, tablePanel.Height);
                DoPaint(pdf);
                pdf.Dispose();
            }
        }

        /// <summary>
        /// Stacks every plot's p-value matrix into one new matrix, with positions as columns and
        /// one row per amino acid per plot, plus category columns naming both. All sizes come from
        /// pValues[0], so every matrix must share its shape.
        /// </summary>
        private void ExportPvaluesButtonClick(object sender, EventArgs e)
        {
            var mat = (IMatrixData) mdata.CreateNewInstance();
            mat.ExpressionColumnNames = new List<string>();
            mat.ExpressionColumnDescriptions = new List<string>();
            // Column names are centred: with 15 positions halfIx is 7, and the columns run from
            // Position -7 to Position 7.
            int halfIx = pValues[0].GetLength(1)/2;
            for (int i = -halfIx; i <= halfIx; i++)
            {
                mat.ExpressionColumnNames.Add("Position " + i);
                mat.ExpressionColumnDescriptions.Add("Position " + i);
            }
            mat.ExpressionValues = new float[pValues.Length*pValues[0].GetLength(0), pValues[0].GetLength(1)];
            var catvals = new string[pValues[0].GetLength(0)];
            int k = 0;
            foreach (char c in SequenceLogo.aas)
            {
                catvals[k++] = c.ToString();
            }
            // Amino acid r of plot k lands in row k*n + r, where n is the row count of each
            // matrix.
            int offset = 0;
            foreach (float[,] pv in pValues)
            {
                for (int r = 0; r < pv.GetLength(0); r++)
                {
                    for (int c = 0; c < pv.GetLength(1); c++)
                    {
                        mat.ExpressionValues[r + offset, c] = pv[r, c];
                    }
                }
                offset += pv.GetLength(0);
            }
            string[][] aminoAcidColumn = new string[pValues.Length*pValues[0].GetLength(0)][];
            string[][] motifNameColumn = new string[pValues.Length*pValues[0].GetLength(0)][];
            int len = catvals.Length;
            // p starts at one block and grows by one block after each block ends, so p/len - 1 is
            // the plot index: with 20 rows per plot, rows 0 to 19 get plotNames[0] and row 20 gets
            // plotNames[1].
            int p = len;
            for (int i = 0; i < aminoAcidColumn.Length; i++)
            {
                aminoAcidColumn[i] = new[] {catvals[i%len]};
                motifNameColumn[i] = new[] {plotNames[p/catvals.Length - 1]};
                if ((i + 1)%catvals.Length == 0)
                    p += catvals.Length;
            }
            mat.AddCategoryColumn("Amino acid", "", aminoAcidColumn);
            mat.AddCategoryColumn("Motif name", "", motifNameColumn);
            // The matrix goes to the host rather than being shown in this control.
            createNewMatrix(mat);
        }

        public bool OrderByFrequency
        {
            get { return orderByFrequencyButton.Checked; }
        }

        private void OrderByFrequencyButtonClick(object sender, EventArgs e)
        {
            Invalidate(true);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Designer layout: a split container holds the toolbar and the auto-scrolling panel1 on
        /// the left, where the plot grid is later added, and the motif table on the right.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            var resources = new ComponentResourceManager(typeof(SequenceLogoControl));
            this.splitContainer1 = new SplitContainer();
            this.panel1 = new Panel();
            this.toolStrip1 = new ToolStrip();
            this.enlargeHorizontalButton = new ToolStripButton();
            this.shrinkHorizontalButton = new ToolStripButton();
            this.enlargeVerticalButton = new ToolStripButton();
            this.shrinkVerticalButton = new ToolStripButton();
            this.removeColumnButton = new ToolStripButton();
            this.addColumnButton = new ToolStripButton();
            this.increaseProfilesButton = new ToolStripButton();
            this.decreaseProfilesButton = new ToolStripButton();
            this.scaleEntropyButton = new ToolStripButton();
            this.orderByFrequencyButton = new ToolStripButton();
            this.aaColorsButton = new ToolStripButton();
            this.ExportAAPvals = new ToolStripButton();
            this.exportButton = new ToolStripButton();
            this.tableView1 = new BaseLib.Forms.Table.TableView();
            ((ISupportInitialize) this.splitContainer1).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // splitContainer1
            this.splitContainer1.Dock = DockStyle.Fill;
            this.splitContainer1.Location = new Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Panel1.Controls.Add(this.panel1);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            this.splitContainer1.Panel2.Controls.Add(this.tableView1);
            this.splitContainer1.Size = new Size(825, 636);
            this.splitContainer1.SplitterDistance = 452;
            this.splitContainer1.TabIndex = 0;
            // panel1
            this.panel1.AutoScroll = true;
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new Point(0, 25);
            this.panel1.Name = "panel1";
            this.panel1.Size = new Size(452, 611);
            this.panel1.TabIndex = 1;
            // toolStrip1
            this.toolStrip1.Items.AddRange(new ToolStripItem[]
            {
                this.enlargeHorizontalButton, this.shrinkHorizontalButton, this.enlargeVerticalButton,
                this.shrinkVerticalButton, this.removeColumnButton, this.addColumnButton,
                this.increaseProfilesButton, this.decreaseProfilesButton, this.scaleEntropyButton,
                this.orderByFrequencyButton, this.aaColorsButton, this.ExportAAPvals, this.exportButton
            });
            this.toolStrip1.Location = new Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new Size(452, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // enlargeHorizontalButton
            this.enlargeHorizontalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.enlargeHorizontalButton.Image = (System.Drawing.Image) resources.GetObject("enlargeHorizontalButton.Image");
            this.enlargeHorizontalButton.ImageTransparentColor = Color.Magenta;
            this.enlargeHorizontalButton.Name = "enlargeHorizontalButton";
            this.enlargeHorizontalButton.Size = new Size(23, 22);
            this.enlargeHorizontalButton.Text = "Enlarge horiz.";
            this.enlargeHorizontalButton.Click += new EventHandler(this.EnlargeHorizontalButtonClick);
            // shrinkHorizontalButton
            this.shrinkHorizontalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.shrinkHorizontalButton.Image = (System.Drawing.Image) resources.GetObject("shrinkHorizontalButton.Image");
            this.shrinkHorizontalButton.ImageTransparentColor = Color.Magenta;
            this.shrinkHorizontalButton.Name = "shrinkHorizontalButton";
            this.shrinkHorizontalButton.Size = new Size(23, 22);
            this.shrinkHorizontalButton.Text = "Shrink horiz.";
            this.shrinkHorizontalButton.Click += new EventHandler(this.ShrinkHorizontalButtonClick);
            // enlargeVerticalButton
            this.enlargeVerticalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.enlargeVerticalButton.Image = (System.Drawing.Image) resources.GetObject("enlargeVerticalButton.Image");
            this.enlargeVerticalButton.ImageTransparentColor = Color.Magenta;
            this.enlargeVerticalButton.Name = "enlargeVerticalButton";
            this.enlargeVerticalButton.Size = new Size(23, 22);
            this.enlargeVerticalButton.Text = "Enlarge vert.";
            this.enlargeVerticalButton.Click += new EventHandler(this.EnlargeVerticalButtonClick);
            // shrinkVerticalButton
            this.shrinkVerticalButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.shrinkVerticalButton.Image = (System.Drawing.Image) resources.GetObject("shrinkVerticalButton.Image");
            this.shrinkVerticalButton.ImageTransparentColor = Color.Magenta;
            this.shrinkVerticalButton.Name = "shrinkVerticalButton";
            this.shrinkVerticalButton.Size = new Size(23, 22);
            this.shrinkVerticalButton.Text = "Shrink vert.";
            this.shrinkVerticalButton.Click += new EventHandler(this.ShrinkVerticalButtonClick);
            // removeColumnButton
            this.removeColumnButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.removeColumnButton.Image = (System.Drawing.Image) resources.GetObject("removeColumnButton.Image");
            this.removeColumnButton.ImageTransparentColor = Color.Magenta;
            this.removeColumnButton.Name = "removeColumnButton";
            this.removeColumnButton.Size = new Size(23, 22);
            this.removeColumnButton.Text = "Remove column";
            this.removeColumnButton.Click += new EventHandler(this.RemoveColumnButtonClick);
            // addColumnButton
            this.addColumnButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.addColumnButton.Image = (System.Drawing.Image) resources.GetObject("addColumnButton.Image");
            this.addColumnButton.ImageTransparentColor = Color.Magenta;
            this.addColumnButton.Name = "addColumnButton";
            this.addColumnButton.Size = new Size(23, 22);
            this.addColumnButton.Text = "Add column";
            this.addColumnButton.Click += new EventHandler(this.AddColumnButtonClick);
            // increaseProfilesButton
            this.increaseProfilesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.increaseProfilesButton.Image = (System.Drawing.Image) resources.GetObject("increaseProfilesButton.Image");
            this.increaseProfilesButton.ImageTransparentColor = Color.Magenta;
            this.increaseProfilesButton.Name = "increaseProfilesButton";
            this.increaseProfilesButton.Size = new Size(23, 22);
            this.increaseProfilesButton.Text = "toolStripButton1";
            this.increaseProfilesButton.Click += new EventHandler(this.IncreaseProfilesButtonClick);
            // decreaseProfilesButton
            this.decreaseProfilesButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.decreaseProfilesButton.Image = (System.Drawing.Image) resources.GetObject("decreaseProfilesButton.Image");
            this.decreaseProfilesButton.ImageTransparentColor = Color.Magenta;
            this.decreaseProfilesButton.Name = "decreaseProfilesButton";
            this.decreaseProfilesButton.Size = new Size(23, 22);
            this.decreaseProfilesButton.Text = "toolStripButton2";
            this.decreaseProfilesButton.Click += new EventHandler(this.DecreaseProfilesButtonClick);
            // scaleEntropyButton
            this.scaleEntropyButton.CheckOnClick = true;
            this.scaleEntropyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.scaleEntropyButton.Image = (System.Drawing.Image) resources.GetObject("scaleEntropyButton.Image");
            this.scaleEntropyButton.ImageTransparentColor = Color.Magenta;
            this.scaleEntropyButton.Name = "scaleEntropyButton";
            this.scaleEntropyButton.Size = new Size(23, 22);
            this.scaleEntropyButton.Text = "Scale by entropy";
            this.scaleEntropyButton.Click += new EventHandler(this.ScaleEntropyButtonClick);
            // orderByFrequencyButton
            this.orderByFrequencyButton.CheckOnClick = true;
            this.orderByFrequencyButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.orderByFrequencyButton.Image = (System.Drawing.Image) resources.GetObject("orderByFrequencyButton.Image");
            this.orderByFrequencyButton.ImageTransparentColor = Color.Magenta;
            this.orderByFrequencyButton.Name = "orderByFrequencyButton";
            this.orderByFrequencyButton.Size = new Size(23, 22);
            this.orderByFrequencyButton.Text = "Order by frequency";
            this.orderByFrequencyButton.ToolTipText = "Order by frequency";
            this.orderByFrequencyButton.Click += new EventHandler(this.ScaleEntropyButtonClick);
            // aaColorsButton
            this.aaColorsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.aaColorsButton.Image = (System.Drawing.Image) resources.GetObject("aaColorsButton.Image");
            this.aaColorsButton.ImageTransparentColor = Color.Magenta;
            this.aaColorsButton.Name = "aaColorsButton";
            this.aaColorsButton.Size = new Size(23, 22);
            this.aaColorsButton.Text = "Amino acid colors";
            this.aaColorsButton.Click += new EventHandler(this.AaColorsButtonClick);
            // ExportAAPvals
            this.ExportAAPvals.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.ExportAAPvals.Image = (System.Drawing.Image) resources.GetObject("ExportAAPvals.Image");
            this.ExportAAPvals.ImageTransparentColor = Color.Magenta;
            this.ExportAAPvals.Name = "ExportAAPvals";
            this.ExportAAPvals.Size = new Size(23, 22);
            this.ExportAAPvals.Text = "Export aa pvalues";
            this.ExportAAPvals.Click += new EventHandler(this.ExportPvaluesButtonClick);
            // exportButton
            this.exportButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.exportButton.Image = (System.Drawing.Image) resources.GetObject("exportButton.Image");
            this.exportButton.ImageTransparentColor = Color.Magenta;
            this.exportButton.Name = "exportButton";
            this.exportButton.Size = new Size(23, 22);
            this.exportButton.Text = "Export";
            this.exportButton.Click += new EventHandler(this.ExportButtonClick);
            // tableView1
            this.tableView1.ColumnFooterHeight = 0;
            this.tableView1.ColumnHeaderHeight = 26;
            this.tableView1.Dock = DockStyle.Fill;
            this.tableView1.HasHelp = true;
            this.tableView1.Location = new Point(0, 0);
            this.tableView1.MultiSelect = true;
            this.tableView1.Name = "tableView1";
            this.tableView1.RowFooterWidth = 0;
            this.tableView1.RowHeaderWidth = 70;
            this.tableView1.Size = new Size(369, 636);
            this.tableView1.Sortable = true;
            this.tableView1.TabIndex = 0;
            this.tableView1.TableModel = null;
            this.tableView1.VisibleX = 0;
            this.tableView1.VisibleY = 0;
            // SequenceLogoControl
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "SequenceLogoControl";
            this.Size = new Size(825, 636);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize) this.splitContainer1).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
