/*
 * Ties a profile plot to four editable tables and keeps them in step: selecting rows in the
 * profiles table highlights those profiles in the plot, picking profiles in the plot selects them
 * in the table, and picking categories selects every profile in them. All styling lives in the
 * shared tables of plotResult: line and symbol settings per profile in profilesTable, and the
 * color and reference-profile value per expression column in columnsTable. The plot reads them
 * back through GetSymbolLineProperties and GetColumnColor. Toolbar handlers write into those
 * tables and then invalidate the cached background images before repainting, since only that makes
 * the change visible. The reference profile can be built from selected rows, and the rows closest
 * to it are found by correlation or Euclidean distance, optionally with permutation q-values.
 * Selections can be exported as a new matrix through the createNewMatrix callback.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using BaseLib.Forms.Table;
using BaseLib.Num;
using BaseLib.Query;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusPluginLib.Utils;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using Utils.Forms;
using Utils.Num;
using Utils.Num.Distance;
using ArrayUtils = BaseLib.Util.ArrayUtils;

namespace PluginBasic.Profile
{
    public partial class ProfilePlotControl : UserControl
    {
        /// <summary>
        /// Shared state for the whole control: the source matrix, the profiles and columns tables,
        /// and the column indices inside those tables where each style setting and the reference
        /// profile are stored.
        /// </summary>
        internal readonly ProfilePlotResult plotResult;
        private SplitContainer splitContainer1;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private TableView profilesTableView;
        private TableView categoriesTableView;
        private ToolStrip toolStrip1;
        private ToolStrip toolStrip2;
        private ProfilePlotView profilePlotView;
        private ToolStrip toolStrip3;
        private ToolStripButton selectionColorButton;
        /// <summary>
        /// Font size in points, 8 unless changed through FontSizeButtonClick; internal, so code
        /// outside this class can read it when drawing text.
        /// </summary>
        internal int fontSize = 8;

        private ToolStripButton lineColorButton;
        private ToolStripButton lineWidthButton;
        private ToolStripButton symbolColorButton;
        private ToolStripButton symbolTypeButton;
        private ToolStripButton symbolSizeButton;
        /// <summary>
        /// Receives each exported matrix; invoked once per export click with a clone of the source
        /// data.
        /// </summary>
        private readonly Action<IData> createNewMatrix;
        private ToolStripButton lineColorCategoriesButton;
        private ToolStripButton lineWidthCategoriesButton;
        private ToolStripButton symbolColorCategoriesButton;
        private ToolStripButton symbolTypeCategoriesButton;
        private ToolStripButton symbolSizeCategoriesButton;
        private ToolStripButton showBoxesButton;
        private ToolStripButton boxLineWidthButton;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private TableView columnsTableView;
        private ToolStrip toolStrip4;
        private ToolStripButton columnColorButton;
        private ToolStripButton columnHeaderHeightButton;
        private ToolStripButton fontSizeButton;
        private ToolStripButton exportImageButton;
        private ToolStrip toolStrip5;
        private ProfileDefinitionView profileDefinitionView;
        private ToolStripButton refreshButton;
        private ToolStripTextBox howManyTextBox;
        private ToolStripComboBox distanceComboBox;
        private ToolStripButton profileButton;
        private ToolStripButton fromSingleSelectionButton;
        private ToolStripButton fromMultiSelectionButton;
        private ToolStripButton fromMultiSelectionZscoreButton;
        private ToolStripButton exportSelectionFullMatrixButton;
        private ToolStripButton fdrButton;
        private ToolStripButton exportSelectionReducedMatrixButton;

        /// <summary>
        /// The order of steps matters: InitializeComponent must run before any control is touched,
        /// and plotResult must be set before profilePlotView.Init, since that view gets a reference
        /// back to this control first. The profile definition view is initialised with the plot
        /// view's Min and Max, so the two share one value range. Event handlers are attached only
        /// after the table models are in place.
        /// </summary>
        public ProfilePlotControl(ProfilePlotResult plotResult, Action<IData> createNewMatrix)
        {
            this.InitializeComponent();
            this.plotResult = plotResult;
            this.createNewMatrix = createNewMatrix;
            this.profilePlotView.ProfilePlotControl = this;
            this.profilePlotView.Init();
            this.profileDefinitionView.ProfilePlotControl = this;
            this.profileDefinitionView.Init(this.profilePlotView.Min, this.profilePlotView.Max);
            this.profilesTableView.TableModel = plotResult.profilesTable;
            this.categoriesTableView.TableModel = this.InitCategoriesTable();
            this.columnsTableView.TableModel = plotResult.columnsTable;
            // Category selection is never shown directly in the plot; it is converted to profile
            // rows and pushed into the profiles table, whose own handler then updates the plot.
            this.categoriesTableView.SelectionChanged += this.CategoriesTableViewOnSelectionChanged;
            this.profilesTableView.SelectionChanged += this.ProfilesTableViewOnSelectionChanged;
            // The selection color is kept as the button's BackColor, so the button shows the
            // current color and SelectionColor reads it back from there.
            this.selectionColorButton.BackColor = Color.Red;
            // The plot asks for styling one profile at a time through this delegate instead of
            // holding its own copy.
            this.profilePlotView.getPointProperties = this.GetSymbolLineProperties;
            this.profilePlotView.SelectionChanged += this.PlotDataSelectionChanged;
            // Index 0 is "Correlation" in the designer's item list, so correlation distance is the
            // default for neighbour search.
            this.distanceComboBox.SelectedIndex = 0;
        }

        public Color SelectionColor
        {
            get { return this.selectionColorButton.BackColor; }
        }

        /// <summary>
        /// Reads the color cell of one expression column; the cell must hold a Color, or the cast
        /// throws.
        /// </summary>
        public Color GetColumnColor(int index)
        {
            return (Color) this.plotResult.columnsTable.GetEntry(index, this.plotResult.columnColorIndex);
        }

        /// <summary>
        /// Sends a selection made in the plot to the profiles table; SetSelectedRowsAndMove also
        /// moves the table view toward the selected rows.
        /// </summary>
        private void PlotDataSelectionChanged(object sender, EventArgs e)
        {
            this.profilesTableView.SetSelectedRowsAndMove(this.profilePlotView.Selection);
        }

        /// <summary>
        /// Read at drawing time; the button toggles its own Checked state on click, so no separate
        /// field is needed.
        /// </summary>
        internal bool ShowBoxPlots
        {
            get { return this.showBoxesButton.Checked; }
        }

        /// <summary>
        /// Combines the symbol and line settings for one profile row, both read live from
        /// profilesTable, so table edits take effect on the next redraw.
        /// </summary>
        private SymbolLineProperties GetSymbolLineProperties(int index)
        {
            return new SymbolLineProperties(this.GetSymbolProperties(index), this.GetLineProperties(index));
        }

        /// <summary>
        /// The cells must hold a Color and two ints, as written by the symbol handlers below; any
        /// other stored type makes the casts throw.
        /// </summary>
        private SymbolProperties GetSymbolProperties(int index)
        {
            Color c = (Color) this.plotResult.profilesTable.GetEntry(index, this.plotResult.symbolColorIndex);
            int symbolType = (int) this.plotResult.profilesTable.GetEntry(index, this.plotResult.symbolTypeIndex);
            int size = (int) this.plotResult.profilesTable.GetEntry(index, this.plotResult.symbolSizeIndex);
            return new SymbolProperties(c, size, symbolType);
        }

        /// <summary>
        /// The dash style is always solid; only color and width come from the table.
        /// </summary>
        private LineProperties GetLineProperties(int index)
        {
            Color c = (Color) this.plotResult.profilesTable.GetEntry(index, this.plotResult.lineColorIndex);
            int width = (int) this.plotResult.profilesTable.GetEntry(index, this.plotResult.lineWidthIndex);
            return new LineProperties(c, width, DashStyle.Solid);
        }

        /// <summary>
        /// Background images must be invalidated as well as the control, because highlighted
        /// profiles are drawn into them and a plain Invalidate would repaint stale images.
        /// </summary>
        private void ProfilesTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            int[] rows = this.profilesTableView.GetSelectedRows();
            this.profilePlotView.Selection = rows;
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
        }

        /// <summary>
        /// The selected category rows are expanded to matrix rows through GetPointIndices; an empty
        /// category selection clears the profile selection.
        /// </summary>
        private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            int[] rows = this.categoriesTableView.GetSelectedRows();
            this.profilesTableView.SetSelectedRows(this.GetPointIndices(rows));
        }

        /// <summary>
        /// Maps category table rows, each a (Type, Name) pair, to the matrix rows carrying that
        /// category value. No rows gives an empty array; one row returns its indices as
        /// PerseusPluginUtils gives them; several rows are merged through a HashSet so a profile in
        /// two chosen categories appears once.
        /// </summary>
        private int[] GetPointIndices(IList<int> rows)
        {
            if (rows.Count == 0)
                return new int[0];
            if (rows.Count == 1)
            {
                int i = rows[0];
                ITableModel model = this.categoriesTableView.TableModel;
                string cat = (string) model.GetEntry(i, model.GetColumnIndex("Type"));
                string name = (string) model.GetEntry(i, model.GetColumnIndex("Name"));
                return PerseusPluginUtils.GetIndicesOf(this.plotResult.matrixData, cat, name);
            }
            else
            {
                // Example: one category matches rows {3, 5} and another {5, 8}; the set holds 3, 5
                // and 8, and sorting gives [3, 5, 8].
                HashSet<int> hash = new HashSet<int>();
                foreach (int i in rows)
                {
                    ITableModel model = this.categoriesTableView.TableModel;
                    string cat = (string) model.GetEntry(i, model.GetColumnIndex("Type"));
                    string name = (string) model.GetEntry(i, model.GetColumnIndex("Name"));
                    int[] inds = PerseusPluginUtils.GetIndicesOf(this.plotResult.matrixData, cat, name);
                    foreach (int ind in inds)
                        hash.Add(ind);
                }
                // Sorted because HashSet enumeration order is not defined, and callers get
                // ascending row indices.
                int[] indices = ArrayUtils.ToArray(hash);
                Array.Sort(indices);
                return indices;
            }
        }

        /// <summary>
        /// Builds the categories table with one row for each distinct value in each category
        /// column, together with the number of times it occurs.
        /// </summary>
        private DataTable2 InitCategoriesTable()
        {
            DataTable2 table = new DataTable2("FileTable", "");
            table.AddColumn("Type", 70, ColumnType.String, "");
            table.AddColumn("Name", 250, ColumnType.String, "");
            table.AddColumn("Size", 40, ColumnType.Integer, "");
            for (int j = 0; j < this.plotResult.matrixData.CategoryColumnCount; j++)
            {
                string[][] categories = this.plotResult.matrixData.GetCategoryColumnAt(j);
                int[] counts = null;
                // Each matrix row can carry several values in one category column, so all rows'
                // arrays are concatenated first; a row tagged "a;b" then counts once for "a" and
                // once for "b". Example: rows ["a"], ["a","b"], [] give a with 2 and b with 1.
                string[] uniqueVals = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(categories), out counts);
                for (int i = 0; i < uniqueVals.Length; i++)
                {
                    // Values with no occurrence are left out of the table.
                    if (counts[i] < 1)
                        continue;
                    DataRow2 row = table.NewRow();
                    // Type holds the category column's name and Name the value; GetPointIndices
                    // reads these two cells back by column name, so the column titles must stay
                    // "Type" and "Name".
                    row["Type"] = this.plotResult.matrixData.CategoryColumnNames[j];
                    row["Name"] = uniqueVals[i];
                    row["Size"] = counts[i];
                    table.AddRow(row);
                }
            }
            return table;
        }

        /// <summary>
        /// The plot is repainted even if the dialog is cancelled; in that case the color is simply
        /// unchanged.
        /// </summary>
        private void SelectionColorButtonClick(object sender, EventArgs e)
        {
            ColorDialog pickColor = new ColorDialog();
            if (pickColor.ShowDialog() == DialogResult.OK)
            {
                this.selectionColorButton.BackColor = pickColor.Color;
            }
            pickColor.Dispose();
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
        }

        /// <summary>
        /// Clears the profile selection with the firing variant, so the profiles table's
        /// SelectionChanged handling runs as well.
        /// </summary>
        internal void ClearSelectionButtonClick()
        {
            this.profilesTableView.ClearSelectionFire();
            this.profilesTableView.Invalidate(true);
        }

        /// <summary>
        /// The profile-row style handlers below share one pattern: with no selected rows they only
        /// show a message; otherwise the value from the dialog is written to one style cell of
        /// every selected profile row, and both the table and the plot's background images are
        /// refreshed, even after a cancel.
        /// </summary>
        private void LineColorButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                ColorDialog pickColor = new ColorDialog();
                if (pickColor.ShowDialog() == DialogResult.OK)
                {
                    Color c = pickColor.Color;
                    // Selected rows index profilesTable directly, so they are the same indices the
                    // plot uses for profiles.
                    foreach (int row in selRows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.lineColorIndex, c);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void LineWidthButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                // The dialog result is compared with true, because this query window returns a
                // nullable bool rather than a DialogResult.
                IntQueryWindow query = new IntQueryWindow(1, 0, 100);
                if (query.ShowDialog() == true)
                {
                    int width = query.Value;
                    foreach (int row in selRows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.lineWidthIndex, width);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolColorButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                ColorDialog pickColor = new ColorDialog();
                if (pickColor.ShowDialog() == DialogResult.OK)
                {
                    Color c = pickColor.Color;
                    foreach (int row in selRows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolColorIndex, c);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolTypeButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                // The form's SymbolTypeIndex is stored as an int, which GetSymbolProperties later
                // reads back with an int cast.
                SymbolTypeQueryForm form = new SymbolTypeQueryForm(true);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    int type = form.SymbolTypeIndex;
                    foreach (int row in selRows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolTypeIndex, type);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolSizeButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                IntQueryWindow query = new IntQueryWindow(4, 0, 100);
                if (query.ShowDialog() == true)
                {
                    int size = query.Value;
                    foreach (int row in selRows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolSizeIndex, size);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        /// <summary>
        /// Category variant of the line color handler: selected category rows are expanded to
        /// profile rows with GetPointIndices, and only profilesTable is changed; the categories
        /// table itself holds no style.
        /// </summary>
        private void LineColorCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.categoriesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                ColorDialog pickColor = new ColorDialog();
                if (pickColor.ShowDialog() == DialogResult.OK)
                {
                    Color c = pickColor.Color;
                    // The expansion happens only after the dialog is confirmed, so a cancel costs
                    // no lookup.
                    int[] rows = this.GetPointIndices(selRows);
                    foreach (int row in rows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.lineColorIndex, c);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void LineWidthCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.categoriesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                IntQueryWindow query = new IntQueryWindow(1, 0, 100);
                if (query.ShowDialog() == true)
                {
                    int width = query.Value;
                    // Every profile in any chosen category gets the same width; a profile in two
                    // chosen categories is written once, because GetPointIndices merges
                    // duplicates.
                    int[] rows = this.GetPointIndices(selRows);
                    foreach (int row in rows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.lineWidthIndex, width);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolColorCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.categoriesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                ColorDialog pickColor = new ColorDialog();
                if (pickColor.ShowDialog() == DialogResult.OK)
                {
                    Color c = pickColor.Color;
                    // As with line color, the symbol color is written to the profile rows, not to
                    // the category rows selected on screen.
                    int[] rows = this.GetPointIndices(selRows);
                    foreach (int row in rows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolColorIndex, c);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolTypeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.categoriesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                SymbolTypeQueryForm form = new SymbolTypeQueryForm(true);
                if (form.ShowDialog() == DialogResult.OK)
                {
                    int type = form.SymbolTypeIndex;
                    // The type index lands in the same profilesTable cell used by the per-profile
                    // symbol type handler, so whichever edit runs last wins.
                    int[] rows = this.GetPointIndices(selRows);
                    foreach (int row in rows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolTypeIndex, type);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        private void SymbolSizeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.categoriesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                // Same pattern as the per-profile size handler; the chosen size overwrites the
                // size of every profile in the selected categories.
                IntQueryWindow query = new IntQueryWindow(4, 1, 100);
                if (query.ShowDialog() == true)
                {
                    int size = query.Value;
                    int[] rows = this.GetPointIndices(selRows);
                    foreach (int row in rows)
                        this.plotResult.profilesTable.SetEntry(row, this.plotResult.symbolSizeIndex, size);
                }
                this.profilesTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        /// <summary>
        /// By the time Click fires the button has already toggled Checked, so the redraw sees the
        /// new ShowBoxPlots value.
        /// </summary>
        private void ShowBoxesButtonClick(object sender, EventArgs e)
        {
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
        }

        private void BoxLineWidthButtonClick(object sender, EventArgs e)
        {
            // The current box plot line width is passed to the dialog, and a confirmed value is
            // stored in plotResult, where drawing reads it.
            IntQueryWindow query = new IntQueryWindow(this.plotResult.boxPlotLineWidth, 1, 100);
            if (query.ShowDialog() == true)
            {
                this.plotResult.boxPlotLineWidth = query.Value;
            }
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
        }

        /// <summary>
        /// Column colors are stored per expression column in columnsTable; GetColumnColor reads
        /// them back for the plot.
        /// </summary>
        private void ColumnColorButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.columnsTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                ColorDialog pickColor = new ColorDialog();
                if (pickColor.ShowDialog() == DialogResult.OK)
                {
                    Color c = pickColor.Color;
                    foreach (int row in selRows)
                        this.plotResult.columnsTable.SetEntry(row, this.plotResult.columnColorIndex, c);
                }
                this.columnsTableView.Invalidate(true);
                this.profilePlotView.InvalidateBackgroundImages();
                this.profilePlotView.Invalidate(true);
            }
        }

        /// <summary>
        /// The same height is applied to the plot view and the profile definition view, so their
        /// column headers stay the same size; both are redrawn.
        /// </summary>
        private void ColumnHeaderHeightButtonClick(object sender, EventArgs e)
        {
            IntQueryWindow query =
                new IntQueryWindow(this.profilePlotView.ColumnHeaderHeight, 0, 1000);
            if (query.ShowDialog() == true)
            {
                this.profilePlotView.ColumnHeaderHeight = query.Value;
                this.profileDefinitionView.ColumnHeaderHeight = query.Value;
            }
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
            this.profileDefinitionView.InvalidateBackgroundImages();
            this.profileDefinitionView.Invalidate(true);
        }

        /// <summary>
        /// Only the stored fontSize changes; both views are invalidated so that their next paint
        /// runs with the new value.
        /// </summary>
        private void FontSizeButtonClick(object sender, EventArgs e)
        {
            IntQueryWindow query = new IntQueryWindow(this.fontSize, 2, 100);
            if (query.ShowDialog() == true)
            {
                this.fontSize = query.Value;
            }
            this.profilePlotView.InvalidateBackgroundImages();
            this.profilePlotView.Invalidate(true);
            this.profileDefinitionView.InvalidateBackgroundImages();
            this.profileDefinitionView.Invalidate(true);
        }
        
        /// <summary>
        /// Selecting the closest rows in the profiles table goes on to update the plot through that
        /// table's SelectionChanged handler; a null result means the count was rejected and the
        /// current selection stays.
        /// </summary>
        private void RefreshButtonClick(object sender, EventArgs e)
        {
            int[] closest = this.GetClosestProfiles();
            if (closest == null)
                return;
            this.profilesTableView.SetSelectedRows(closest);
        }

        /// <summary>
        /// Measures the distance from every matrix row to the reference profile, writes distances
        /// and q-values into the first two columns of profilesTable, and returns the indices of the
        /// howMany nearest rows in order of distance.
        /// </summary>
        private int[] GetClosestProfiles()
        {
            AbstractDistance dist;
            if (this.distanceComboBox.SelectedIndex == 0)
                dist = new CorrelationDistance();
            else
                dist = new EuclideanDistance();
            // An entry that is not a count is reported, and nothing is selected anew.
            int howMany;
            // Zero is accepted and gives an empty selection, though the distance and q-value
            // columns are still refreshed.
            if (!int.TryParse(this.howManyTextBox.Text, out howMany) || howMany < 0)
            {
                MessageBox.Show("Please enter the number of profiles to select.");
                return null;
            }
            float[] prof = this.GetReferenceProfile();
            double[] dists = new double[this.plotResult.matrixData.RowCount];
            for (int i = 0; i < dists.Length; i++)
            {
                float[] vec = this.plotResult.matrixData.GetExpressionRow(i);
                dists[i] = dist.Get(prof, vec);
                // The raw distance, NaN or infinite included, is written to the table before the
                // replacement below, so the table shows what the metric returned.
                this.plotResult.profilesTable.SetEntry(i, 0, (float) dists[i]);
                // Setting an undefined distance to double.MaxValue sorts such rows after every
                // real match, both here and in CalcQvalues.
                if (double.IsNaN(dists[i]) || double.IsInfinity(dists[i]))
                    dists[i] = double.MaxValue;
            }
            if (this.CalcFdr)
            {
                // 200 permutations are used; the null pool then holds 200 distances per row, so
                // 1000 rows give 200,000 null distances to sort.
                double[] qvalues = CalcQvalues(dists, dist, this.plotResult.matrixData, prof, 200);
                for (int i = 0; i < dists.Length; i++)
                {
                    this.plotResult.profilesTable.SetEntry(i, 1, (float) qvalues[i]);
                }
            }
            else
            {
                for (int i = 0; i < dists.Length; i++)
                {
                    // Without FDR the q-value column is filled with NaN, so no q-values from an
                    // earlier run stay in the table.
                    this.plotResult.profilesTable.SetEntry(i, 1, double.NaN);
                }
            }
            // Ascending order puts the closest rows first. If howMany is at least the row count, every
            // row is returned.
            int[] ord = ArrayUtils.Order(dists);
            return ord.Length <= howMany ? ord : ArrayUtils.SubArray(ord, howMany);
        }

        /// <summary>
        /// Computes a q-value (FDR) for each distance entry. A random permutation of the reference profile is used.
        /// </summary>
        private static double[] CalcQvalues(IList<double> distances, AbstractDistance dist, IMatrixData mdata, IList<float> refProfile, int nsamples)
        {
            // Builds the null distribution by shuffling the reference profile nsamples times and
            // measuring every row against each shuffle; the real distances are then ranked inside
            // the combined pool.
            Random2 rand = new Random2();
            float[][] vecs = new float[distances.Count][];
            for (int i = 0; i < vecs.Length; i++)
                vecs[i] = mdata.GetExpressionRow(i);
            List<double> fullDists = new List<double>();
            List<bool> isRealDist = new List<bool>();
            for (int i = 0; i < nsamples; i++)
            {
                // Each permutation reorders the reference values across columns, which breaks
                // their link to the columns while keeping the same set of values.
                int[] perm = rand.NextPermutation(refProfile.Count);
                float[] permProf = ArrayUtils.SubArray(refProfile, perm);
                foreach (float[] vec in vecs)
                {
                    double dd = dist.Get(permProf, vec);
                    // Undefined null distances get double.MaxValue, the same replacement the
                    // caller applies to real distances, so both sort alike.
                    if (double.IsNaN(dd) || double.IsInfinity(dd))
                        dd = double.MaxValue;
                    fullDists.Add(dd);
                    isRealDist.Add(false);
                }
            }
            // Real distances are appended after all null ones, and isRealDist records which
            // entries are which, in the same order.
            foreach (double d in distances)
            {
                fullDists.Add(d);
                isRealDist.Add(true);
            }
            int[] rnks = ArrayUtils.Order(fullDists);
            double[] qv = new double[distances.Count];
            int n = 0;
            int z = 0;
            // The flags are put into sorted order, so one walk over them counts null entries lying
            // below each real distance.
            bool[] isRealSorted = ArrayUtils.SubArray(isRealDist, rnks);
            foreach (bool isReal in isRealSorted)
            {
                if (isReal)
                {
                    n++;
                    // For the n-th smallest real distance, z counts the null distances sorted
                    // before it. z/nsamples is then the expected number of null hits per
                    // permutation, and dividing by n gives the estimated FDR.
                    // Example: with nsamples = 200, n = 4 and z = 60, the q-value is 60 / 4 /
                    // 200 = 0.075.
                    qv[n - 1] = (double) z/n/nsamples;
                }
                else
                {
                    z++;
                }
            }
            // Once a q-value reaches 1, it and every later, larger-distance value are set to 1, so
            // the tail of the list never exceeds 1. Example: [0.2, 1.3, 0.8] becomes [0.2, 1, 1].
            bool reachedOne = false;
            for (int i = 0; i < qv.Length; i++)
            {
                if (!reachedOne && qv[i] >= 1)
                    reachedOne = true;
                if (reachedOne)
                    qv[i] = 1;
            }
            // qv is indexed by rank of real distance, so the ordering of the distances maps ranks
            // back to rows. Example: distances [0.5, 0.1, 0.3] give the order [1, 2, 0], so qv[0]
            // goes to row 1, qv[1] to row 2 and qv[2] to row 0.
            int[] distOrder = ArrayUtils.Order(distances);
            double[] rowQv = new double[distances.Count];
            for (int i = 0; i < distances.Count; i++)
            {
                rowQv[distOrder[i]] = qv[i];
            }
            return rowQv;
        }

        /// <summary>
        /// Set by the toggle button in the reference profile toolbar; GetClosestProfiles reads it
        /// on every search.
        /// </summary>
        private bool CalcFdr
        {
            get { return this.fdrButton.Checked; }
        }

        /// <summary>
        /// The reference profile is stored as one value per expression column in columnsTable, so
        /// it is rebuilt from the table on each call and shows manual edits made there.
        /// </summary>
        public float[] GetReferenceProfile()
        {
            float[] prof = new float[this.plotResult.matrixData.ExpressionColumnCount];
            for (int i = 0; i < prof.Length; i++)
            {
                prof[i] = this.GetReferenceProfileAt(i);
            }
            return prof;
        }

        public float GetReferenceProfileAt(int index)
        {
            // The cell must hold a float; SetReferenceProfileAt and the button handlers below
            // always store floats.
            return (float)this.plotResult.columnsTable.GetEntry(index, this.plotResult.profileIndex);
        }

        public void SetReferenceProfileAt(int index, float value)
        {
            this.plotResult.columnsTable.SetEntry(index, this.plotResult.profileIndex, value);
        }

        /// <summary>
        /// Writes values[i] to expression column i; the array should not be longer than the number
        /// of columns, and when it is shorter only its leading columns change.
        /// </summary>
        public void SetReferenceProfile(float[] values)
        {
            for (int i = 0; i < values.Length; i++)
            {
                this.SetReferenceProfileAt(i, values[i]);
            }
        }

        /// <summary>
        /// Sets the chosen value at every selected column; the value from the dialog is a double
        /// and is narrowed to float to match GetReferenceProfileAt.
        /// </summary>
        private void ProfileButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.columnsTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows.");
            else
            {
                DoubleQueryWindow query = new DoubleQueryWindow(1);
                if (query.ShowDialog() == true)
                {
                    float value = (float)query.Value;
                    foreach (int row in selRows)
                        this.plotResult.columnsTable.SetEntry(row, this.plotResult.profileIndex, value);
                }
                // Only the definition view is redrawn, because the reference profile appears there
                // and not in the profile plot.
                this.columnsTableView.Invalidate(true);
                this.profileDefinitionView.InvalidateBackgroundImages();
                this.profileDefinitionView.Invalidate(true);
            }
        }

        /// <summary>
        /// Copies one matrix row as the new reference profile; zero or several selected rows are
        /// rejected with a message.
        /// </summary>
        private void FromSingleSelectionButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length != 1)
                MessageBox.Show("Exactly one row should be setected in the profiles table.");
            else
            {
                float[] values = this.plotResult.matrixData.GetExpressionRow(selRows[0]);
                this.SetReferenceProfile(values);
                this.profileDefinitionView.InvalidateBackgroundImages();
                this.profileDefinitionView.Invalidate(true);
            }
        }

        /// <summary>
        /// Sets the reference profile to the mean of the selected rows, computed separately for
        /// each column.
        /// </summary>
        private void FromMultiSelectionButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows in the profiles table.");
            else
            {
                float[] avgs = new float[this.plotResult.matrixData.ExpressionColumnCount];
                int[] counts = new int[this.plotResult.matrixData.ExpressionColumnCount];
                foreach (int row in selRows)
                {
                    float[] values = this.plotResult.matrixData.GetExpressionRow(row);
                    for (int j = 0; j < values.Length; j++)
                    {
                        float f = values[j];
                        // NaN entries are skipped, so each column's mean covers only its measured
                        // values. Example: 1, NaN and 3 give 4 / 2 = 2, not a NaN result.
                        if (!float.IsNaN(f))
                        {
                            avgs[j] += f;
                            counts[j]++;
                        }
                    }
                }
                for (int i = 0; i < avgs.Length; i++)
                {
                    // A column with no measured value in any selected row gets NaN instead of
                    // dividing by zero.
                    if (counts[i] > 0)
                        avgs[i] /= counts[i];
                    else
                        avgs[i] = float.NaN;
                }
                this.SetReferenceProfile(avgs);
                this.profileDefinitionView.InvalidateBackgroundImages();
                this.profileDefinitionView.Invalidate(true);
            }
        }

        /// <summary>
        /// Same NaN-skipping average as FromMultiSelectionButtonClick, but each selected row is
        /// first passed through ArrayUtils.Zscore, so differences in level or spread between rows
        /// weigh less in the result.
        /// </summary>
        private void FromMultiSelectionZscoreButtonClick(object sender, EventArgs e)
        {
            int[] selRows = this.profilesTableView.GetSelectedRows();
            if (selRows.Length == 0)
                MessageBox.Show("Please select some rows in the profiles table.");
            else
            {
                float[] avgs = new float[this.plotResult.matrixData.ExpressionColumnCount];
                int[] counts = new int[this.plotResult.matrixData.ExpressionColumnCount];
                foreach (int row in selRows)
                {
                    float[] values = this.plotResult.matrixData.GetExpressionRow(row);
                    values = ArrayUtils.Zscore(values);
                    for (int j = 0; j < values.Length; j++)
                    {
                        float f = values[j];
                        if (!float.IsNaN(f))
                        {
                            avgs[j] += f;
                            counts[j]++;
                        }
                    }
                }
                for (int i = 0; i < avgs.Length; i++)
                {
                    if (counts[i] > 0)
                        avgs[i] /= counts[i];
                    else
                        avgs[i] = float.NaN;
                }
                this.SetReferenceProfile(avgs);
                this.profileDefinitionView.InvalidateBackgroundImages();
                this.profileDefinitionView.Invalidate(true);
            }
        }

        private void ExportSelectionButtonClick(object sender, EventArgs e)
        {
            // Works on a clone, so adding the category column leaves the matrix behind the plot
            // unchanged.
            IMatrixData selMat = (IMatrixData)this.plotResult.matrixData.Clone();
            string[][] selColumn = new string[selMat.RowCount][];
            // Unselected rows get an empty category array and selected ones the single value "+",
            // so the new column marks the selection while keeping every row.
            for (int i = 0; i < selColumn.Length; i++)
                selColumn[i] = new string[0];
            for (int i = 0; i < selColumn.Length; i++)
                if (this.profilesTableView.ModelRowIsSelected(i))
                    selColumn[i] = new[] { "+" };
            selMat.AddCategoryColumn("Selection",
                "This column indicates which data points were selcted in the profile plot.", selColumn);
            // The callback receives the full matrix with the extra "Selection" column.
            this.createNewMatrix.Invoke(selMat);
        }

        private void ExportImageButtonClick(object sender, EventArgs e)
        {
            // Image export is handled entirely by the plot view's Print.
            this.profilePlotView.Print();
        }

        private void ExportSelectionReducedMatrixButtonClick(object sender, EventArgs e)
        {
            // The clone is cut down to the selected rows: rem collects the indices of selected
            // rows and ExtractExpressionRows is given them, so an empty selection passes an empty
            // index array.
            IMatrixData selMat = (IMatrixData)this.plotResult.matrixData.Clone();
            List<int> rem = new List<int>();
            for (int i = 0; i < selMat.RowCount; i++)
                if (this.profilesTableView.ModelRowIsSelected(i))
                    rem.Add(i);
            selMat.ExtractExpressionRows(rem.ToArray());
            this.createNewMatrix.Invoke(selMat);
        }
    }
}
