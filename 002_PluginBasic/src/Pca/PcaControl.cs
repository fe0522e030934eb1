/*
 * Shows a principal component analysis result as linked plots and tables. The matrix's columns
 * appear as projection points and its rows as loading points, each drawn in a 1D view (rank
 * against value), a 2D view and a 3D view. Three combo boxes choose which components feed the x, y
 * and z axes, and each choice rebuilds the affected plots from result.u and result.v through
 * result.order. Point color, symbol type and size are stored in result's loadings and projections
 * tables; the plots read them through callbacks and the toolbar buttons overwrite them for
 * selected points or for every point of a selected category. Selections pass both ways between
 * each points table and its 1D and 2D plots, and the export and subtract buttons pass new matrices
 * to the createNewMatrix callback.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using System.Windows.Media.Media3D;
using BaseLib.Forms.Base;
using BaseLib.Forms.Scatter;
using BaseLib.Forms.Table;
using BaseLib.Param;
using BaseLib.Query;
using BaseLib.Symbol;
using BaseLib.Util;
using Microsoft.Win32;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusPluginLib.Utils;
using PluginBasic.Histo;
using WpfLib.Scatter3D;
using Utils.Forms;

namespace PluginBasic.Pca {
    /// <summary>
    /// The control's own state is the PcaResult and the two name infos. All other fields are
    /// designer-built controls that InitializeComponent creates and lays out.
    /// </summary>
    public class PcaControl : UserControl {
        /// <summary>
        /// Supplies loading-point labels from the rows of result.mdata. The 1D and 2D loadings
        /// label pickers both write its NameColumnIndex, so a choice in one picker also changes the
        /// index the other picker's plot would use on its next refresh.
        /// </summary>
        private readonly INameInfo loadingsNameInfo;
        /// <summary>
        /// Supplies projection-point labels from the columns of result.mdata. The 1D and 2D
        /// projections label pickers share it in the same way as the loadings pickers share
        /// loadingsNameInfo.
        /// </summary>
        private readonly INameInfo projectionsNameInfo;
        /// <summary>
        /// The four label pickers are built in the constructor rather than the designer, and each
        /// one is added to its own plot's toolbar.
        /// </summary>
        private readonly ToolStripComboBox loadings1DNameColumnComboBox;
        private readonly ToolStripComboBox projections1DNameColumnComboBox;
        private readonly ToolStripComboBox loadings2DNameColumnComboBox;
        private readonly ToolStripComboBox projections2DNameColumnComboBox;
        /// <summary>
        /// Receives every matrix this control produces: exported loadings, exported projections,
        /// the selection export and the component subtraction.
        /// </summary>
        private readonly Action<IData> createNewMatrix;
        /// <summary>
        /// Holds the PCA matrices (u, v, w), the component order and the style tables. The buttons
        /// edit the style tables in place, and the plots read those tables each time they need
        /// point styles.
        /// </summary>
        private readonly PcaResult result;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private ScatterPlot projectionsScatterPlot2D;
        private ScatterPlot loadingsScatterPlot2D;
        private ToolStrip toolStrip1;
        private ToolStripComboBox xComponentComboBox;
        private ToolStripComboBox yComponentComboBox;
        private SplitContainer splitContainer3;
        private ToolStripButton subtractComponentsButton;
        private ToolStripButton exportLoadingsButton;
        private ToolStripButton exportProjectionsButton;
        private ToolStripButton exportSelectionButton;
        private TableView projectionsTableView;
        private TabControl tabControl1;
        private TabPage tabPage1;
        private TabPage tabPage2;
        private ToolStrip toolStrip3;
        private TableView loadingsTableView;
        private ToolStrip toolStrip4;
        private TabControl dimensionTabControl;
        private TabPage oneDTabPage;
        private TabPage twoDTabPage;
        private TabPage threeDTabPage;
        private ToolStripComboBox zComponentComboBox;
        private ToolStripButton loadingsPointColorButton;
        private ToolStripButton loadingsPointTypeButton;
        private ToolStripButton loadingsPointSizeButton;
        private ToolStripButton loadingsCategoryColorButton;
        private ToolStripButton loadingsCategoryTypeButton;
        private ToolStripButton loadingsCategorySizeButton;
        private TabControl tabControl2;
        private TabPage tabPage3;
        private TabPage tabPage4;
        private ToolStrip toolStrip2;
        private ToolStrip toolStrip5;
        private TableView projectionsCategoriesTableView;
        private ToolStripButton projPointColorButton;
        private ToolStripButton projPointTypeButton;
        private ToolStripButton projPointSizeButton;
        private ToolStripButton projCategoryColorButton;
        private ToolStripButton projCategoryTypeButton;
        private ToolStripButton projCategorySizeButton;
        private SplitContainer splitContainer4;
        private ScatterPlot3D projectionScatterPlot3D;
        private ScatterPlot3D loadingsScatterPlot3D;
        private SplitContainer splitContainer5;
        private ScatterPlot projectionsScatterPlot1D;
        private ScatterPlot loadingsScatterPlot1D;
        private ToolStripButton projMultipleColorsButton;
        private ToolStripButton projMultipleSymbolsButton;
        private ToolStripButton loadMultipleColorsButton;
        private ToolStripButton loadMultipleSymbolsButton;
        private ToolStripButton proj3dPointTypeButton;
        private ToolStripButton proj3dPointSizeButton;
        private ToolStripButton loading3dPointTypeButton;
        private ToolStripButton loading3dPointSizeButton;
        private ToolStripButton projCategory3DTypeButton;
        private ToolStripButton projCategory3DSizeButton;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton loadingsCategory3DTypeButton;
        private ToolStripButton loadingsCategory3DSizeButton;
        private ToolStripSeparator toolStripSeparator2;
        private TableView loadingsEnrichmentTableView;
        /// <summary>
        /// Created in InitializeComponent and disposed in Dispose.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// The calls in this constructor must stay in this order. InitializeComponent creates every
        /// control used here. result and the name infos must be assigned before the component combo
        /// selections, because setting SelectedIndex raises the SelectedIndexChanged handlers wired
        /// in InitializeComponent, and those handlers read result.
        /// </summary>
        public PcaControl(PcaResult result, Action<IData> createNewMatrix) {
            InitializeComponent();
            // The correlation table backs the loadings Categories tab. LoadingsGetPointIndices and
            // LoadingsGetSelectionIndexPerPoint later read its "Type" and "Name" columns, so the
            // table must provide columns with those names.
            loadingsEnrichmentTableView.TableModel = result.correlationTable;
            // Passes the loadings 3D plot's rotation objects to the projections 3D plot, so both
            // plots hold the same transform instances.
            RotateTransform3D transform = loadingsScatterPlot3D.GetrRotateTransform(out AxisAngleRotation3D rotation);
            projectionScatterPlot3D.SetRotateTransform(rotation, transform);
            this.result = result;
            this.createNewMatrix = createNewMatrix;
            loadingsNameInfo = new RowNameInfo(result.mdata);
            projectionsNameInfo = new ColumnNameInfo(result.mdata);
            // The combos offer at most 20 components. For example, with result.order.Length = 3
            // they list "Component 1" to "Component 3", and with 50 components they stop at
            // "Component 20".
            int n = Math.Min(20, result.order.Length);
            for (int i = 0; i < n; i++) {
                xComponentComboBox.Items.Add("Component " + (i + 1));
                yComponentComboBox.Items.Add("Component " + (i + 1));
                zComponentComboBox.Items.Add("Component " + (i + 1));
            }
            // If there are no components, no index is selected, no axis handler runs and the plots
            // keep no values.
            if (xComponentComboBox.Items.Count > 0) {
                // This assignment raises XComponentComboBoxSelectedIndexChanged, which fills the x
                // data of every plot. The next two lines do the same for y and z. Math.Min keeps
                // the index inside the list: with two components, y gets 1 and z gets 1, and with
                // one component both y and z get 0.
                xComponentComboBox.SelectedIndex = 0;
                yComponentComboBox.SelectedIndex = Math.Min(1, yComponentComboBox.Items.Count - 1);
                zComponentComboBox.SelectedIndex = Math.Min(2, zComponentComboBox.Items.Count - 1);
            }
            // The 2D tab is selected below, and the 2D view uses no z axis. The tab handler later
            // shows or hides this box to match the selected tab.
            zComponentComboBox.Visible = false;
            // Selecting index 0 raises ProjectionScatterPlot1DBoxSelectedIndexChanged, which sets
            // the label column to 0. SetLabels on the next lines then loads the names for the
            // current column.
            projections1DNameColumnComboBox = GetProjections1DLabelsComboBox(projectionsNameInfo.GetNameSelection());
            if (projections1DNameColumnComboBox.Items.Count > 0) {
                projections1DNameColumnComboBox.SelectedIndex = 0;
            }
            projectionsScatterPlot1D.AddToolStripItem(projections1DNameColumnComboBox);
            projectionsScatterPlot1D.SetLabels(projectionsNameInfo.GetRowNames());
            loadings1DNameColumnComboBox = GetLoadings1DLabelsComboBox(loadingsNameInfo.GetNameSelection());
            if (loadings1DNameColumnComboBox.Items.Count > 0) {
                loadings1DNameColumnComboBox.SelectedIndex = 0;
            }
            loadingsScatterPlot1D.AddToolStripItem(loadings1DNameColumnComboBox);
            loadingsScatterPlot1D.SetLabels(loadingsNameInfo.GetRowNames());
            projections2DNameColumnComboBox = GetProjections2DLabelsComboBox(projectionsNameInfo.GetNameSelection());
            if (projections2DNameColumnComboBox.Items.Count > 0) {
                projections2DNameColumnComboBox.SelectedIndex = 0;
            }
            projectionsScatterPlot2D.AddToolStripItem(projections2DNameColumnComboBox);
            projectionsScatterPlot2D.SetLabels(projectionsNameInfo.GetRowNames());
            loadings2DNameColumnComboBox = GetLoadings2DLabelsComboBox(loadingsNameInfo.GetNameSelection());
            if (loadings2DNameColumnComboBox.Items.Count > 0) {
                loadings2DNameColumnComboBox.SelectedIndex = 0;
            }
            loadingsScatterPlot2D.AddToolStripItem(loadings2DNameColumnComboBox);
            loadingsScatterPlot2D.SetLabels(loadingsNameInfo.GetRowNames());
            // The 3D plots get their labels only here. No label picker updates them, so they keep
            // the labels from the label column in effect at this point.
            projectionScatterPlot3D.SetLabels(projectionsNameInfo.GetRowNames());
            loadingsScatterPlot3D.SetLabels(loadingsNameInfo.GetRowNames());
            // Selects the 2D tab before the handler below is attached, so this first switch does
            // not run the handler. The combo visibility was already set to the 2D state above.
            dimensionTabControl.SelectTab(1);
            // Keeps the axis pickers in step with the selected view: the 1D tab shows only x, the
            // 2D tab shows x and y, and the 3D tab shows all three.
            dimensionTabControl.SelectedIndexChanged += (sender, args) => { 
                switch (dimensionTabControl.SelectedIndex) {
                    case 0:
                        yComponentComboBox.Visible = false;
                        zComponentComboBox.Visible = false;
                        break;
                    case 1:
                        yComponentComboBox.Visible = true;
                        zComponentComboBox.Visible = false;
                        break; 
                    case 2:
                        yComponentComboBox.Visible = true;
                        zComponentComboBox.Visible = true;
                        break;
                }
            }; 
            // Each points table is linked to its plots in both directions: a table selection is
            // pushed to the 1D and 2D plots, and a plot selection is pushed back to the table. The
            // plots also read their symbol styles from result's tables through the
            // GetPointProperties callbacks.
            loadingsTableView.TableModel = result.loadingsTable;
            loadingsTableView.SelectionChanged += LoadingsTableViewOnSelectionChanged;
            loadingsScatterPlot1D.SelectionChanged += Loadings1DPlotDataSelectionChanged;
            loadingsScatterPlot2D.SelectionChanged += Loadings2DPlotDataSelectionChanged;
            loadingsScatterPlot1D.GetPointProperties = GetLoadingsSymbolProperties;
            loadingsScatterPlot2D.GetPointProperties = GetLoadingsSymbolProperties;
            // The 3D plots use the separate 3D type and size columns and share the color column
            // with the 2D plots.
            loadingsScatterPlot3D.GetPointProperties = GetLoadingsSymbolProperties3D;
            projectionsTableView.TableModel = result.projectionsTable;
            projectionsTableView.SelectionChanged += ProjectionsTableViewOnSelectionChanged;
            projectionsScatterPlot1D.SelectionChanged += Projections1DPlotDataSelectionChanged;
            projectionsScatterPlot2D.SelectionChanged += Projections2DPlotDataSelectionChanged;
            projectionsScatterPlot1D.GetPointProperties = GetProjectionsSymbolProperties;
            projectionsScatterPlot2D.GetPointProperties = GetProjectionsSymbolProperties;
            projectionScatterPlot3D.GetPointProperties = GetProjectionsSymbolProperties3D;
            loadingsEnrichmentTableView.SelectionChanged += LoadingsEnrichmentTableViewOnSelectionChanged;
            // Builds the projections Categories table from the category rows of mdata.
            projectionsCategoriesTableView.TableModel = InitSampleCategoriesTable();
            projectionsCategoriesTableView.SelectionChanged += CategoriesTableViewOnSelectionChanged;
            oneDTabPage.Visible = false;
            // Draws both 3D plots once their labels and style callbacks are in place.
            projectionScatterPlot3D.RefreshView();
            loadingsScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Selecting categories selects every projection point that belongs to any of them, then
        /// the points table passes that selection on to the projection plots.
        /// </summary>
        private void CategoriesTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            projectionsTableView.SetSelectedRows(ProjectionsGetPointIndices(rows));
        }

        /// <summary>
        /// Builds one table row for each distinct value of each category row. For a category row
        /// "Group" whose columns hold [A], [A] and [B], the values are flattened and counted into
        /// the rows (Group, A, 2) and (Group, B, 1). ProjectionsGetPointIndices reads back the Type
        /// and Name cells.
        /// </summary>
        private DataTable2 InitSampleCategoriesTable() {
            DataTable2 table = new DataTable2("FileTable", "");
            table.AddColumn("Type", 70, ColumnType.String);
            table.AddColumn("Name", 250, ColumnType.String);
            table.AddColumn("Size", 40, ColumnType.Integer);
            for (int c = 0; c < result.mdata.CategoryRowCount; c++) {
                string[][] categoryRow = result.mdata.GetCategoryRowAt(c);
                int[] counts = null;
                string[] values = categoryRow.Concat().UniqueValuesAndCounts(out counts);
                for (int i = 0; i < values.Length; i++) {
                    // Values whose count is below 1 get no row.
                    if (counts[i] < 1) {
                        continue;
                    }
                    DataRow2 row = table.NewRow();
                    row["Type"] = result.mdata.CategoryRowNames[c];
                    row["Name"] = values[i];
                    row["Size"] = counts[i];
                    table.AddRow(row);
                }
            }
            return table;
        }

        /// <summary>
        /// Works like CategoriesTableViewOnSelectionChanged for the loading points, using the
        /// category columns of mdata instead of its category rows.
        /// </summary>
        private void LoadingsEnrichmentTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            loadingsTableView.SetSelectedRows(LoadingsGetPointIndices(rows));
        }

        /// <summary>
        /// Serves both the 1D and 2D loadings plots, so a style edited in the loadings table shows
        /// in both. The casts require the color cells to hold a Color and the type and size cells
        /// to hold an int.
        /// </summary>
        private SymbolProperties GetLoadingsSymbolProperties(int index) {
            Color color = (Color)result.loadingsTable.GetEntry(index, result.loadingsColorIndex);
            int symbolType = (int)result.loadingsTable.GetEntry(index, result.loadingsTypeIndex);
            int size = (int)result.loadingsTable.GetEntry(index, result.loadingsSizeIndex);
            return new SymbolProperties(color, size, symbolType);
        }

        /// <summary>
        /// Takes its color from the same column as the 2D style, but reads type and size from the
        /// 3D columns. The 2D type and size buttons therefore leave the 3D plot unchanged.
        /// </summary>
        private Symbol3DProperties GetLoadingsSymbolProperties3D(int index) {
            Color color = (Color)result.loadingsTable.GetEntry(index, result.loadingsColorIndex);
            int symbolType = (int)result.loadingsTable.GetEntry(index, result.loadingsType3DIndex);
            int size = (int)result.loadingsTable.GetEntry(index, result.loadingsSize3DIndex);
            return new Symbol3DProperties(color, size, symbolType);
        }

        /// <summary>
        /// Pushes a selection made in a plot back to the table and moves the table view to show it.
        /// </summary>
        private void Loadings2DPlotDataSelectionChanged(object sender, EventArgs e) {
            loadingsTableView.SetSelectedRowsAndMove(loadingsScatterPlot2D.Selection);
        }

        private void Loadings1DPlotDataSelectionChanged(object sender, EventArgs e) {
            loadingsTableView.SetSelectedRowsAndMove(loadingsScatterPlot1D.Selection);
        }

        /// <summary>
        /// Works like GetLoadingsSymbolProperties, but reads the projections table and its column
        /// indices.
        /// </summary>
        private SymbolProperties GetProjectionsSymbolProperties(int index) {
            Color color = (Color)result.projectionsTable.GetEntry(index, result.projectionsColorIndex);
            int symbolType = (int)result.projectionsTable.GetEntry(index, result.projectionsTypeIndex);
            int size = (int)result.projectionsTable.GetEntry(index, result.projectionsSizeIndex);
            return new SymbolProperties(color, size, symbolType);
        }

        private Symbol3DProperties GetProjectionsSymbolProperties3D(int index) {
            Color color = (Color)result.projectionsTable.GetEntry(index, result.projectionsColorIndex);
            int symbolType = (int)result.projectionsTable.GetEntry(index, result.projectionsType3DIndex);
            int size = (int)result.projectionsTable.GetEntry(index, result.projectionsSize3DIndex);
            return new Symbol3DProperties(color, size, symbolType);
        }

        private void Projections2DPlotDataSelectionChanged(object sender, EventArgs e) {
            projectionsTableView.SetSelectedRowsAndMove(projectionsScatterPlot2D.Selection);
        }

        private void Projections1DPlotDataSelectionChanged(object sender, EventArgs e) {
            projectionsTableView.SetSelectedRowsAndMove(projectionsScatterPlot1D.Selection);
        }

        /// <summary>
        /// Only the 1D and 2D plots receive table selections. Invalidate(true) repaints each plot
        /// so the new selection appears.
        /// </summary>
        private void LoadingsTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] rows = loadingsTableView.GetSelectedRows();
            loadingsScatterPlot2D.Selection = rows;
            loadingsScatterPlot1D.Selection = rows;
            loadingsScatterPlot2D.Invalidate(true);
            loadingsScatterPlot1D.Invalidate(true);
        }

        private void ProjectionsTableViewOnSelectionChanged(object sender, EventArgs e) {
            int[] rows = projectionsTableView.GetSelectedRows();
            projectionsScatterPlot2D.Selection = rows;
            projectionsScatterPlot1D.Selection = rows;
            projectionsScatterPlot2D.Invalidate(true);
            projectionsScatterPlot1D.Invalidate(true);
        }

        /// <summary>
        /// The four label-picker builders differ only in the handler they attach, and each handler
        /// writes the name info for its own plot. The caller sets the initial selection, and that
        /// selection raises the attached handler.
        /// </summary>
        private ToolStripComboBox GetLoadings1DLabelsComboBox(string[] names) {
            ToolStripComboBox box = new ToolStripComboBox();
            box.Items.AddRange(names);
            box.Name = "labelsComboBox";
            box.Size = new Size(80, 25);
            box.SelectedIndexChanged += LoadingsScatterPlot1DBoxSelectedIndexChanged;
            return box;
        }

        private ToolStripComboBox GetProjections1DLabelsComboBox(string[] names) {
            ToolStripComboBox box = new ToolStripComboBox();
            box.Items.AddRange(names);
            box.Name = "labelsComboBox";
            box.Size = new Size(80, 25);
            box.SelectedIndexChanged += ProjectionScatterPlot1DBoxSelectedIndexChanged;
            return box;
        }

        private ToolStripComboBox GetLoadings2DLabelsComboBox(string[] names) {
            ToolStripComboBox box = new ToolStripComboBox();
            box.Items.AddRange(names);
            box.Name = "labelsComboBox";
            box.Size = new Size(80, 25);
            box.SelectedIndexChanged += LoadingsScatterPlot2DBoxSelectedIndexChanged;
            return box;
        }

        private ToolStripComboBox GetProjections2DLabelsComboBox(string[] names) {
            ToolStripComboBox box = new ToolStripComboBox();
            box.Items.AddRange(names);
            box.Name = "labelsComboBox";
            box.Size = new Size(80, 25);
            box.SelectedIndexChanged += ProjectionScatterPlot2DBoxSelectedIndexChanged;
            return box;
        }

        /// <summary>
        /// Switches the label source column and reloads the labels of this plot only. The 1D
        /// loadings plot keeps its old labels until its own picker changes, even though it shares
        /// loadingsNameInfo.
        /// </summary>
        private void LoadingsScatterPlot2DBoxSelectedIndexChanged(object sender, EventArgs e) {
            loadingsNameInfo.NameColumnIndex = loadings2DNameColumnComboBox.SelectedIndex;
            loadingsScatterPlot2D.SetLabels(loadingsNameInfo.GetRowNames());
            loadingsScatterPlot2D.Invalidate(true);
        }

        private void ProjectionScatterPlot2DBoxSelectedIndexChanged(object sender, EventArgs e) {
            projectionsNameInfo.NameColumnIndex = projections2DNameColumnComboBox.SelectedIndex;
            projectionsScatterPlot2D.SetLabels(projectionsNameInfo.GetRowNames());
            projectionsScatterPlot2D.Invalidate(true);
        }

        private void LoadingsScatterPlot1DBoxSelectedIndexChanged(object sender, EventArgs e) {
            loadingsNameInfo.NameColumnIndex = loadings1DNameColumnComboBox.SelectedIndex;
            loadingsScatterPlot1D.SetLabels(loadingsNameInfo.GetRowNames());
            loadingsScatterPlot1D.Invalidate(true);
        }

        private void ProjectionScatterPlot1DBoxSelectedIndexChanged(object sender, EventArgs e) {
            projectionsNameInfo.NameColumnIndex = projections1DNameColumnComboBox.SelectedIndex;
            projectionsScatterPlot1D.SetLabels(projectionsNameInfo.GetRowNames());
            projectionsScatterPlot1D.Invalidate(true);
        }

        /// <summary>
        /// currentIndex is the position in the combo, not a column of u or v; result.order maps it
        /// to the actual component. The percentage is result.w rounded to one decimal place. For
        /// example, w = 23.456 gives 234.56, which rounds to 235 and yields the label "Component 1
        /// (23.5%)". Math.Round rounds a midpoint to the even neighbour, so 12.25 gives 12.2.
        /// </summary>
        private void XComponentComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            int currentIndex = xComponentComboBox.SelectedIndex;
            double variance = Math.Round(result.w[result.order[currentIndex]] * 10) / 10.0;
            projectionsScatterPlot1D.YLabel = xComponentComboBox.Text + " (" + variance + "%)";
            projectionsScatterPlot2D.XLabel = xComponentComboBox.Text + " (" + variance + "%)";
            projectionScatterPlot3D.XLabel = xComponentComboBox.Text + " (" + variance + "%)";

            projectionsScatterPlot2D.XValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            projectionScatterPlot3D.XValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            // In the 1D view, each point's rank within the component goes on x and its value goes
            // on y, which is why this handler alone sets both axes of the 1D plots.
            projectionsScatterPlot1D.XValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex).Rank());
            projectionsScatterPlot1D.YValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            // Each plot must call InitScatterPlotData after its values change to take them up.
            projectionsScatterPlot1D.InitScatterPlotData();
            projectionsScatterPlot2D.InitScatterPlotData();
            projectionScatterPlot3D.InitScatterPlotData();

            // Loadings axis labels carry no percentage; only the projection plots show the value
            // from w.
            loadingsScatterPlot1D.YLabel = xComponentComboBox.Text;
            loadingsScatterPlot1D.XValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex).Rank());
            loadingsScatterPlot1D.YValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            loadingsScatterPlot2D.XLabel = xComponentComboBox.Text;
            loadingsScatterPlot2D.XValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            loadingsScatterPlot3D.XLabel = xComponentComboBox.Text;
            loadingsScatterPlot3D.XValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            loadingsScatterPlot1D.InitScatterPlotData();
            loadingsScatterPlot2D.InitScatterPlotData();
            loadingsScatterPlot3D.InitScatterPlotData();
        }

        /// <summary>
        /// Returns one value per row of v, which is one value per projection point. For example,
        /// with order = {2, 0, 1}, index 0 reads column 2 of v.
        /// </summary>
        private double[] GetProjectionsColumn(int index) {
            double[] column = new double[result.v.GetLength(0)];
            for (int j = 0; j < column.Length; j++) {
                column[j] = result.v[j, result.order[index]];
            }
            return column;
        }

        /// <summary>
        /// Works like GetProjectionsColumn, but reads u, so it returns one value per loading point.
        /// </summary>
        private double[] GetLoadingsColumn(int index) {
            double[] column = new double[result.u.GetLength(0)];
            for (int j = 0; j < column.Length; j++) {
                column[j] = result.u[j, result.order[index]];
            }
            return column;
        }

        /// <summary>
        /// Works like the x handler, but 1D plots are left alone because they use only the x
        /// component.
        /// </summary>
        private void YComponentComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            int currentIndex = yComponentComboBox.SelectedIndex;
            double variance = Math.Round(result.w[result.order[currentIndex]] * 10) / 10.0;
            projectionsScatterPlot2D.YLabel = yComponentComboBox.Text + " (" + variance + "%)";
            projectionScatterPlot3D.YLabel = yComponentComboBox.Text + " (" + variance + "%)";

            projectionsScatterPlot2D.YValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            projectionScatterPlot3D.YValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            projectionsScatterPlot2D.InitScatterPlotData();
            projectionScatterPlot3D.InitScatterPlotData();

            loadingsScatterPlot2D.YLabel = yComponentComboBox.Text;
            loadingsScatterPlot2D.YValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            loadingsScatterPlot3D.YLabel = yComponentComboBox.Text;
            loadingsScatterPlot3D.YValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            loadingsScatterPlot2D.InitScatterPlotData();
            loadingsScatterPlot3D.InitScatterPlotData();
        }

        /// <summary>
        /// Only the 3D plots have a z axis.
        /// </summary>
        private void ZComponentComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            int currentIndex = zComponentComboBox.SelectedIndex;
            double variance = Math.Round(result.w[result.order[currentIndex]] * 10) / 10.0;
            projectionScatterPlot3D.ZLabel = zComponentComboBox.Text + " (" + variance + "%)";

            projectionScatterPlot3D.ZValues = new ScatterPlotValues(GetProjectionsColumn(currentIndex));
            loadingsScatterPlot3D.ZLabel = zComponentComboBox.Text;
            loadingsScatterPlot3D.ZValues = new ScatterPlotValues(GetLoadingsColumn(currentIndex));
            projectionScatterPlot3D.InitScatterPlotData();
            loadingsScatterPlot3D.InitScatterPlotData();
        }

        /// <summary>
        /// The dialog offers the same capped count of components as the axis combos. The form is
        /// disposed whether or not the user confirmed.
        /// </summary>
        private void SubtractComponentsButtonClick(object sender, EventArgs e) {
            int n = Math.Min(20, result.order.Length);
            SubtractComponentsForm form = new SubtractComponentsForm(n);
            form.ShowDialog();
            if (form.Ok) {
                SubtractComponents(form.SelectedIndices);
            }
            form.Dispose();
        }

        /// <summary>
        /// Hands on the data matrix rebuilt from every component except the chosen ones
        /// (PcaResult.SubtractComponents computes it).
        /// </summary>
        private void SubtractComponents(int[] indices) {
            createNewMatrix(result.SubtractComponents(indices));
        }

        /// <summary>
        /// Writes every component, not only the first 20, in the order given by result.order and
        /// converted to float. Column j of the output is component j + 1. For example, with order =
        /// {2, 0, 1}, output column 0 takes column 2 of u. The clone keeps the row annotations of
        /// mdata, which still match because u has one row per matrix row.
        /// </summary>
        private void ExportLoadingsButtonClick(object sender, EventArgs e) {
            int n = result.u.GetLength(0);
            int m = result.order.Length;
            float[,] values = new float[n, m];
            for (int i = 0; i < n; i++) {
                for (int j = 0; j < m; j++) {
                    values[i, j] = (float)result.u[i, result.order[j]];
                }
            }
            IMatrixData mdata = (IMatrixData)result.mdata.Clone();
            mdata.ExpressionValues = values;
            List<string> names = new List<string>();
            for (int i = 0; i < m; i++) {
                names.Add("Component " + (i + 1));
            }
            mdata.ExpressionColumnNames = names;
            createNewMatrix(mdata);
        }

        /// <summary>
        /// Builds a matrix with one row per projection point, that is, per original column. The old
        /// row annotations are cleared because they describe the original rows and do not line up
        /// with the new ones.
        /// </summary>
        private void ExportProjectionsButtonClick(object sender, EventArgs e) {
            int n = result.v.GetLength(0);
            int m = result.order.Length;
            float[,] values = new float[n, m];
            for (int i = 0; i < n; i++) {
                for (int j = 0; j < m; j++) {
                    values[i, j] = (float)result.v[i, result.order[j]];
                }
            }
            IMatrixData mdata = (IMatrixData)result.mdata.Clone();
            mdata.ExpressionValues = values;
            List<string> names = new List<string>();
            for (int i = 0; i < m; i++) {
                names.Add("Component " + (i + 1));
            }
            mdata.StringColumnNames = new List<string>();
            mdata.StringColumnDescriptions = new List<string>();
            mdata.StringColumns.Clear();
            mdata.NumericColumnNames = new List<string>();
            mdata.NumericColumnDescriptions = new List<string>();
            mdata.NumericColumns.Clear();
            mdata.CategoryColumnNames = new List<string>();
            mdata.CategoryColumnDescriptions = new List<string>();
            mdata.ClearCategoryColumns();
            mdata.StringColumnNames = new List<string>(new[] { "Item" });
            mdata.StringColumnDescriptions = new List<string>(new[] { "" });
            // Must run before ExpressionColumnNames is replaced on the next line: it copies the
            // original column names into the new "Item" string column, so each new row is named
            // after the sample it came from.
            mdata.StringColumns.Add(mdata.ExpressionColumnNames.ToArray());
            mdata.ExpressionColumnNames = names;
            // The descriptions are set to the same list as the names.
            mdata.ExpressionColumnDescriptions = names;
            createNewMatrix(mdata);
        }

        /// <summary>
        /// The color is written to every selected row only when the dialog returns OK, but the
        /// refresh below runs either way. The 3D plot is refreshed as well because it reads the
        /// same color column.
        /// </summary>
        private void LoadingsPointColorButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK) {
                Color color = dialog.Color;
                foreach (int ind in rows) {
                    result.loadingsTable.SetEntry(ind, result.loadingsColorIndex, color);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot1D.InvalidateData();
            loadingsScatterPlot1D.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
            loadingsScatterPlot3D.InvalidateData();
            loadingsScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Writes the 2D symbol type column. Only the table and the 1D and 2D plots are refreshed,
        /// because the 3D plot reads its own type column.
        /// </summary>
        private void LoadingsPointTypeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK) {
                int symbolType = form.SymbolTypeIndex;
                foreach (int ind in rows) {
                    result.loadingsTable.SetEntry(ind, result.loadingsTypeIndex, symbolType);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot1D.InvalidateData();
            loadingsScatterPlot1D.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Writes the size column that the 1D and 2D plots read. IntQueryWindow's ShowDialog result
        /// is compared with true, so only a confirmed dialog changes anything.
        /// </summary>
        private void LoadingsPointSizeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow window = new IntQueryWindow(4, 0, 100);
            if (window.ShowDialog() == true) {
                int size = window.Value;
                foreach (int ind in rows) {
                    result.loadingsTable.SetEntry(ind, result.loadingsSizeIndex, size);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot1D.InvalidateData();
            loadingsScatterPlot1D.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Colors every loading point that belongs to any selected category.
        /// LoadingsGetPointIndices converts the selected category rows into loadings table row
        /// indices.
        /// </summary>
        private void LoadingsCategoryColorButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK) {
                Color color = dialog.Color;
                int[] indices = LoadingsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.loadingsTable.SetEntry(ind, result.loadingsColorIndex, color);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Returns the projection points that belong to the selected (Type, Name) category rows. An
        /// empty selection gives an empty array. A single row returns the lookup result directly.
        /// Several rows are joined into a set and sorted; for example, {0, 2} and {2, 3} give {0,
        /// 2, 3}.
        /// </summary>
        private int[] ProjectionsGetPointIndices(IList<int> rows) {
            if (rows.Count == 0) {
                return new int[] { };
            }
            if (rows.Count == 1) {
                int ind = rows[0];
                ITableModel tableModel = projectionsCategoriesTableView.TableModel;
                // Looks up the columns by name, so the Type and Name columns may be moved or
                // sorted in the view without breaking the lookup.
                string type = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Type"));
                string name = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Name"));
                // The projection side searches the category rows of mdata with GetIndicesOfCol,
                // because projection points are the columns of the matrix.
                return PerseusPluginUtils.GetIndicesOfCol(result.mdata, type, name);
            }
            HashSet<int> indices = new HashSet<int>();
            foreach (int ind in rows) {
                ITableModel tableModel = projectionsCategoriesTableView.TableModel;
                string type = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Type"));
                string name = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Name"));
                int[] curr = PerseusPluginUtils.GetIndicesOfCol(result.mdata, type, name);
                foreach (int i in curr) {
                    indices.Add(i);
                }
            }
            int[] ret = indices.ToArray();
            Array.Sort(ret);
            return ret;
        }

        /// <summary>
        /// Mirrors ProjectionsGetPointIndices for loading points. It reads the correlation table
        /// and searches the category columns of mdata with GetIndicesOf, because loading points are
        /// the matrix rows.
        /// </summary>
        private int[] LoadingsGetPointIndices(IList<int> rows) {
            if (rows.Count == 0) {
                return new int[] { };
            }
            if (rows.Count == 1) {
                int ind = rows[0];
                ITableModel tableModel = loadingsEnrichmentTableView.TableModel;
                string type = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Type"));
                string name = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Name"));
                return PerseusPluginUtils.GetIndicesOf(result.mdata, type, name);
            }
            HashSet<int> indices = new HashSet<int>();
            foreach (int ind in rows) {
                ITableModel tableModel = loadingsEnrichmentTableView.TableModel;
                string type = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Type"));
                string name = (string)tableModel.GetEntry(ind, tableModel.GetColumnIndex("Name"));
                int[] curr = PerseusPluginUtils.GetIndicesOf(result.mdata, type, name);
                foreach (int i in curr) {
                    indices.Add(i);
                }
            }
            int[] ret = indices.ToArray();
            Array.Sort(ret);
            return ret;
        }

        /// <summary>
        /// Sets the 2D symbol type of every loading point in the selected categories. Only the
        /// table and the 2D loadings plot are refreshed here.
        /// </summary>
        private void LoadingsCategoryTypeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK) {
                int symbolType = form.SymbolTypeIndex;
                int[] indices = LoadingsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.loadingsTable.SetEntry(ind, result.loadingsTypeIndex, symbolType);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Sets the 2D size of every loading point in the selected categories. IntQueryWindow is
        /// given different arguments here than in the per-point size buttons.
        /// </summary>
        private void LoadingsCategorySizeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow window = new IntQueryWindow(4, 1, 100);
            if (window.ShowDialog() == true) {
                int size = window.Value;
                int[] indices = LoadingsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.loadingsTable.SetEntry(ind, result.loadingsSizeIndex, size);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Works like LoadingsPointColorButtonClick, but writes the projections table and refreshes
        /// the projection plots, including the 3D plot that shares the color column.
        /// </summary>
        private void ProjPointColorButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK) {
                Color color = dialog.Color;
                foreach (int ind in rows) {
                    result.projectionsTable.SetEntry(ind, result.projectionsColorIndex, color);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot1D.InvalidateData();
            projectionsScatterPlot1D.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
            projectionScatterPlot3D.InvalidateData();
            projectionScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Writes only the 2D type column of the projections table. The 3D plot is not refreshed
        /// because it reads its own type column.
        /// </summary>
        private void ProjPointTypeButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK) {
                int symbolType = form.SymbolTypeIndex;
                foreach (int ind in rows) {
                    result.projectionsTable.SetEntry(ind, result.projectionsTypeIndex, symbolType);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot1D.InvalidateData();
            projectionsScatterPlot1D.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Writes the projections 2D size column for the selected points, then refreshes the table
        /// and the 1D and 2D plots.
        /// </summary>
        private void ProjPointSizeButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow window = new IntQueryWindow(4, 0, 100);
            if (window.ShowDialog() == true) {
                int size = window.Value;
                foreach (int ind in rows) {
                    result.projectionsTable.SetEntry(ind, result.projectionsSizeIndex, size);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot1D.InvalidateData();
            projectionsScatterPlot1D.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Colors every projection point that belongs to the selected categories.
        /// ProjectionsGetPointIndices maps the category rows to points.
        /// </summary>
        private void ProjCategoryColorButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            ColorDialog dialog = new ColorDialog();
            if (dialog.ShowDialog() == DialogResult.OK) {
                Color color = dialog.Color;
                int[] indices = ProjectionsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.projectionsTable.SetEntry(ind, result.projectionsColorIndex, color);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Applies the chosen symbol type to every projection point in the selected categories,
        /// writing the 2D type column only.
        /// </summary>
        private void ProjCategoryTypeButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK) {
                int symbolType = form.SymbolTypeIndex;
                int[] indices = ProjectionsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.projectionsTable.SetEntry(ind, result.projectionsTypeIndex, symbolType);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Applies the chosen size to every projection point in the selected categories, writing
        /// the 2D size column only.
        /// </summary>
        private void ProjCategorySizeButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow window = new IntQueryWindow(4, 1, 100);
            if (window.ShowDialog() == true) {
                int size = window.Value;
                int[] indices = ProjectionsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.projectionsTable.SetEntry(ind, result.projectionsSizeIndex, size);
                }
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Adds a "Selection" category column to a clone of mdata: rows selected in the 2D loadings
        /// plot get "+" and all other rows get an empty value list. The first loop is needed so
        /// unselected rows hold empty arrays instead of null.
        /// </summary>
        private void ExportSelectionButtonClick(object sender, EventArgs e) {
            IMatrixData mdata = (IMatrixData)result.mdata.Clone();
            string[][] cols = new string[mdata.RowCount][];
            for (int i = 0; i < cols.Length; i++) {
                cols[i] = new string[0];
            }
            for (int i = 0; i < cols.Length; i++) {
                if (loadingsScatterPlot2D.IsSelected(i)) {
                    cols[i] = new[] { "+" };
                }
            }
            mdata.AddCategoryColumn("Selection", "This column indicates which data points were selcted in the PCA plot.", cols);
            createNewMatrix(mdata);
        }

        /// <summary>
        /// This handler edits no table column; it only makes the 3D projections plot re-read its
        /// styles and redraw.
        /// </summary>
        private void Proj3DPointTypeButtonClick(object sender, EventArgs e) {
            projectionScatterPlot3D.InvalidateData();
            projectionScatterPlot3D.RefreshView();
        }

        private void Proj3DPointSizeButtonClick(object sender, EventArgs e) {
            projectionScatterPlot3D.InvalidateData();
            projectionScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Like the 2D category buttons, but writes the 3D type and size columns, which only the
        /// 3D plot reads.
        /// </summary>
        private void LoadingsCategory3DTypeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            SymbolTypeQueryForm form = new SymbolTypeQueryForm();
            if (form.ShowDialog() == DialogResult.OK) {
                int symbolType = form.SymbolTypeIndex;
                int[] indices = LoadingsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.loadingsTable.SetEntry(ind, result.loadingsType3DIndex, symbolType);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot3D.InvalidateData();
            loadingsScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Works like LoadingsCategory3DTypeButtonClick, but writes the 3D size column.
        /// </summary>
        private void LoadingsCategory3DSizeButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            IntQueryWindow window = new IntQueryWindow(4, 1, 100);
            if (window.ShowDialog() == true) {
                int size = window.Value;
                int[] indices = LoadingsGetPointIndices(rows);
                foreach (int ind in indices) {
                    result.loadingsTable.SetEntry(ind, result.loadingsSize3DIndex, size);
                }
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot3D.InvalidateData();
            loadingsScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Edits no table column; it only makes the 3D loadings plot re-read its styles and redraw.
        /// </summary>
        private void Loading3DPointTypeButtonClick(object sender, EventArgs e) {
            loadingsScatterPlot3D.InvalidateData();
            loadingsScatterPlot3D.RefreshView();
        }

        private void Loading3DPointSizeButtonClick(object sender, EventArgs e) {
            loadingsScatterPlot3D.InvalidateData();
            loadingsScatterPlot3D.RefreshView();
        }

        /// <summary>
        /// Returns one entry per projection point, set to -1 when the point is in none of the
        /// selected categories. The Type and Name cells of each selected row are collected into
        /// parallel arrays for ProjectionsGetIndicesOf. An empty selection returns all -1 without
        /// reading the table.
        /// </summary>
        private int[] ProjectionsGetSelectionIndexPerPoint(IList<int> rows) {
            int n = result.projectionsTable.RowCount;
            if (rows.Count == 0) {
                return ArrayUtils.FillArray(-1, n);
            }
            ITableModel tableModel = projectionsCategoriesTableView.TableModel;
            int categoryNameIndex = tableModel.GetColumnIndex("Type");
            int valueIndex = tableModel.GetColumnIndex("Name");
            string[] categoryNames = new string[rows.Count];
            string[] values = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++) {
                int ind = rows[i];
                categoryNames[i] = (string)tableModel.GetEntry(ind, categoryNameIndex);
                values[i] = (string)tableModel.GetEntry(ind, valueIndex);
            }
            return ProjectionsGetIndicesOf(n, result.mdata, categoryNames, values);
        }

        /// <summary>
        /// Works like ProjectionsGetSelectionIndexPerPoint for loading points, reading the
        /// correlation table and sizing the result by the loadings table.
        /// </summary>
        private int[] LoadingsGetSelectionIndexPerPoint(IList<int> rows) {
            int n = result.loadingsTable.RowCount;
            if (rows.Count == 0) {
                return ArrayUtils.FillArray(-1, n);
            }
            ITableModel tableModel = loadingsEnrichmentTableView.TableModel;
            int categoryNameIndex = tableModel.GetColumnIndex("Type");
            int valueIndex = tableModel.GetColumnIndex("Name");
            string[] categoryNames = new string[rows.Count];
            string[] values = new string[rows.Count];
            for (int i = 0; i < rows.Count; i++) {
                int ind = rows[i];
                categoryNames[i] = (string)tableModel.GetEntry(ind, categoryNameIndex);
                values[i] = (string)tableModel.GetEntry(ind, valueIndex);
            }
            return LoadingsGetIndicesOf(n, result.mdata, categoryNames, values);
        }

        /// <summary>
        /// Returns, for each expression column i, the int that the map from
        /// HistogramControl.CreateMap stores for the first of the column's values found under the
        /// category, or -1 if none is found. The map is visited category by category, so a point
        /// that matches under several categories keeps the value from whichever category is visited
        /// last.
        /// </summary>
        public static int[] ProjectionsGetIndicesOf(int n, IMatrixData data, string[] categoryNames, string[] values) {
            Dictionary<string, Dictionary<string, int>> map = HistogramControl.CreateMap(categoryNames, values);
            int[] ret = ArrayUtils.FillArray(-1, n);
            foreach (string cat in map.Keys) {
                int ind = PerseusPluginUtils.GetIndexOfCol(data, cat);
                Dictionary<string, int> dict = map[cat];
                for (int i = 0; i < data.ExpressionColumnCount; i++) {
                    // The break keeps the first matching value among the point's entries in this
                    // category row.
                    foreach (string s in data.GetCategoryRowEntryAt(ind, i)) {
                        if (dict.ContainsKey(s)) {
                            ret[i] = dict[s];
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Works like ProjectionsGetIndicesOf, but scans the matrix rows with GetIndexOf and
        /// GetCategoryColumnEntryAt instead of the category rows.
        /// </summary>
        public static int[] LoadingsGetIndicesOf(int n, IMatrixData data, string[] categoryNames, string[] values) {
            Dictionary<string, Dictionary<string, int>> map = HistogramControl.CreateMap(categoryNames, values);
            int[] ret = ArrayUtils.FillArray(-1, n);
            foreach (string cat in map.Keys) {
                int ind = PerseusPluginUtils.GetIndexOf(data, cat);
                Dictionary<string, int> dict = map[cat];
                for (int i = 0; i < data.RowCount; i++) {
                    foreach (string s in data.GetCategoryColumnEntryAt(ind, i)) {
                        if (dict.ContainsKey(s)) {
                            ret[i] = dict[s];
                            break;
                        }
                    }
                }
            }
            return ret;
        }

        /// <summary>
        /// Gives each point that matches a selected category the predefined color for its index.
        /// Points with -1 keep their current color. Only the table and the 2D projections plot are
        /// refreshed.
        /// </summary>
        private void ProjMultipleColorsButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            if (rows.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] indices = ProjectionsGetSelectionIndexPerPoint(rows);
            for (int i = 0; i < indices.Length; i++) {
                int ind = indices[i];
                if (ind < 0) {
                    continue;
                }
                Color c = FormUtil.GetPredefinedColor(ind);
                result.projectionsTable.SetEntry(i, result.projectionsColorIndex, c);
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        private void ProjMultipleSymbolsButtonClick(object sender, EventArgs e) {
            int[] rows = projectionsCategoriesTableView.GetSelectedRows();
            if (rows.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] indices = ProjectionsGetSelectionIndexPerPoint(rows);
            for (int i = 0; i < indices.Length; i++) {
                int ind = indices[i];
                if (ind < 0) {
                    continue;
                }
                // Cycles through the symbol types: if SymbolType.allNames had 5 entries, index 7
                // would get symbol 2.
                int symbol = ind % SymbolType.allNames.Length;
                result.projectionsTable.SetEntry(i, result.projectionsTypeIndex, symbol);
            }
            projectionsTableView.Invalidate(true);
            projectionsScatterPlot2D.InvalidateData();
            projectionsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Works like ProjMultipleColorsButtonClick, but writes the loadings color column for
        /// points matched through the correlation table.
        /// </summary>
        private void LoadMultipleColorsButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] indices = LoadingsGetSelectionIndexPerPoint(rows);
            for (int i = 0; i < indices.Length; i++) {
                int ind = indices[i];
                if (ind < 0) {
                    continue;
                }
                Color c = FormUtil.GetPredefinedColor(ind);
                result.loadingsTable.SetEntry(i, result.loadingsColorIndex, c);
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Works like ProjMultipleSymbolsButtonClick for loading points, writing the loadings 2D
        /// type column.
        /// </summary>
        private void LoadMultipleSymbolsButtonClick(object sender, EventArgs e) {
            int[] rows = loadingsEnrichmentTableView.GetSelectedRows();
            if (rows.Length == 0) {
                System.Windows.MessageBox.Show("Please select some rows.");
                return;
            }
            int[] indices = LoadingsGetSelectionIndexPerPoint(rows);
            for (int i = 0; i < indices.Length; i++) {
                int ind = indices[i];
                if (ind < 0) {
                    continue;
                }
                int symbol = ind % SymbolType.allNames.Length;
                result.loadingsTable.SetEntry(i, result.loadingsTypeIndex, symbol);
            }
            loadingsTableView.Invalidate(true);
            loadingsScatterPlot2D.InvalidateData();
            loadingsScatterPlot2D.Invalidate(true);
        }

        /// <summary>
        /// Disposes the designer container when called with disposing true, then lets the base
        /// class release the control and its children.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The left pane holds the axis toolbar above the 1D, 2D and 3D tabs,
        /// and each tab stacks a projections plot over a loadings plot. The right pane stacks the
        /// projections Points and Categories tables over the loadings Points and Categories tables,
        /// each with its own style toolbar. This method also wires the axis combos and most buttons
        /// to their handlers. The plots' designer XLabel and YLabel values are replaced once an
        /// axis component is selected.
        /// </summary>
        private void InitializeComponent() {
            components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(PcaControl));
            splitContainer1 = new SplitContainer();
            dimensionTabControl = new TabControl();
            oneDTabPage = new TabPage();
            splitContainer5 = new SplitContainer();
            projectionsScatterPlot1D = new ScatterPlot();
            loadingsScatterPlot1D = new ScatterPlot();
            twoDTabPage = new TabPage();
            splitContainer2 = new SplitContainer();
            projectionsScatterPlot2D = new ScatterPlot();
            loadingsScatterPlot2D = new ScatterPlot();
            threeDTabPage = new TabPage();
            splitContainer4 = new SplitContainer();
            projectionScatterPlot3D = new ScatterPlot3D();
            loadingsScatterPlot3D = new ScatterPlot3D();
            toolStrip1 = new ToolStrip();
            xComponentComboBox = new ToolStripComboBox();
            yComponentComboBox = new ToolStripComboBox();
            zComponentComboBox = new ToolStripComboBox();
            exportLoadingsButton = new ToolStripButton();
            exportProjectionsButton = new ToolStripButton();
            subtractComponentsButton = new ToolStripButton();
            exportSelectionButton = new ToolStripButton();
            splitContainer3 = new SplitContainer();
            tabControl2 = new TabControl();
            tabPage3 = new TabPage();
            projectionsTableView = new TableView();
            toolStrip2 = new ToolStrip();
            projPointColorButton = new ToolStripButton();
            projPointTypeButton = new ToolStripButton();
            projPointSizeButton = new ToolStripButton();
            proj3dPointTypeButton = new ToolStripButton();
            proj3dPointSizeButton = new ToolStripButton();
            tabPage4 = new TabPage();
            projectionsCategoriesTableView = new TableView();
            toolStrip5 = new ToolStrip();
            projCategoryColorButton = new ToolStripButton();
            projCategoryTypeButton = new ToolStripButton();
            projCategorySizeButton = new ToolStripButton();
            projCategory3DTypeButton = new ToolStripButton();
            projCategory3DSizeButton = new ToolStripButton();
            toolStripSeparator1 = new ToolStripSeparator();
            projMultipleColorsButton = new ToolStripButton();
            projMultipleSymbolsButton = new ToolStripButton();
            tabControl1 = new TabControl();
            tabPage1 = new TabPage();
            loadingsTableView = new TableView();
            toolStrip4 = new ToolStrip();
            loadingsPointColorButton = new ToolStripButton();
            loadingsPointTypeButton = new ToolStripButton();
            loadingsPointSizeButton = new ToolStripButton();
            loading3dPointTypeButton = new ToolStripButton();
            loading3dPointSizeButton = new ToolStripButton();
            tabPage2 = new TabPage();
            loadingsEnrichmentTableView = new TableView();
            toolStrip3 = new ToolStrip();
            loadingsCategoryColorButton = new ToolStripButton();
            loadingsCategoryTypeButton = new ToolStripButton();
            loadingsCategorySizeButton = new ToolStripButton();
            loadingsCategory3DTypeButton = new ToolStripButton();
            loadingsCategory3DSizeButton = new ToolStripButton();
            toolStripSeparator2 = new ToolStripSeparator();
            loadMultipleColorsButton = new ToolStripButton();
            loadMultipleSymbolsButton = new ToolStripButton();
            ((ISupportInitialize)splitContainer1).BeginInit();
            splitContainer1.Panel1.SuspendLayout();
            splitContainer1.Panel2.SuspendLayout();
            splitContainer1.SuspendLayout();
            dimensionTabControl.SuspendLayout();
            oneDTabPage.SuspendLayout();
            ((ISupportInitialize)splitContainer5).BeginInit();
            splitContainer5.Panel1.SuspendLayout();
            splitContainer5.Panel2.SuspendLayout();
            splitContainer5.SuspendLayout();
            twoDTabPage.SuspendLayout();
            ((ISupportInitialize)splitContainer2).BeginInit();
            splitContainer2.Panel1.SuspendLayout();
            splitContainer2.Panel2.SuspendLayout();
            splitContainer2.SuspendLayout();
            threeDTabPage.SuspendLayout();
            ((ISupportInitialize)splitContainer4).BeginInit();
            splitContainer4.Panel1.SuspendLayout();
            splitContainer4.Panel2.SuspendLayout();
            splitContainer4.SuspendLayout();
            toolStrip1.SuspendLayout();
            ((ISupportInitialize)splitContainer3).BeginInit();
            splitContainer3.Panel1.SuspendLayout();
            splitContainer3.Panel2.SuspendLayout();
            splitContainer3.SuspendLayout();
            tabControl2.SuspendLayout();
            tabPage3.SuspendLayout();
            toolStrip2.SuspendLayout();
            tabPage4.SuspendLayout();
            toolStrip5.SuspendLayout();
            tabControl1.SuspendLayout();
            tabPage1.SuspendLayout();
            toolStrip4.SuspendLayout();
            tabPage2.SuspendLayout();
            toolStrip3.SuspendLayout();
            SuspendLayout();
            // splitContainer1
            splitContainer1.Dock = DockStyle.Fill;
            splitContainer1.Location = new Point(0, 0);
            splitContainer1.Name = "splitContainer1";
            splitContainer1.Panel1.Controls.Add(dimensionTabControl);
            splitContainer1.Panel1.Controls.Add(toolStrip1);
            splitContainer1.Panel2.Controls.Add(splitContainer3);
            splitContainer1.Size = new Size(944, 786);
            splitContainer1.SplitterDistance = 438;
            splitContainer1.TabIndex = 0;
            // dimensionTabControl
            dimensionTabControl.Controls.Add(oneDTabPage);
            dimensionTabControl.Controls.Add(twoDTabPage);
            dimensionTabControl.Controls.Add(threeDTabPage);
            dimensionTabControl.Dock = DockStyle.Fill;
            dimensionTabControl.Location = new Point(0, 25);
            dimensionTabControl.Margin = new Padding(0);
            dimensionTabControl.Name = "dimensionTabControl";
            dimensionTabControl.SelectedIndex = 0;
            dimensionTabControl.Size = new Size(438, 761);
            dimensionTabControl.TabIndex = 2;
            // oneDTabPage
            oneDTabPage.Controls.Add(splitContainer5);
            oneDTabPage.Location = new Point(4, 22);
            oneDTabPage.Margin = new Padding(0);
            oneDTabPage.Name = "oneDTabPage";
            oneDTabPage.Size = new Size(430, 735);
            oneDTabPage.TabIndex = 0;
            oneDTabPage.Text = "1D";
            oneDTabPage.UseVisualStyleBackColor = true;
            // splitContainer5
            splitContainer5.Dock = DockStyle.Fill;
            splitContainer5.Location = new Point(0, 0);
            splitContainer5.Name = "splitContainer5";
            splitContainer5.Orientation = Orientation.Horizontal;
            splitContainer5.Panel1.Controls.Add(projectionsScatterPlot1D);
            splitContainer5.Panel2.Controls.Add(loadingsScatterPlot1D);
            splitContainer5.Size = new Size(430, 735);
            splitContainer5.SplitterDistance = 343;
            splitContainer5.TabIndex = 2;
            // projectionsScatterPlot1D
            projectionsScatterPlot1D.ColorLabel = null;
            projectionsScatterPlot1D.ColorMax = double.NaN;
            projectionsScatterPlot1D.ColorMin = double.NaN;
            projectionsScatterPlot1D.ColorValues = null;
            projectionsScatterPlot1D.Dock = DockStyle.Fill;
            projectionsScatterPlot1D.HasSelectButton = true;
            projectionsScatterPlot1D.Labels = null;
            projectionsScatterPlot1D.Location = new Point(0, 0);
            projectionsScatterPlot1D.MenuStripVisible = true;
            projectionsScatterPlot1D.Name = "projectionsScatterPlot1D";
            projectionsScatterPlot1D.Selection = new int[0];
            projectionsScatterPlot1D.SelectionColor = Color.Red;
            projectionsScatterPlot1D.Size = new Size(430, 343);
            projectionsScatterPlot1D.TabIndex = 0;
            projectionsScatterPlot1D.XLabel = "Rank";
            projectionsScatterPlot1D.XValues = null;
            projectionsScatterPlot1D.YLabel = "";
            projectionsScatterPlot1D.YValues = null;
            // loadingsScatterPlot1D
            loadingsScatterPlot1D.ColorLabel = null;
            loadingsScatterPlot1D.ColorMax = double.NaN;
            loadingsScatterPlot1D.ColorMin = double.NaN;
            loadingsScatterPlot1D.ColorValues = null;
            loadingsScatterPlot1D.Dock = DockStyle.Fill;
            loadingsScatterPlot1D.HasSelectButton = true;
            loadingsScatterPlot1D.Labels = null;
            loadingsScatterPlot1D.Location = new Point(0, 0);
            loadingsScatterPlot1D.MenuStripVisible = true;
            loadingsScatterPlot1D.Name = "loadingsScatterPlot1D";
            loadingsScatterPlot1D.Selection = new int[0];
            loadingsScatterPlot1D.SelectionColor = Color.Red;
            loadingsScatterPlot1D.Size = new Size(430, 388);
            loadingsScatterPlot1D.TabIndex = 0;
            loadingsScatterPlot1D.XLabel = "Rank";
            loadingsScatterPlot1D.XValues = null;
            loadingsScatterPlot1D.YLabel = "";
            loadingsScatterPlot1D.YValues = null;
            // twoDTabPage
            twoDTabPage.Controls.Add(splitContainer2);
            twoDTabPage.Location = new Point(4, 22);
            twoDTabPage.Margin = new Padding(0);
            twoDTabPage.Name = "twoDTabPage";
            twoDTabPage.Size = new Size(430, 735);
            twoDTabPage.TabIndex = 1;
            twoDTabPage.Text = "2D";
            twoDTabPage.UseVisualStyleBackColor = true;
            // splitContainer2
            splitContainer2.Dock = DockStyle.Fill;
            splitContainer2.Location = new Point(0, 0);
            splitContainer2.Name = "splitContainer2";
            splitContainer2.Orientation = Orientation.Horizontal;
            splitContainer2.Panel1.Controls.Add(projectionsScatterPlot2D);
            splitContainer2.Panel2.Controls.Add(loadingsScatterPlot2D);
            splitContainer2.Size = new Size(430, 735);
            splitContainer2.SplitterDistance = 343;
            splitContainer2.TabIndex = 1;
            // projectionsScatterPlot2D
            projectionsScatterPlot2D.ColorLabel = null;
            projectionsScatterPlot2D.ColorMax = double.NaN;
            projectionsScatterPlot2D.ColorMin = double.NaN;
            projectionsScatterPlot2D.ColorValues = null;
            projectionsScatterPlot2D.Dock = DockStyle.Fill;
            projectionsScatterPlot2D.HasSelectButton = true;
            projectionsScatterPlot2D.Labels = null;
            projectionsScatterPlot2D.Location = new Point(0, 0);
            projectionsScatterPlot2D.MenuStripVisible = true;
            projectionsScatterPlot2D.Name = "projectionsScatterPlot2D";
            projectionsScatterPlot2D.Selection = new int[0];
            projectionsScatterPlot2D.SelectionColor = Color.Red;
            projectionsScatterPlot2D.Size = new Size(430, 343);
            projectionsScatterPlot2D.TabIndex = 0;
            projectionsScatterPlot2D.XLabel = "m/z";
            projectionsScatterPlot2D.XValues = null;
            projectionsScatterPlot2D.YLabel = "Time";
            projectionsScatterPlot2D.YValues = null;
            // loadingsScatterPlot2D
            loadingsScatterPlot2D.ColorLabel = null;
            loadingsScatterPlot2D.ColorMax = double.NaN;
            loadingsScatterPlot2D.ColorMin = double.NaN;
            loadingsScatterPlot2D.ColorValues = null;
            loadingsScatterPlot2D.Dock = DockStyle.Fill;
            loadingsScatterPlot2D.HasSelectButton = true;
            loadingsScatterPlot2D.Labels = null;
            loadingsScatterPlot2D.Location = new Point(0, 0);
            loadingsScatterPlot2D.MenuStripVisible = true;
            loadingsScatterPlot2D.Name = "loadingsScatterPlot2D";
            loadingsScatterPlot2D.Selection = new int[0];
            loadingsScatterPlot2D.SelectionColor = Color.Red;
            loadingsScatterPlot2D.Size = new Size(430, 388);
            loadingsScatterPlot2D.TabIndex = 0;
            loadingsScatterPlot2D.XLabel = "m/z";
            loadingsScatterPlot2D.XValues = null;
            loadingsScatterPlot2D.YLabel = "Time";
            loadingsScatterPlot2D.YValues = null;
            // threeDTabPage
            threeDTabPage.Controls.Add(splitContainer4);
            threeDTabPage.Location = new Point(4, 22);
            threeDTabPage.Margin = new Padding(0);
            threeDTabPage.Name = "threeDTabPage";
            threeDTabPage.Size = new Size(430, 735);
            threeDTabPage.TabIndex = 2;
            threeDTabPage.Text = "3D";
            threeDTabPage.UseVisualStyleBackColor = true;
            // splitContainer4
            splitContainer4.Dock = DockStyle.Fill;
            splitContainer4.Location = new Point(0, 0);
            splitContainer4.Name = "splitContainer4";
            splitContainer4.Orientation = Orientation.Horizontal;
            splitContainer4.Panel1.Controls.Add(projectionScatterPlot3D);
            splitContainer4.Panel2.Controls.Add(loadingsScatterPlot3D);
            splitContainer4.Size = new Size(430, 735);
            splitContainer4.SplitterDistance = 337;
            splitContainer4.TabIndex = 0;
            // projectionScatterPlot3D
            projectionScatterPlot3D.ColorLabel = null;
            projectionScatterPlot3D.ColorMax = double.NaN;
            projectionScatterPlot3D.ColorMin = double.NaN;
            projectionScatterPlot3D.ColorValues = null;
            projectionScatterPlot3D.Dock = DockStyle.Fill;
            projectionScatterPlot3D.HasSelectButton = true;
            projectionScatterPlot3D.Labels = null;
            projectionScatterPlot3D.Location = new Point(0, 0);
            projectionScatterPlot3D.MenuStripVisible = false;
            projectionScatterPlot3D.Name = "projectionScatterPlot3D";
            projectionScatterPlot3D.Selection = new int[0];
            projectionScatterPlot3D.SelectionColor = Color.Red;
            projectionScatterPlot3D.Size = new Size(430, 337);
            projectionScatterPlot3D.TabIndex = 0;
            projectionScatterPlot3D.XLabel = "m/z";
            projectionScatterPlot3D.XMax = double.NaN;
            projectionScatterPlot3D.XMin = double.NaN;
            projectionScatterPlot3D.XRange = null;
            projectionScatterPlot3D.XValues = null;
            projectionScatterPlot3D.YLabel = "Time";
            projectionScatterPlot3D.YMax = double.NaN;
            projectionScatterPlot3D.YMin = double.NaN;
            projectionScatterPlot3D.YRange = null;
            projectionScatterPlot3D.YValues = null;
            projectionScatterPlot3D.ZLabel = "Time";
            projectionScatterPlot3D.ZMax = double.NaN;
            projectionScatterPlot3D.ZMin = double.NaN;
            projectionScatterPlot3D.ZRange = null;
            projectionScatterPlot3D.ZValues = null;
            // loadingsScatterPlot3D
            loadingsScatterPlot3D.ColorLabel = null;
            loadingsScatterPlot3D.ColorMax = double.NaN;
            loadingsScatterPlot3D.ColorMin = double.NaN;
            loadingsScatterPlot3D.ColorValues = null;
            loadingsScatterPlot3D.Dock = DockStyle.Fill;
            loadingsScatterPlot3D.HasSelectButton = true;
            loadingsScatterPlot3D.Labels = null;
            loadingsScatterPlot3D.Location = new Point(0, 0);
            loadingsScatterPlot3D.MenuStripVisible = false;
            loadingsScatterPlot3D.Name = "loadingsScatterPlot3D";
            loadingsScatterPlot3D.Selection = new int[0];
            loadingsScatterPlot3D.SelectionColor = Color.Red;
            loadingsScatterPlot3D.Size = new Size(430, 394);
            loadingsScatterPlot3D.TabIndex = 0;
            loadingsScatterPlot3D.XLabel = "m/z";
            loadingsScatterPlot3D.XMax = double.NaN;
            loadingsScatterPlot3D.XMin = double.NaN;
            loadingsScatterPlot3D.XRange = null;
            loadingsScatterPlot3D.XValues = null;
            loadingsScatterPlot3D.YLabel = "Time";
            loadingsScatterPlot3D.YMax = double.NaN;
            loadingsScatterPlot3D.YMin = double.NaN;
            loadingsScatterPlot3D.YRange = null;
            loadingsScatterPlot3D.YValues = null;
            loadingsScatterPlot3D.ZLabel = "Time";
            loadingsScatterPlot3D.ZMax = double.NaN;
            loadingsScatterPlot3D.ZMin = double.NaN;
            loadingsScatterPlot3D.ZRange = null;
            loadingsScatterPlot3D.ZValues = null;
            // toolStrip1
            toolStrip1.Items.AddRange(new ToolStripItem[] {
                xComponentComboBox,
                yComponentComboBox,
                zComponentComboBox,
                exportLoadingsButton,
                exportProjectionsButton,
                subtractComponentsButton,
                exportSelectionButton
            });
            toolStrip1.Location = new Point(0, 0);
            toolStrip1.Name = "toolStrip1";
            toolStrip1.Size = new Size(438, 25);
            toolStrip1.TabIndex = 0;
            toolStrip1.Text = "toolStrip1";
            // xComponentComboBox
            xComponentComboBox.Name = "xComponentComboBox";
            xComponentComboBox.Size = new Size(121, 25);
            xComponentComboBox.SelectedIndexChanged += XComponentComboBoxSelectedIndexChanged;
            // yComponentComboBox
            yComponentComboBox.Name = "yComponentComboBox";
            yComponentComboBox.Size = new Size(121, 25);
            yComponentComboBox.SelectedIndexChanged += YComponentComboBoxSelectedIndexChanged;
            // zComponentComboBox
            zComponentComboBox.Name = "zComponentComboBox";
            zComponentComboBox.Size = new Size(121, 25);
            zComponentComboBox.SelectedIndexChanged += ZComponentComboBoxSelectedIndexChanged;
            // exportLoadingsButton
            exportLoadingsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exportLoadingsButton.Image = (Image)resources.GetObject("exportLoadingsButton.Image");
            exportLoadingsButton.ImageTransparentColor = Color.Magenta;
            exportLoadingsButton.Name = "exportLoadingsButton";
            exportLoadingsButton.Size = new Size(23, 22);
            exportLoadingsButton.Text = "Export loadings";
            exportLoadingsButton.Click += ExportLoadingsButtonClick;
            // exportProjectionsButton
            exportProjectionsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exportProjectionsButton.Image = (Image)resources.GetObject("exportProjectionsButton.Image");
            exportProjectionsButton.ImageTransparentColor = Color.Magenta;
            exportProjectionsButton.Name = "exportProjectionsButton";
            exportProjectionsButton.Size = new Size(23, 20);
            exportProjectionsButton.Text = "Export projetions";
            exportProjectionsButton.Click += ExportProjectionsButtonClick;
            // subtractComponentsButton
            subtractComponentsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            subtractComponentsButton.Image = (Image)resources.GetObject("subtractComponentsButton.Image");
            subtractComponentsButton.ImageTransparentColor = Color.Magenta;
            subtractComponentsButton.Name = "subtractComponentsButton";
            subtractComponentsButton.Size = new Size(23, 20);
            subtractComponentsButton.Text = "Subtract components";
            subtractComponentsButton.Click += SubtractComponentsButtonClick;
            // exportSelectionButton
            exportSelectionButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            exportSelectionButton.Image = (Image)resources.GetObject("exportSelectionButton.Image");
            exportSelectionButton.ImageTransparentColor = Color.Magenta;
            exportSelectionButton.Name = "exportSelectionButton";
            exportSelectionButton.Size = new Size(23, 20);
            exportSelectionButton.Text = "Export selection";
            exportSelectionButton.Click += ExportSelectionButtonClick;
            // splitContainer3
            splitContainer3.Dock = DockStyle.Fill;
            splitContainer3.Location = new Point(0, 0);
            splitContainer3.Name = "splitContainer3";
            splitContainer3.Orientation = Orientation.Horizontal;
            splitContainer3.Panel1.Controls.Add(tabControl2);
            splitContainer3.Panel2.Controls.Add(tabControl1);
            splitContainer3.Size = new Size(502, 786);
            splitContainer3.SplitterDistance = 384;
            splitContainer3.TabIndex = 0;
            // tabControl2
            tabControl2.Controls.Add(tabPage3);
            tabControl2.Controls.Add(tabPage4);
            tabControl2.Dock = DockStyle.Fill;
            tabControl2.Location = new Point(0, 0);
            tabControl2.Name = "tabControl2";
            tabControl2.SelectedIndex = 0;
            tabControl2.Size = new Size(502, 384);
            tabControl2.TabIndex = 2;
            // tabPage3
            tabPage3.Controls.Add(projectionsTableView);
            tabPage3.Controls.Add(toolStrip2);
            tabPage3.Location = new Point(4, 22);
            tabPage3.Margin = new Padding(0);
            tabPage3.Name = "tabPage3";
            tabPage3.Size = new Size(494, 358);
            tabPage3.TabIndex = 0;
            tabPage3.Text = "Points";
            tabPage3.UseVisualStyleBackColor = true;
            // projectionsTableView
            projectionsTableView.ColumnFooterHeight = 0;
            projectionsTableView.ColumnHeaderHeight = 47;
            projectionsTableView.Dock = DockStyle.Fill;
            projectionsTableView.HasHelp = true;
            projectionsTableView.HasShowInPerseus = false;
            projectionsTableView.Location = new Point(0, 25);
            projectionsTableView.Margin = new Padding(0);
            projectionsTableView.MultiSelect = true;
            projectionsTableView.Name = "projectionsTableView";
            projectionsTableView.RowFooterWidth = 0;
            projectionsTableView.RowHeaderWidth = 70;
            projectionsTableView.Size = new Size(494, 333);
            projectionsTableView.Sortable = true;
            projectionsTableView.TabIndex = 1;
            projectionsTableView.TableModel = null;
            projectionsTableView.VisibleX = 0;
            projectionsTableView.VisibleY = 0;
            // toolStrip2
            toolStrip2.Items.AddRange(new ToolStripItem[] {
                projPointColorButton,
                projPointTypeButton,
                projPointSizeButton,
                proj3dPointTypeButton,
                proj3dPointSizeButton
            });
            toolStrip2.Location = new Point(0, 0);
            toolStrip2.Name = "toolStrip2";
            toolStrip2.Size = new Size(494, 25);
            toolStrip2.TabIndex = 2;
            toolStrip2.Text = "toolStrip2";
            // projPointColorButton
            projPointColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projPointColorButton.Image = (Image)resources.GetObject("projPointColorButton.Image");
            projPointColorButton.ImageTransparentColor = Color.Magenta;
            projPointColorButton.Name = "projPointColorButton";
            projPointColorButton.Size = new Size(23, 22);
            projPointColorButton.Text = "Symbol color";
            projPointColorButton.Click += ProjPointColorButtonClick;
            // projPointTypeButton
            projPointTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projPointTypeButton.Image = (Image)resources.GetObject("projPointTypeButton.Image");
            projPointTypeButton.ImageTransparentColor = Color.Magenta;
            projPointTypeButton.Name = "projPointTypeButton";
            projPointTypeButton.Size = new Size(23, 22);
            projPointTypeButton.Text = "Symbol type";
            projPointTypeButton.Click += ProjPointTypeButtonClick;
            // projPointSizeButton
            projPointSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projPointSizeButton.Image = (Image)resources.GetObject("projPointSizeButton.Image");
            projPointSizeButton.ImageTransparentColor = Color.Magenta;
            projPointSizeButton.Name = "projPointSizeButton";
            projPointSizeButton.Size = new Size(23, 22);
            projPointSizeButton.Text = "Symbol size";
            projPointSizeButton.Click += ProjPointSizeButtonClick;
            // proj3dPointTypeButton
            proj3dPointTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            proj3dPointTypeButton.Image = (Image)resources.GetObject("proj3dPointTypeButton.Image");
            proj3dPointTypeButton.ImageTransparentColor = Color.Magenta;
            proj3dPointTypeButton.Name = "proj3dPointTypeButton";
            proj3dPointTypeButton.Size = new Size(23, 22);
            proj3dPointTypeButton.Text = "3D symbol type";
            proj3dPointTypeButton.Click += Proj3DPointTypeButtonClick;
            // proj3dPointSizeButton
            proj3dPointSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            proj3dPointSizeButton.Image = (Image)resources.GetObject("proj3dPointSizeButton.Image");
            proj3dPointSizeButton.ImageTransparentColor = Color.Magenta;
            proj3dPointSizeButton.Name = "proj3dPointSizeButton";
            proj3dPointSizeButton.Size = new Size(23, 22);
            proj3dPointSizeButton.Text = "3D symbol size";
            proj3dPointSizeButton.Click += Proj3DPointSizeButtonClick;
            // tabPage4
            tabPage4.Controls.Add(projectionsCategoriesTableView);
            tabPage4.Controls.Add(toolStrip5);
            tabPage4.Location = new Point(4, 22);
            tabPage4.Margin = new Padding(0);
            tabPage4.Name = "tabPage4";
            tabPage4.Size = new Size(494, 358);
            tabPage4.TabIndex = 1;
            tabPage4.Text = "Categories";
            tabPage4.UseVisualStyleBackColor = true;
            // projectionsCategoriesTableView
            projectionsCategoriesTableView.ColumnFooterHeight = 0;
            projectionsCategoriesTableView.ColumnHeaderHeight = 47;
            projectionsCategoriesTableView.Dock = DockStyle.Fill;
            projectionsCategoriesTableView.HasHelp = true;
            projectionsCategoriesTableView.HasShowInPerseus = false;
            projectionsCategoriesTableView.Location = new Point(0, 25);
            projectionsCategoriesTableView.MultiSelect = true;
            projectionsCategoriesTableView.Name = "projectionsCategoriesTableView";
            projectionsCategoriesTableView.RowFooterWidth = 0;
            projectionsCategoriesTableView.RowHeaderWidth = 70;
            projectionsCategoriesTableView.Size = new Size(494, 333);
            projectionsCategoriesTableView.Sortable = true;
            projectionsCategoriesTableView.TabIndex = 1;
            projectionsCategoriesTableView.TableModel = null;
            projectionsCategoriesTableView.VisibleX = 0;
            projectionsCategoriesTableView.VisibleY = 0;
            // toolStrip5
            toolStrip5.Items.AddRange(new ToolStripItem[] {
                projCategoryColorButton,
                projCategoryTypeButton,
                projCategorySizeButton,
                projCategory3DTypeButton,
                projCategory3DSizeButton,
                toolStripSeparator1,
                projMultipleColorsButton,
                projMultipleSymbolsButton
            });
            toolStrip5.Location = new Point(0, 0);
            toolStrip5.Name = "toolStrip5";
            toolStrip5.Size = new Size(494, 25);
            toolStrip5.TabIndex = 0;
            toolStrip5.Text = "toolStrip5";
            // projCategoryColorButton
            projCategoryColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projCategoryColorButton.Image = (Image)resources.GetObject("projCategoryColorButton.Image");
            projCategoryColorButton.ImageTransparentColor = Color.Magenta;
            projCategoryColorButton.Name = "projCategoryColorButton";
            projCategoryColorButton.Size = new Size(23, 22);
            projCategoryColorButton.Text = "Symbol color";
            projCategoryColorButton.Click += ProjCategoryColorButtonClick;
            // projCategoryTypeButton
            projCategoryTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projCategoryTypeButton.Image = (Image)resources.GetObject("projCategoryTypeButton.Image");
            projCategoryTypeButton.ImageTransparentColor = Color.Magenta;
            projCategoryTypeButton.Name = "projCategoryTypeButton";
            projCategoryTypeButton.Size = new Size(23, 22);
            projCategoryTypeButton.Text = "Symbol type";
            projCategoryTypeButton.Click += ProjCategoryTypeButtonClick;
            // projCategorySizeButton
            projCategorySizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projCategorySizeButton.Image = (Image)resources.GetObject("projCategorySizeButton.Image");
            projCategorySizeButton.ImageTransparentColor = Color.Magenta;
            projCategorySizeButton.Name = "projCategorySizeButton";
            projCategorySizeButton.Size = new Size(23, 22);
            projCategorySizeButton.Text = "Symbol size";
            projCategorySizeButton.Click += ProjCategorySizeButtonClick;
            // projCategory3DTypeButton
            projCategory3DTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projCategory3DTypeButton.Image = (Image)resources.GetObject("projCategory3DTypeButton.Image");
            projCategory3DTypeButton.ImageTransparentColor = Color.Magenta;
            projCategory3DTypeButton.Name = "projCategory3DTypeButton";
            projCategory3DTypeButton.Size = new Size(23, 22);
            projCategory3DTypeButton.Text = "3D symbol type";
            // projCategory3DSizeButton
            projCategory3DSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projCategory3DSizeButton.Image = (Image)resources.GetObject("projCategory3DSizeButton.Image");
            projCategory3DSizeButton.ImageTransparentColor = Color.Magenta;
            projCategory3DSizeButton.Name = "projCategory3DSizeButton";
            projCategory3DSizeButton.Size = new Size(23, 22);
            projCategory3DSizeButton.Text = "3D symbol size";
            // toolStripSeparator1
            toolStripSeparator1.Name = "toolStripSeparator1";
            toolStripSeparator1.Size = new Size(6, 25);
            // projMultipleColorsButton
            projMultipleColorsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projMultipleColorsButton.Image = (Image)resources.GetObject("projMultipleColorsButton.Image");
            projMultipleColorsButton.ImageTransparentColor = Color.Magenta;
            projMultipleColorsButton.Name = "projMultipleColorsButton";
            projMultipleColorsButton.Size = new Size(23, 22);
            projMultipleColorsButton.Text = "Multiple colors";
            projMultipleColorsButton.Click += ProjMultipleColorsButtonClick;
            // projMultipleSymbolsButton
            projMultipleSymbolsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            projMultipleSymbolsButton.Image = (Image)resources.GetObject("projMultipleSymbolsButton.Image");
            projMultipleSymbolsButton.ImageTransparentColor = Color.Magenta;
            projMultipleSymbolsButton.Name = "projMultipleSymbolsButton";
            projMultipleSymbolsButton.Size = new Size(23, 22);
            projMultipleSymbolsButton.Text = "Multiple symbols";
            projMultipleSymbolsButton.Click += ProjMultipleSymbolsButtonClick;
            // tabControl1
            tabControl1.Controls.Add(tabPage1);
            tabControl1.Controls.Add(tabPage2);
            tabControl1.Dock = DockStyle.Fill;
            tabControl1.Location = new Point(0, 0);
            tabControl1.Name = "tabControl1";
            tabControl1.SelectedIndex = 0;
            tabControl1.Size = new Size(502, 398);
            tabControl1.TabIndex = 1;
            // tabPage1
            tabPage1.Controls.Add(loadingsTableView);
            tabPage1.Controls.Add(toolStrip4);
            tabPage1.Location = new Point(4, 22);
            tabPage1.Margin = new Padding(0);
            tabPage1.Name = "tabPage1";
            tabPage1.Size = new Size(494, 372);
            tabPage1.TabIndex = 0;
            tabPage1.Text = "Points";
            tabPage1.UseVisualStyleBackColor = true;
            // loadingsTableView
            loadingsTableView.ColumnFooterHeight = 0;
            loadingsTableView.ColumnHeaderHeight = 47;
            loadingsTableView.Dock = DockStyle.Fill;
            loadingsTableView.HasHelp = true;
            loadingsTableView.HasShowInPerseus = false;
            loadingsTableView.Location = new Point(0, 25);
            loadingsTableView.MultiSelect = true;
            loadingsTableView.Name = "loadingsTableView";
            loadingsTableView.RowFooterWidth = 0;
            loadingsTableView.RowHeaderWidth = 70;
            loadingsTableView.Size = new Size(494, 347);
            loadingsTableView.Sortable = true;
            loadingsTableView.TabIndex = 1;
            loadingsTableView.TableModel = null;
            loadingsTableView.VisibleX = 0;
            loadingsTableView.VisibleY = 0;
            // toolStrip4
            toolStrip4.Items.AddRange(new ToolStripItem[] {
                loadingsPointColorButton,
                loadingsPointTypeButton,
                loadingsPointSizeButton,
                loading3dPointTypeButton,
                loading3dPointSizeButton
            });
            toolStrip4.Location = new Point(0, 0);
            toolStrip4.Name = "toolStrip4";
            toolStrip4.Size = new Size(494, 25);
            toolStrip4.TabIndex = 0;
            toolStrip4.Text = "toolStrip4";
            // loadingsPointColorButton
            loadingsPointColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsPointColorButton.Image = (Image)resources.GetObject("loadingsPointColorButton.Image");
            loadingsPointColorButton.ImageTransparentColor = Color.Magenta;
            loadingsPointColorButton.Name = "loadingsPointColorButton";
            loadingsPointColorButton.Size = new Size(23, 22);
            loadingsPointColorButton.Text = "Symbol color";
            loadingsPointColorButton.Click += LoadingsPointColorButtonClick;
            // loadingsPointTypeButton
            loadingsPointTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsPointTypeButton.Image = (Image)resources.GetObject("loadingsPointTypeButton.Image");
            loadingsPointTypeButton.ImageTransparentColor = Color.Magenta;
            loadingsPointTypeButton.Name = "loadingsPointTypeButton";
            loadingsPointTypeButton.Size = new Size(23, 22);
            loadingsPointTypeButton.Text = "Symbol type";
            loadingsPointTypeButton.Click += LoadingsPointTypeButtonClick;
            // loadingsPointSizeButton
            loadingsPointSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsPointSizeButton.Image = (Image)resources.GetObject("loadingsPointSizeButton.Image");
            loadingsPointSizeButton.ImageTransparentColor = Color.Magenta;
            loadingsPointSizeButton.Name = "loadingsPointSizeButton";
            loadingsPointSizeButton.Size = new Size(23, 22);
            loadingsPointSizeButton.Text = "Symbol size";
            loadingsPointSizeButton.Click += LoadingsPointSizeButtonClick;
            // loading3dPointTypeButton
            loading3dPointTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loading3dPointTypeButton.Image = (Image)resources.GetObject("loading3dPointTypeButton.Image");
            loading3dPointTypeButton.ImageTransparentColor = Color.Magenta;
            loading3dPointTypeButton.Name = "loading3dPointTypeButton";
            loading3dPointTypeButton.Size = new Size(23, 22);
            loading3dPointTypeButton.Text = "3D symbol type";
            loading3dPointTypeButton.Click += Loading3DPointTypeButtonClick;
            // loading3dPointSizeButton
            loading3dPointSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loading3dPointSizeButton.Image = (Image)resources.GetObject("loading3dPointSizeButton.Image");
            loading3dPointSizeButton.ImageTransparentColor = Color.Magenta;
            loading3dPointSizeButton.Name = "loading3dPointSizeButton";
            loading3dPointSizeButton.Size = new Size(23, 22);
            loading3dPointSizeButton.Text = "3D symbol size";
            loading3dPointSizeButton.Click += Loading3DPointSizeButtonClick;
            // tabPage2
            tabPage2.Controls.Add(loadingsEnrichmentTableView);
            tabPage2.Controls.Add(toolStrip3);
            tabPage2.Location = new Point(4, 22);
            tabPage2.Margin = new Padding(0);
            tabPage2.Name = "tabPage2";
            tabPage2.Size = new Size(494, 372);
            tabPage2.TabIndex = 1;
            tabPage2.Text = "Categories";
            tabPage2.UseVisualStyleBackColor = true;
            // loadingsEnrichmentTableView
            loadingsEnrichmentTableView.ColumnFooterHeight = 0;
            loadingsEnrichmentTableView.ColumnHeaderHeight = 47;
            loadingsEnrichmentTableView.Dock = DockStyle.Fill;
            loadingsEnrichmentTableView.HasHelp = true;
            loadingsEnrichmentTableView.HasShowInPerseus = false;
            loadingsEnrichmentTableView.Location = new Point(0, 25);
            loadingsEnrichmentTableView.Margin = new Padding(0);
            loadingsEnrichmentTableView.MultiSelect = true;
            loadingsEnrichmentTableView.Name = "loadingsEnrichmentTableView";
            loadingsEnrichmentTableView.RowFooterWidth = 0;
            loadingsEnrichmentTableView.RowHeaderWidth = 70;
            loadingsEnrichmentTableView.Size = new Size(494, 347);
            loadingsEnrichmentTableView.Sortable = true;
            loadingsEnrichmentTableView.TabIndex = 2;
            loadingsEnrichmentTableView.TableModel = null;
            loadingsEnrichmentTableView.VisibleX = 0;
            loadingsEnrichmentTableView.VisibleY = 0;
            // toolStrip3
            toolStrip3.Items.AddRange(new ToolStripItem[] {
                loadingsCategoryColorButton,
                loadingsCategoryTypeButton,
                loadingsCategorySizeButton,
                loadingsCategory3DTypeButton,
                loadingsCategory3DSizeButton,
                toolStripSeparator2,
                loadMultipleColorsButton,
                loadMultipleSymbolsButton
            });
            toolStrip3.Location = new Point(0, 0);
            toolStrip3.Name = "toolStrip3";
            toolStrip3.Size = new Size(494, 25);
            toolStrip3.TabIndex = 1;
            toolStrip3.Text = "toolStrip3";
            // loadingsCategoryColorButton
            loadingsCategoryColorButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsCategoryColorButton.Image = (Image)resources.GetObject("loadingsCategoryColorButton.Image");
            loadingsCategoryColorButton.ImageTransparentColor = Color.Magenta;
            loadingsCategoryColorButton.Name = "loadingsCategoryColorButton";
            loadingsCategoryColorButton.Size = new Size(23, 22);
            loadingsCategoryColorButton.Text = "Symbol color";
            loadingsCategoryColorButton.Click += LoadingsCategoryColorButtonClick;
            // loadingsCategoryTypeButton
            loadingsCategoryTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsCategoryTypeButton.Image = (Image)resources.GetObject("loadingsCategoryTypeButton.Image");
            loadingsCategoryTypeButton.ImageTransparentColor = Color.Magenta;
            loadingsCategoryTypeButton.Name = "loadingsCategoryTypeButton";
            loadingsCategoryTypeButton.Size = new Size(23, 22);
            loadingsCategoryTypeButton.Text = "Symbol type";
            loadingsCategoryTypeButton.Click += LoadingsCategoryTypeButtonClick;
            // loadingsCategorySizeButton
            loadingsCategorySizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsCategorySizeButton.Image = (Image)resources.GetObject("loadingsCategorySizeButton.Image");
            loadingsCategorySizeButton.ImageTransparentColor = Color.Magenta;
            loadingsCategorySizeButton.Name = "loadingsCategorySizeButton";
            loadingsCategorySizeButton.Size = new Size(23, 22);
            loadingsCategorySizeButton.Text = "Symbol size";
            loadingsCategorySizeButton.Click += LoadingsCategorySizeButtonClick;
            // loadingsCategory3DTypeButton
            loadingsCategory3DTypeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsCategory3DTypeButton.Image = (Image)resources.GetObject("loadingsCategory3DTypeButton.Image");
            loadingsCategory3DTypeButton.ImageTransparentColor = Color.Magenta;
            loadingsCategory3DTypeButton.Name = "loadingsCategory3DTypeButton";
            loadingsCategory3DTypeButton.Size = new Size(23, 22);
            loadingsCategory3DTypeButton.Text = "3D symbol type";
            loadingsCategory3DTypeButton.Click += LoadingsCategory3DTypeButtonClick;
            // loadingsCategory3DSizeButton
            loadingsCategory3DSizeButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadingsCategory3DSizeButton.Image = (Image)resources.GetObject("loadingsCategory3DSizeButton.Image");
            loadingsCategory3DSizeButton.ImageTransparentColor = Color.Magenta;
            loadingsCategory3DSizeButton.Name = "loadingsCategory3DSizeButton";
            loadingsCategory3DSizeButton.Size = new Size(23, 22);
            loadingsCategory3DSizeButton.Text = "3D symbol size";
            loadingsCategory3DSizeButton.Click += LoadingsCategory3DSizeButtonClick;
            // toolStripSeparator2
            toolStripSeparator2.Name = "toolStripSeparator2";
            toolStripSeparator2.Size = new Size(6, 25);
            // loadMultipleColorsButton
            loadMultipleColorsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadMultipleColorsButton.Image = (Image)resources.GetObject("loadMultipleColorsButton.Image");
            loadMultipleColorsButton.ImageTransparentColor = Color.Magenta;
            loadMultipleColorsButton.Name = "loadMultipleColorsButton";
            loadMultipleColorsButton.Size = new Size(23, 22);
            loadMultipleColorsButton.Text = "Multiple colors";
            loadMultipleColorsButton.Click += LoadMultipleColorsButtonClick;
            // loadMultipleSymbolsButton
            loadMultipleSymbolsButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
            loadMultipleSymbolsButton.Image = (Image)resources.GetObject("loadMultipleSymbolsButton.Image");
            loadMultipleSymbolsButton.ImageTransparentColor = Color.Magenta;
            loadMultipleSymbolsButton.Name = "loadMultipleSymbolsButton";
            loadMultipleSymbolsButton.Size = new Size(23, 22);
            loadMultipleSymbolsButton.Text = "Multiple symbols";
            loadMultipleSymbolsButton.Click += LoadMultipleSymbolsButtonClick;
            // PcaControl
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(splitContainer1);
            Name = "PcaControl";
            Size = new Size(944, 786);
            splitContainer1.Panel1.ResumeLayout(false);
            splitContainer1.Panel1.PerformLayout();
            splitContainer1.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer1).EndInit();
            splitContainer1.ResumeLayout(false);
            dimensionTabControl.ResumeLayout(false);
            oneDTabPage.ResumeLayout(false);
            splitContainer5.Panel1.ResumeLayout(false);
            splitContainer5.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer5).EndInit();
            splitContainer5.ResumeLayout(false);
            twoDTabPage.ResumeLayout(false);
            splitContainer2.Panel1.ResumeLayout(false);
            splitContainer2.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer2).EndInit();
            splitContainer2.ResumeLayout(false);
            threeDTabPage.ResumeLayout(false);
            splitContainer4.Panel1.ResumeLayout(false);
            splitContainer4.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer4).EndInit();
            splitContainer4.ResumeLayout(false);
            toolStrip1.ResumeLayout(false);
            toolStrip1.PerformLayout();
            splitContainer3.Panel1.ResumeLayout(false);
            splitContainer3.Panel2.ResumeLayout(false);
            ((ISupportInitialize)splitContainer3).EndInit();
            splitContainer3.ResumeLayout(false);
            tabControl2.ResumeLayout(false);
            tabPage3.ResumeLayout(false);
            tabPage3.PerformLayout();
            toolStrip2.ResumeLayout(false);
            toolStrip2.PerformLayout();
            tabPage4.ResumeLayout(false);
            tabPage4.PerformLayout();
            toolStrip5.ResumeLayout(false);
            toolStrip5.PerformLayout();
            tabControl1.ResumeLayout(false);
            tabPage1.ResumeLayout(false);
            tabPage1.PerformLayout();
            toolStrip4.ResumeLayout(false);
            toolStrip4.PerformLayout();
            tabPage2.ResumeLayout(false);
            tabPage2.PerformLayout();
            toolStrip3.ResumeLayout(false);
            toolStrip3.PerformLayout();
            ResumeLayout(false);
        }
    }
}
