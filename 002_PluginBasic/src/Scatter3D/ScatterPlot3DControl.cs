/*
 * A WinForms control that shows the rows of a matrix as a 3D scatter plot, beside a points table
 * and a categories table. The axis and color combo boxes send column values to the plot, and each
 * change re-initializes and refreshes it. Selection flows from the plot to the points table and
 * from the points table to the plot. Selecting category rows selects every matrix row that carries
 * that category value. Each point's color, size and type live in the result's shared points table,
 * which the plot reads through a per-point callback and which the edit buttons write before
 * invalidating the plot's data. Export hands the plot's selection to the result and passes the
 * returned data to the callback given at construction.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using BaseLib.Forms.Colors;
using BaseLib.Forms.Table;
using BaseLib.Query;
using BaseLib.Symbol;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using WpfLib.Scatter3D;
using Utils.Forms;
using BaseLib.Forms.Base;
using System.Drawing;

namespace PluginBasic.Scatter3D
{
    public class ScatterPlot3DControl : UserControl
    {
        /// <summary>
        /// Supplies a label string for each row; UpdateLabels switches the column it reads the
        /// names from.
        /// </summary>
        private readonly RowNameInfo rowNameInfo;
        private readonly ThreeDPlotData plotData;
        /// <summary>
        /// Receives the data produced by an export, so the host can open it as a new matrix.
        /// </summary>
        private readonly Action<IData> createNewMatrix;
        /// <summary>
        /// Holds the matrix, the points table and the colorIndex, typeIndex and sizeIndex columns;
        /// every edit handler writes into this table, and GetSymbolProperties reads it back for
        /// drawing.
        /// </summary>
        private readonly ScatterPlot3DResult plotResult;

        /// <summary>
        /// InitializeComponent must run first: it creates the controls and wires the combo box
        /// handlers, so the SelectedIndex assignments below fire them and load the initial axis
        /// values into the plot.
        /// </summary>
        public ScatterPlot3DControl(ScatterPlot3DResult plotResult, Action<IData> createNewMatrix)
        {
            InitializeComponent();
            this.plotResult = plotResult;
            this.createNewMatrix = createNewMatrix;
            rowNameInfo = new RowNameInfo(plotResult.matrixData);

            // The axis lists hold expression columns, then numeric, then multi-numeric; for
            // example, with 3 expression and 2 numeric columns, item 4 is the second numeric
            // column.
            var numericColumnNames =
                ArrayUtils.Concat(ArrayUtils.Concat(plotResult.matrixData.ExpressionColumnNames,
                    plotResult.matrixData.NumericColumnNames), plotResult.matrixData.MultiNumericColumnNames);
            xDataComboBox.Items.AddRange(numericColumnNames);
            yDataComboBox.Items.AddRange(numericColumnNames);
            zDataComboBox.Items.AddRange(numericColumnNames);
            // The color list puts "None" first and then the same expression and numeric prefix as
            // the axis lists, without the multi-numeric columns, so color item k+1 and axis item k
            // name the same column.
            colorDataComboBox.Items.AddRange(ArrayUtils.Concat(
                ArrayUtils.Concat(new[] {"None"}, plotResult.matrixData.ExpressionColumnNames),
                plotResult.matrixData.NumericColumnNames));
            plotData = new ThreeDPlotData();
            // Default axes: with three or more columns they are 0, 1 and 2; with two columns z
            // repeats y (0, 1, 1); with one column all three use it. With no columns nothing is
            // selected and no handler runs.
            if (xDataComboBox.Items.Count > 0)
            {
                xDataComboBox.SelectedIndex = 0;
                yDataComboBox.SelectedIndex = yDataComboBox.Items.Count > 1 ? 1 : 0;
                zDataComboBox.SelectedIndex = zDataComboBox.Items.Count > 2 ? 2 : yDataComboBox.SelectedIndex;
                colorDataComboBox.SelectedIndex = 0;
            }
            scatterPlot.SetLabels(rowNameInfo.GetRowNames());

            // The model is set before the handler is attached, so a selection change during setup
            // never reaches the handler.
            categoriesTableView.TableModel = InitCategoriesTable();
            categoriesTableView.SelectionChanged += CategoriesTableViewOnSelectionChanged;
            pointsTableView.TableModel = plotResult.pointsTable;
            pointsTableView.SelectionChanged += PointsTableViewOnSelectionChanged;
            // The plot shares the colors form's scale object, so changes made in that form act on
            // the plot directly; colorsForm already exists here because field initializers run
            // before the constructor body.
            scatterPlot.ColorScale = colorsForm.ColorScale;
            colorsForm.ColorScale.IsLogarithmic = false;
            scatterPlot.SelectionChanged += PlotDataSelectionChanged;
            scatterPlot.GetPointProperties = GetSymbolProperties;
            // The label choices are the string columns followed by the category columns; the
            // chosen position is passed to UpdateLabels.
            scatterPlot.SetLabelOptions(ArrayUtils.Concat(plotResult.matrixData.StringColumnNames,
                plotResult.matrixData.CategoryColumnNames), UpdateLabels);
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// Called by the plot for each point: the point index is used directly as a points-table
        /// row, and the casts expect a Color in the color column and ints in the type and size
        /// columns.
        /// </summary>
        private Symbol3DProperties GetSymbolProperties(int index)
        {
            Color color = (Color)plotResult.pointsTable.GetEntry(index, plotResult.colorIndex);
            int type = (int) plotResult.pointsTable.GetEntry(index, plotResult.typeIndex);
            int size = (int) plotResult.pointsTable.GetEntry(index, plotResult.sizeIndex);
            return new Symbol3DProperties(color, size, type);
        }

        /// <summary>
        /// Created together with the control, shown without a modal loop by ColorsButtonClick, and
        /// disposed in Dispose because it is not in components.
        /// </summary>
        private readonly ColorsForm colorsForm = new ColorsForm();

        /// <summary>
        /// Copies the plot's selected point indices into the points table view.
        /// </summary>
        private void PlotDataSelectionChanged(object sender, EventArgs e)
        {
            pointsTableView.SetSelectedRowsAndMove(scatterPlot.Selection);
        }

        /// <summary>
        /// Changes the column that row names come from and pushes the new names to the plot,
        /// returning early when the result, its matrix or the plot is null.
        /// </summary>
        private void UpdateLabels(int index)
        {
            if (plotResult == null)
            {
                return;
            }
            if (plotResult.matrixData == null)
            {
                return;
            }
            rowNameInfo.NameColumnIndex = index;
            if (scatterPlot == null)
            {
                return;
            }
            scatterPlot.SetLabels(rowNameInfo.GetRowNames());
        }

        /// <summary>
        /// Turns the selected category rows into matrix row indices and selects those rows in the
        /// points table.
        /// </summary>
        private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            if (plotData == null)
            {
                return;
            }
            int[] selected = categoriesTableView.GetSelectedRows();
            pointsTableView.SetSelectedRows(GetPointIndices(selected));
        }

        /// <summary>
        /// Each category row names a category column (Type) and a value (Name), and GetIndicesOf
        /// returns the matrix rows carrying that value. With no rows the result is empty, and with
        /// one row the lookup is returned as is. With several rows the lookups are merged in a set,
        /// so a row in two categories appears once, then sorted: {1,4} and {4,7} give {1,4,7}.
        /// </summary>
        private int[] GetPointIndices(IList<int> rows)
        {
            if (rows.Count == 0)
            {
                return new int[0];
            }
            if (rows.Count == 1)
            {
                int row = rows[0];
                ITableModel table = categoriesTableView.TableModel;
                string type = (string) table.GetEntry(row, table.GetColumnIndex("Type"));
                string name = (string) table.GetEntry(row,table.GetColumnIndex("Name"));
                return PerseusPluginUtils.GetIndicesOf(plotResult.matrixData, type, name);
            }
            HashSet<int> inds = new HashSet<int>();
            foreach (int row in rows)
            {
                ITableModel table = categoriesTableView.TableModel;
                string type = (string)table.GetEntry(row, table.GetColumnIndex("Type"));
                string name =                    (string)table.GetEntry(row, table.GetColumnIndex("Name"));
                int[] matchingPoints = PerseusPluginUtils.GetIndicesOf(plotResult.matrixData, type, name);
                foreach (int index in matchingPoints)
                {
                    inds.Add(index);
                }
            }
            int[] indices = ArrayUtils.ToArray(inds);
            Array.Sort(indices);
            return indices;
        }

        /// <summary>
        /// Applies the points-table selection to the plot and repaints it.
        /// </summary>
        private void PointsTableViewOnSelectionChanged(object sender, EventArgs e)
        {
            var pointSelection = pointsTableView.GetSelectedRows();
            scatterPlot.Selection = pointSelection;
            scatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Builds one row per distinct value of each category column, with its count. Concat
        /// flattens the per-row value arrays, so a row with several values counts toward each of
        /// them: rows [a], [a,b], [b] give a:2 and b:2. Values with a count below 1 get no row.
        /// </summary>
        private DataTable2 InitCategoriesTable()
        {
            DataTable2 categoriesTable = new DataTable2("FileTable", "");
            categoriesTable.AddColumn("Type", 70, ColumnType.String);
            categoriesTable.AddColumn("Name", 250, ColumnType.String);
            categoriesTable.AddColumn("Size", 40, ColumnType.Integer);
           
            for (int i = 0; i < plotResult.matrixData.CategoryColumnCount; i++)
            {
                var col = plotResult.matrixData.GetCategoryColumnAt(i);
                int[] counts;
                var values = ArrayUtils.UniqueValuesAndCounts(ArrayUtils.Concat(col), out counts);                
                for (int j = 0; j < values.Length; j++)
                {
                    if(counts[j] < 1)
                        continue;
                    var row = categoriesTable.NewRow();
                    row["Type"] = plotResult.matrixData.CategoryColumnNames[i];
                    row["Name"] = values[j];
                    row["Size"] = counts[j];
                    categoriesTable.AddRow(row);
                }
            }
            return categoriesTable;
        }

        /// <summary>
        /// New values make the plot rebuild its data with InitScatterPlotData before it redraws;
        /// the Y and Z handlers below follow the same steps.
        /// </summary>
        private void XDataComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = xDataComboBox.SelectedIndex;
            scatterPlot.XLabel = GetNumColName(plotResult.matrixData, index);
            scatterPlot.XValues = GetNumCol(plotResult.matrixData, index);
            scatterPlot.InitScatterPlotData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// The name of the column at a position of the axis lists (ScatterPlot3DResult decodes it).
        /// </summary>
        public static string GetNumColName(IMatrixData data, int i)
        {
            return ScatterPlot3DResult.GetNumColName(data, i);
        }

        /// <summary>
        /// The values of the column at a position of the axis lists (ScatterPlot3DResult decodes it).
        /// </summary>
        public static ScatterPlotValues GetNumCol(IMatrixData data, int index)
        {
            return ScatterPlot3DResult.GetNumCol(data, index);
        }

        private void YDataComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = yDataComboBox.SelectedIndex;
            scatterPlot.YLabel = GetNumColName(plotResult.matrixData, index);
            scatterPlot.YValues = GetNumCol(plotResult.matrixData, index);
            scatterPlot.InitScatterPlotData();
            scatterPlot.RefreshView();
        }

        private void ZDataComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = zDataComboBox.SelectedIndex;
            scatterPlot.ZLabel = GetNumColName(plotResult.matrixData, index);
            scatterPlot.ZValues = GetNumCol(plotResult.matrixData, index);
            scatterPlot.InitScatterPlotData();
            scatterPlot.RefreshView();
        }
       
        /// <summary>
        /// Position 0 ("None") clears the color values and leaves ColorLabel unchanged. Any other
        /// position is shifted down by one into axis-list terms: color item 3 becomes axis index 2.
        /// </summary>
        private void ColorDataComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            int index = colorDataComboBox.SelectedIndex;
            if (index == 0)
            {
                scatterPlot.ColorValues = null;
            }
            else
            {
                index--;
                scatterPlot.ColorLabel = GetNumColName(plotResult.matrixData, index);
                scatterPlot.ColorValues = GetNumCol(plotResult.matrixData, index);
            }
            scatterPlot.InitScatterPlotData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// Passes the plot's IsSelected member to the result, which builds the exported data; the
        /// callback then receives it.
        /// </summary>
        private void ExportSelectionButtonClick(object sender, EventArgs e)
        {
            createNewMatrix(plotResult.ExportSelection(scatterPlot.IsSelected));
        }

        /// <summary>
        /// Hides the form first so that Show can display it with this control as owner, restoring
        /// it if it was minimized.
        /// </summary>
        private void ColorsButtonClick(object sender, EventArgs e)
        {
            colorsForm.Visible = false;
            if (colorsForm.WindowState == FormWindowState.Minimized)
            {
                colorsForm.WindowState = FormWindowState.Normal;
            }
            colorsForm.BringToFront();
            colorsForm.Focus();
            colorsForm.Show(this);
        }

        /// <summary>
        /// The dialog starts at the current selection color and its result is not checked; since a
        /// cancelled ColorDialog keeps its Color, cancelling reapplies the old color.
        /// </summary>
        private void SelectionColorButtonClick(object sender, EventArgs e)
        {
            ColorDialog colorDialog = new ColorDialog {Color = scatterPlot.SelectionColor};
            colorDialog.ShowDialog();
            selectionColorButton.BackColor = colorDialog.Color;
            scatterPlot.SelectionColor = colorDialog.Color;
            scatterPlot.Invalidate(true);
            colorDialog.Dispose();
        }

        /// <summary>
        /// Writes the chosen color into the color column of each selected points-table row.
        /// Cancelling writes nothing, but the table and plot are still invalidated and refreshed.
        /// </summary>
        private void ChangeColorPointsButtonClick(object sender, EventArgs e)
        {
            int[] rows = pointsTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                var color = colorDialog.Color;
                foreach (var row in rows)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.colorIndex, color);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// Stores the chosen SymbolTypeIndex in the type column, which GetSymbolProperties reads
        /// back as an int.
        /// </summary>
        private void ChangeTypePointsButtonClick(object sender, EventArgs e)
        {
            int[] rows = pointsTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if(form.ShowDialog() == DialogResult.OK)
            {
                int typeInd = form.SymbolTypeIndex;
                foreach (var row in rows)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.typeIndex, typeInd);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// This ShowDialog returns a nullable bool, so only an explicit true applies the entered
        /// size to the selected rows.
        /// </summary>
        private void ChangeSizePointsButtonClick(object sender, EventArgs e)
        {
            int[] rows = pointsTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow query = new IntQueryWindow(4, 1, 100);
            if (query.ShowDialog()==true)
            {
                int size = query.Value;
                foreach (var row in rows)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// Unlike the points version, this maps the selected category rows to matrix row indices
        /// through GetPointIndices and writes those indices as points-table rows.
        /// </summary>
        private void ChangeColorCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] rows = categoriesTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog colorDialog = new ColorDialog();
            if (colorDialog.ShowDialog() == DialogResult.OK)
            {
                var color = colorDialog.Color;
                int[] indices = GetPointIndices(rows);
                foreach (var row in indices)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.colorIndex, color);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.RefreshView();
        }

        /// <summary>
        /// Applies one symbol type to every point that belongs to any selected category.
        /// </summary>
        private void ChangeTypeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] rows = categoriesTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK)
            {
                int typeInd = form.SymbolTypeIndex;
                var indices = GetPointIndices(rows);
                foreach (var row in indices)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.typeIndex, typeInd);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Applies one entered size to every point that belongs to any selected category; only an
        /// explicit true from the dialog writes it.
        /// </summary>
        private void ChangeSizeCategoriesButtonClick(object sender, EventArgs e)
        {
            int[] rows = categoriesTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow query = new IntQueryWindow(4, 1, 100);
            if (query.ShowDialog() == true)
            {
                int size = query.Value;
                int[] indices = GetPointIndices(rows);
                foreach (var row in indices)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.sizeIndex, size);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.RefreshView();
        }


        /// <summary>
        /// Gives each selected category its own predefined color by group position. Groups come
        /// largest first, so the largest category gets color 0. A point in several groups keeps the
        /// color written last, which is the later, smaller group's.
        /// </summary>
        private void MultipleColorsButtonClick(object sender, EventArgs e)
        {
            int[] rows = categoriesTableView.GetSelectedRows();
            if (rows.Length == 0)
            {
                MessageBox.Show("Please select some rows.");
                return;
            }
            int[][] groups = GetPointIndexGroups(rows);
            for (int j=0;j<groups.Length;j++)
            {
                int[] group = groups[j];
                var color = FormUtil.GetPredefinedColor(j);
                foreach (var row in group)
                {
                    plotResult.pointsTable.SetEntry(row, plotResult.colorIndex, color);
                }
            }
            pointsTableView.Invalidate(true);
            scatterPlot.InvalidateData();
            scatterPlot.Invalidate(true);
            Refresh();
        }

        /// <summary>
        /// Returns one index array per selected category row, ordered by descending size through
        /// negated lengths: lengths 3, 10, 5 give keys -3, -10, -5, order 1, 2, 0, and groups of
        /// 10, 5, 3.
        /// </summary>
        private int[][] GetPointIndexGroups(IList<int> rows)
        {
            if (rows.Count == 0)
            {
                return new int[0][];
            }
            if (rows.Count == 1)
            {
                int row = rows[0];
                var table = categoriesTableView.TableModel;
                string type = (string)table.GetEntry(row, table.GetColumnIndex("Type"));
                string name =                    (string)table.GetEntry(row, table.GetColumnIndex("Name"));
                return
                    new[] {
                        PerseusPluginUtils.GetIndicesOf(plotResult.matrixData, type, name)
                    };
            }
            var groups = new int[rows.Count][];
            for (int j=0;j<rows.Count;j++ )
            {
                int row = rows[j];
                var table = categoriesTableView.TableModel;
                string type = (string)table.GetEntry(row, table.GetColumnIndex("Type"));
                string name =                    (string)table.GetEntry(row, table.GetColumnIndex("Name"));
                groups[j] = PerseusPluginUtils.GetIndicesOf(plotResult.matrixData, type, name);
            }
            var orderkeys = new int[groups.Length];
            for (int j=0;j<orderkeys.Length;j++ )
            {
                orderkeys[j] = -groups[j].Length;
            }
            var order = ArrayUtils.Order(orderkeys);
            return ArrayUtils.SubArray(groups, order);
        }

        /// <summary>
        /// Disposes the colors form as well as the designer components, since the form is held in
        /// its own field.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
            {
                colorsForm.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        /// <summary>
        /// Designer layout: this wires the combo box and button handlers the constructor depends
        /// on. The axis labels set here are replaced as soon as a column is selected.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScatterPlot3DControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.scatterPlot = new WpfLib.Scatter3D.ScatterPlot3D();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.xDataComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.yDataComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.zDataComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.colorDataComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.colorsButton = new System.Windows.Forms.ToolStripButton();
            this.selectionColorButton = new System.Windows.Forms.ToolStripButton();
            this.exportSelectionButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pointsTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.changeColorPointsButton = new System.Windows.Forms.ToolStripButton();
            this.changeSizePointsButton = new System.Windows.Forms.ToolStripButton();
            this.changeTypePointsButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.categoriesTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.changeColorCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.changeSizeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.changeTypeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.multipleColorsButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.scatterPlot);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(1166, 706);
            this.splitContainer1.SplitterDistance = 726;
            this.splitContainer1.TabIndex = 0;
            // 
            // scatterPlot
            // 
            this.scatterPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scatterPlot.HasSelectButton = true;
            this.scatterPlot.Location = new System.Drawing.Point(0, 27);
            this.scatterPlot.MenuStripVisible = true;
            this.scatterPlot.Name = "scatterPlot";
            this.scatterPlot.SelectionColor = System.Drawing.Color.Red;
            this.scatterPlot.Size = new System.Drawing.Size(726, 679);
            this.scatterPlot.TabIndex = 1;
            this.scatterPlot.XLabel = "m/z";
            this.scatterPlot.YLabel = "Time";
            this.scatterPlot.ZLabel = "Time";
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.xDataComboBox,
            this.yDataComboBox,
            this.zDataComboBox,
            this.colorDataComboBox,
            this.colorsButton,
            this.selectionColorButton,
            this.exportSelectionButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(726, 27);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // xDataComboBox
            // 
            this.xDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.xDataComboBox.Name = "xDataComboBox";
            this.xDataComboBox.Size = new System.Drawing.Size(200, 27);
            this.xDataComboBox.ToolTipText = "X axis";
            this.xDataComboBox.SelectedIndexChanged += new System.EventHandler(this.XDataComboBoxSelectedIndexChanged);
            // 
            // yDataComboBox
            // 
            this.yDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.yDataComboBox.Name = "yDataComboBox";
            this.yDataComboBox.Size = new System.Drawing.Size(200, 27);
            this.yDataComboBox.ToolTipText = "Y axis";
            this.yDataComboBox.SelectedIndexChanged += new System.EventHandler(this.YDataComboBoxSelectedIndexChanged);
            // 
            // zDataComboBox
            // 
            this.zDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.zDataComboBox.Name = "zDataComboBox";
            this.zDataComboBox.Size = new System.Drawing.Size(200, 27);
            this.zDataComboBox.ToolTipText = "Z axis";
            this.zDataComboBox.SelectedIndexChanged += new System.EventHandler(this.ZDataComboBoxSelectedIndexChanged);
            // 
            // colorDataComboBox
            // 
            this.colorDataComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.colorDataComboBox.Name = "colorDataComboBox";
            this.colorDataComboBox.Size = new System.Drawing.Size(200, 23);
            this.colorDataComboBox.ToolTipText = "Color axis";
            this.colorDataComboBox.SelectedIndexChanged += new System.EventHandler(this.ColorDataComboBoxSelectedIndexChanged);
            // 
            // colorsButton
            // 
            this.colorsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorsButton.Image = ((System.Drawing.Image)(resources.GetObject("colorsButton.Image")));
            this.colorsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.colorsButton.Name = "colorsButton";
            this.colorsButton.Size = new System.Drawing.Size(23, 20);
            this.colorsButton.Text = "Colors";
            this.colorsButton.Click += new System.EventHandler(this.ColorsButtonClick);
            // 
            // selectionColorButton
            // 
            this.selectionColorButton.BackColor = System.Drawing.Color.Red;
            this.selectionColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectionColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectionColorButton.Name = "selectionColorButton";
            this.selectionColorButton.Size = new System.Drawing.Size(23, 4);
            this.selectionColorButton.Text = "Selection color";
            this.selectionColorButton.Click += new System.EventHandler(this.SelectionColorButtonClick);
            // 
            // exportSelectionButton
            // 
            this.exportSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSelectionButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSelectionButton.Image")));
            this.exportSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSelectionButton.Name = "exportSelectionButton";
            this.exportSelectionButton.Size = new System.Drawing.Size(23, 20);
            this.exportSelectionButton.Text = "Export selection";
            this.exportSelectionButton.Click += new System.EventHandler(this.ExportSelectionButtonClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(436, 706);
            this.tabControl1.TabIndex = 1;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pointsTableView);
            this.tabPage1.Controls.Add(this.toolStrip2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(428, 680);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Points";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pointsTableView
            // 
            this.pointsTableView.ColumnFooterHeight = 0;
            this.pointsTableView.ColumnHeaderHeight = 47;
            this.pointsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointsTableView.HasHelp = true;
            this.pointsTableView.Location = new System.Drawing.Point(0, 25);
            this.pointsTableView.Margin = new System.Windows.Forms.Padding(0);
            this.pointsTableView.MultiSelect = true;
            this.pointsTableView.Name = "pointsTableView";
            this.pointsTableView.RowFooterWidth = 0;
            this.pointsTableView.RowHeaderWidth = 70;
            this.pointsTableView.Size = new System.Drawing.Size(428, 655);
            this.pointsTableView.Sortable = true;
            this.pointsTableView.TabIndex = 1;
            this.pointsTableView.TableModel = null;
            this.pointsTableView.VisibleX = 0;
            this.pointsTableView.VisibleY = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeColorPointsButton,
            this.changeSizePointsButton,
            this.changeTypePointsButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(428, 25);
            this.toolStrip2.TabIndex = 2;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // changeColorPointsButton
            // 
            this.changeColorPointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeColorPointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeColorPointsButton.Image")));
            this.changeColorPointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeColorPointsButton.Name = "changeColorPointsButton";
            this.changeColorPointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeColorPointsButton.Text = "Symbol color";
            this.changeColorPointsButton.Click += new System.EventHandler(this.ChangeColorPointsButtonClick);
            // 
            // changeSizePointsButton
            // 
            this.changeSizePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeSizePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeSizePointsButton.Image")));
            this.changeSizePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeSizePointsButton.Name = "changeSizePointsButton";
            this.changeSizePointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeSizePointsButton.Text = "Symbol size";
            this.changeSizePointsButton.Click += new System.EventHandler(this.ChangeSizePointsButtonClick);
            // 
            // changeTypePointsButton
            // 
            this.changeTypePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeTypePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("changeTypePointsButton.Image")));
            this.changeTypePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeTypePointsButton.Name = "changeTypePointsButton";
            this.changeTypePointsButton.Size = new System.Drawing.Size(23, 22);
            this.changeTypePointsButton.Text = "Symbol type";
            this.changeTypePointsButton.Click += new System.EventHandler(this.ChangeTypePointsButtonClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.categoriesTableView);
            this.tabPage2.Controls.Add(this.toolStrip3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(428, 680);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Categories";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // categoriesTableView
            // 
            this.categoriesTableView.ColumnFooterHeight = 0;
            this.categoriesTableView.ColumnHeaderHeight = 47;
            this.categoriesTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesTableView.HasHelp = true;
            this.categoriesTableView.Location = new System.Drawing.Point(0, 25);
            this.categoriesTableView.Margin = new System.Windows.Forms.Padding(0);
            this.categoriesTableView.MultiSelect = true;
            this.categoriesTableView.Name = "categoriesTableView";
            this.categoriesTableView.RowFooterWidth = 0;
            this.categoriesTableView.RowHeaderWidth = 70;
            this.categoriesTableView.Size = new System.Drawing.Size(428, 655);
            this.categoriesTableView.Sortable = true;
            this.categoriesTableView.TabIndex = 0;
            this.categoriesTableView.TableModel = null;
            this.categoriesTableView.VisibleX = 0;
            this.categoriesTableView.VisibleY = 0;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.changeColorCategoriesButton,
            this.changeSizeCategoriesButton,
            this.changeTypeCategoriesButton,
            this.multipleColorsButton});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(428, 25);
            this.toolStrip3.TabIndex = 1;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // changeColorCategoriesButton
            // 
            this.changeColorCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeColorCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeColorCategoriesButton.Image")));
            this.changeColorCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeColorCategoriesButton.Name = "changeColorCategoriesButton";
            this.changeColorCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeColorCategoriesButton.Text = "Symbol color";
            this.changeColorCategoriesButton.Click += new System.EventHandler(this.ChangeColorCategoriesButtonClick);
            // 
            // changeSizeCategoriesButton
            // 
            this.changeSizeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeSizeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeSizeCategoriesButton.Image")));
            this.changeSizeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeSizeCategoriesButton.Name = "changeSizeCategoriesButton";
            this.changeSizeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeSizeCategoriesButton.Text = "Symbol size";
            this.changeSizeCategoriesButton.Click += new System.EventHandler(this.ChangeSizeCategoriesButtonClick);
            // 
            // changeTypeCategoriesButton
            // 
            this.changeTypeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.changeTypeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("changeTypeCategoriesButton.Image")));
            this.changeTypeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.changeTypeCategoriesButton.Name = "changeTypeCategoriesButton";
            this.changeTypeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.changeTypeCategoriesButton.Text = "Symbol type";
            this.changeTypeCategoriesButton.Click += new System.EventHandler(this.ChangeTypeCategoriesButtonClick);
            // 
            // multipleColorsButton
            // 
            this.multipleColorsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.multipleColorsButton.Image = ((System.Drawing.Image)(resources.GetObject("multipleColorsButton.Image")));
            this.multipleColorsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.multipleColorsButton.Name = "multipleColorsButton";
            this.multipleColorsButton.Size = new System.Drawing.Size(23, 22);
            this.multipleColorsButton.Text = "Multiple colors";
            this.multipleColorsButton.Click += new System.EventHandler(this.MultipleColorsButtonClick);
            // 
            // ScatterPlot3DControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ScatterPlot3DControl";
            this.Size = new System.Drawing.Size(1166, 706);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        /// <summary>
        /// The 3D plot that the combo box, table and button handlers all update.
        /// </summary>
        private ScatterPlot3D scatterPlot;
        private ToolStrip toolStrip1;
        private ToolStripComboBox xDataComboBox;
        private ToolStripComboBox yDataComboBox;
        private TableView categoriesTableView;
        private ToolStripComboBox colorDataComboBox;
        private ToolStripButton exportSelectionButton;
        private ToolStripButton colorsButton;
        private ToolStripButton selectionColorButton;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private TableView pointsTableView;
        private ToolStrip toolStrip2;
        private ToolStrip toolStrip3;
        private ToolStripButton changeColorPointsButton;
        private ToolStripButton changeSizePointsButton;
        private ToolStripButton changeColorCategoriesButton;
        private ToolStripButton changeSizeCategoriesButton;
        private ToolStripButton changeTypePointsButton;
        private ToolStripButton changeTypeCategoriesButton;
        private ToolStripComboBox zDataComboBox;
        /// <summary>
        /// The designer's component container, disposed in Dispose when it is not null.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private ToolStripButton multipleColorsButton;       
    }
}
