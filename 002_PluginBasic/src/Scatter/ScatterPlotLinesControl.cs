/*
 * Provides a two-tab editing panel for a scatter plot: one tab manages the equation curves and the
 * other manages polygons, meaning point series with optional error bars. All data lives in the
 * ScatterPlotResult reached through ScatterPlotControl, so Init must run after that property is
 * set. A polygon can come from matrix columns, from a tab-separated file or from clipboard text.
 * Each of these sources builds x, y and error arrays from columns picked in a dialog made by
 * GetParameters, then hands them to AddPolygon. Selecting a summary row loads that polygon's point
 * table into the lower view for point-level edits, and the handlers repaint the touched views and
 * usually the plot as well.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PerseusApi.Generic;
using BaseLib.Util;
using BaseLib.Forms.Table;
using BaseLib.Wpf;
using BaseLib.Param;
using Utils.Num.Calc;
using BaseLib.Parse;
using PluginBasic.Properties;

namespace PluginBasic.Scatter {
    /// <summary>
    /// User control whose toolbar handlers read and modify the tables owned by the result object
    /// and then trigger repaints.
    /// </summary>
    public class ScatterPlotLinesControl : UserControl {
        private TabControl tabControl2;
        private TabPage tabPage4;
        private TableView equationsTableView;
        private ToolStrip toolStrip4;
        private ToolStripButton newEquationButton;
        private ToolStripButton deleteEquationButton;
        private ToolStripButton equationPropertiesButton;
        private TabPage tabPage5;
        private SplitContainer splitContainer2;
        private TableView polygonSummaryTableView;
        private ToolStrip toolStrip5;
        private ToolStripButton fromMatrixButton;
        private ToolStripButton loadFromFileButton;
        private ToolStripButton fromClipboardButton;
        private ToolStripButton deleteButton;
        private ToolStripButton polygonPropertiesButton;
        private TableView selectedPolygonTableView;
        private ToolStrip toolStrip6;
        private ToolStripButton appendPointButton;
        private ToolStripButton insertPointButton;
        private ToolStripButton editPointButton;
        private ToolStripButton deleteSelectedPointsButton;
        private ToolStripLabel polygonNameLabel;

        /// <summary>
        /// Owning plot control; both the Result and ScatterPlot shortcuts below read through it.
        /// </summary>
        private ScatterPlotControl scatterPlotControl;
        /// <summary>
        /// Must be assigned before Init or any button click. Result then yields null and
        /// ScatterPlot throws, and the handlers dereference both without checks.
        /// </summary>
        public ScatterPlotControl ScatterPlotControl {
            get { return scatterPlotControl; }
            set { scatterPlotControl = value; }
        }

        /// <summary> 
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Only builds the designer layout; table models stay null until Init binds them.
        /// </summary>
        public ScatterPlotLinesControl() {
            InitializeComponent();
        }

        /// <summary>
        /// Binds both table views to tables held by Result and hooks polygon selection so the lower
        /// view follows the chosen polygon.
        /// </summary>
        public void Init() {
            polygonSummaryTableView.TableModel = Result.polygonSummaryTable;
            polygonSummaryTableView.SelectionChanged += PolygonSummaryTableViewOnSelectionChanged;
            // Overrides the designer's MultiSelect = true, so handlers that act on sel[0] always
            // mean the single highlighted row.
            polygonSummaryTableView.MultiSelect = false;
            equationsTableView.TableModel = Result.equationsTable;
            equationsTableView.MultiSelect = false;
        }

        private ScatterPlotView ScatterPlot {
            get { return ScatterPlotControl.ScatterPlot; }
        }

        /// <summary>
        /// Null-conditional access yields null rather than throwing when no plot control is
        /// attached yet.
        /// </summary>
        private ScatterPlotResult Result {
            get { return ScatterPlotControl?.result; }
        }

        /// <summary>
        /// Shows the points of the selected polygon. The summary row index is used directly as the
        /// index into polygonTables, so summary rows and point tables must stay in the same order.
        /// </summary>
        private void PolygonSummaryTableViewOnSelectionChanged(object sender, EventArgs e) {
            var rows = polygonSummaryTableView.GetSelectedRows();
            // An empty selection leaves the lower view showing whatever polygon it had before.
            if (rows.Length == 0)
                return;
            int row = rows[0];
            string polygonName = (string)Result.polygonSummaryTable.GetEntry(row, Result.polygonNameIndex);
            polygonNameLabel.Text = polygonName;
            selectedPolygonTableView.TableModel = Result.polygonTables[row];
            selectedPolygonTableView.Invalidate(true);
        }
        
        /// <summary>
        /// Builds a polygon from columns of the loaded matrix. The dialog's choice index is passed
        /// straight to Result.GetCol, so that index is a position in the list of expression names
        /// followed by numeric names.
        /// </summary>
        private void FromMatrixButtonClick(object sender, EventArgs e) {
            var choice =
                Result.mdata.ExpressionColumnNames.Concat(Result.mdata.NumericColumnNames).ToArray();
            // Without any expression or numeric column the dialog would have nothing to offer, so
            // the method stops here.
            if (choice.Length == 0) {
                MessageBox.Show("There are no expression or numerical columns available.");
                return;
            }
            var param = GetParameters(choice);
            var window = new ParameterWindow(param, "Select columns...") {
                Icon = WpfUtils.LoadBitmap(Resources.scatterButton_Image)
            };
            // Only an explicit false result aborts; any other dialog result goes on to read the
            // columns.
            if (window.ShowDialog() == false)
                return;
            double[] x = Result.GetCol(param.GetSingleChoiceParam("x values").Value);
            double[] y = Result.GetCol(param.GetSingleChoiceParam("y values").Value);
            // Error arrays default to NaN and labels to empty strings, each the length of x, so
            // "None" error choices still pass full-length arrays to AddPolygon.
            double[] xErrUp = ArrayUtils.FillArray(double.NaN, x.Length);
            double[] xErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            double[] yErrUp = ArrayUtils.FillArray(double.NaN, x.Length);
            double[] yErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            string[] labels = ArrayUtils.FillArray("", x.Length);
            var xErrors = param.GetSingleChoiceWithSubParams("x errors");
            // Case values follow the order None, Symmetrical, Asymmetrical in GetParameters. For
            // Symmetrical, one column serves as both the up and the down error.
            switch (xErrors.Value) {
                case 0:
                    break;
                case 1:
                    xErrUp = Result.GetCol(xErrors.GetSubParameters().GetSingleChoiceParam("Error").Value);
                    xErrDown = xErrUp;
                    break;
                case 2:
                    xErrUp = Result.GetCol(xErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value);
                    xErrDown = Result.GetCol(xErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value);
                    break;
            }
            var yErrors = param.GetSingleChoiceWithSubParams("y errors");
            switch (yErrors.Value) {
                case 0:
                    break;
                case 1:
                    yErrUp = Result.GetCol(yErrors.GetSubParameters().GetSingleChoiceParam("Error").Value);
                    yErrDown = yErrUp;
                    break;
                case 2:
                    yErrUp = Result.GetCol(yErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value);
                    yErrDown = Result.GetCol(yErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value);
                    break;
            }
            AddPolygon(x, xErrUp, xErrDown, y, yErrUp, yErrDown, labels);
        }

        /// <summary>
        /// Builds a polygon from a tab-separated file chosen by the user. The header is read first
        /// to fill the dialog, then each chosen column is read again from the file by name.
        /// </summary>
        private void LoadFromFileButtonClick(object sender, EventArgs e) {
            var dialog = new OpenFileDialog();
            if (dialog.ShowDialog() != DialogResult.OK)
                return;
            var fname = dialog.FileName;
            string[] names;
            // Only reading the header is guarded; a failure here usually means the file is locked
            // or unreadable.
            try {
                names = TabSep.GetColumnNames(fname, '\t');
            } catch (Exception) {
                MessageBox.Show("The file cannot be opened. It might be open in another software.");
                return;
            }
            var param = GetParameters(names);
            var paramWin = new ParameterWindow(param, "Select columns...") {
                Icon = WpfUtils.LoadBitmap(Resources.scatterButton_Image)
            };
            if (paramWin.ShowDialog() == false)
                return;
            // The dialog returns an index into names, which is mapped back to a column name. Each
            // GetDoubleColumn call reads the file again.
            double[] x = TabSep.GetDoubleColumn(names[param.GetSingleChoiceParam("x values").Value],fname, '\t');
            double[] y = TabSep.GetDoubleColumn(names[param.GetSingleChoiceParam("y values").Value],fname, '\t');
            double[] xErrUp = ArrayUtils.FillArray(double.NaN,x.Length);
            double[] xErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            double[] yErrUp = ArrayUtils.FillArray(double.NaN, x.Length);
            double[] yErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            string[] labels = ArrayUtils.FillArray("",x.Length);
            var xErrors = param.GetSingleChoiceWithSubParams("x errors");
            switch (xErrors.Value) {
                case 0:
                    break;
                case 1:
                    xErrUp = TabSep.GetDoubleColumn(names[xErrors.GetSubParameters().GetSingleChoiceParam("Error").Value],fname, '\t');
                    xErrDown = xErrUp;
                    break;
                case 2:
                    xErrUp = TabSep.GetDoubleColumn(names[xErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value],fname, '\t');
                    xErrDown = TabSep.GetDoubleColumn(names[xErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value],fname, '\t');
                    break;
            }
            var yErrors = param.GetSingleChoiceWithSubParams("y errors");
            switch (yErrors.Value) {
                case 0:
                    break;
                case 1:
                    yErrUp = TabSep.GetDoubleColumn(names[yErrors.GetSubParameters().GetSingleChoiceParam("Error").Value],fname, '\t');
                    yErrDown = yErrUp;
                    break;
                case 2:
                    yErrUp = TabSep.GetDoubleColumn(names[yErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value],fname, '\t');
                    yErrDown = TabSep.GetDoubleColumn(names[yErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value],fname, '\t');
                    break;
            }
            AddPolygon(x, xErrUp, xErrDown, y, yErrUp, yErrDown, labels);
        }

        /// <summary>
        /// Builds a polygon from tab-separated clipboard text: the first line is the header, and
        /// each following line is one data row.
        /// </summary>
        private void FromClipboardButtonClick(object sender, EventArgs e) {
            string text = System.Windows.Clipboard.GetText();
            // An empty string means the clipboard held no text.
            if (text.Length == 0) {
                System.Windows.MessageBox.Show("Clipboard is empty.");
                return;
            }
            string[] lines = text.Split('\n');
            // At least a header line and one data line are needed. A lone header line without a
            // newline stops here.
            if (lines.Length < 2) {
                System.Windows.MessageBox.Show("Clipboard contains no data.");
                return;
            }
            string headerLine = lines[0];
            // Header cells are trimmed, which also removes the trailing '\r' left by splitting
            // Windows line endings on '\n'.
            string[] names = headerLine.Split('\t');
            for (int i = 0; i < names.Length; i++) {
                names[i] = names[i].Trim();
            }
            // Values are stored column-major as vals[column][dataRow] and pre-filled with NaN, so
            // missing or unparsable cells stay NaN. A trailing newline adds an empty final row
            // that stays all NaN, and AddPolygon later drops it.
            double[][] vals = new double[names.Length][];
            for (int i = 0; i < vals.Length; i++) {
                vals[i] = ArrayUtils.FillArray(double.NaN,lines.Length - 1);
            }
            for (int i = 0; i < lines.Length - 1; i++) {
                string line = lines[i+1];
                string[] parts = line.Split('\t');
                // Min guards short and long rows: fields beyond the header count are ignored, and
                // absent fields keep NaN.
                for (int j = 0; j < Math.Min(parts.Length,names.Length); j++) {
                    var part = parts[j];
                    double d;
                    // Parsing uses the current culture. For example, header "a\tb" with line
                    // "1\tx" gives vals[0][0] = 1 and leaves vals[1][0] as NaN.
                    if (double.TryParse(part, out d)) {
                        vals[j][i] = d;
                    }
                }
            }
            var param = GetParameters(names);
            var paramWin = new ParameterWindow(param, "Select columns...") {
                Icon = WpfUtils.LoadBitmap(Resources.scatterButton_Image)
            };
            if (paramWin.ShowDialog() == false)
                return;
            // x and y reference the parsed column arrays themselves; nothing is copied here.
            var x = vals[param.GetSingleChoiceParam("x values").Value];
            var y = vals[param.GetSingleChoiceParam("y values").Value];
            var xErrUp = ArrayUtils.FillArray(double.NaN, x.Length);
            var xErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            var yErrUp = ArrayUtils.FillArray(double.NaN, x.Length);
            var yErrDown = ArrayUtils.FillArray(double.NaN, x.Length);
            var labels = ArrayUtils.FillArray("", x.Length);
            var xErrors = param.GetSingleChoiceWithSubParams("x errors");
            switch (xErrors.Value) {
                case 0:
                    break;
                case 1:
                    xErrUp = vals[xErrors.GetSubParameters().GetSingleChoiceParam("Error").Value];
                    xErrDown = xErrUp;
                    break;
                case 2:
                    xErrUp = vals[xErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value];
                    xErrDown = vals[xErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value];
                    break;
            }
            var yErrors = param.GetSingleChoiceWithSubParams("y errors");
            switch (yErrors.Value) {
                case 0:
                    break;
                case 1:
                    yErrUp = vals[yErrors.GetSubParameters().GetSingleChoiceParam("Error").Value];
                    yErrDown = yErrUp;
                    break;
                case 2:
                    yErrUp = vals[yErrors.GetSubParameters().GetSingleChoiceParam("Error up").Value];
                    yErrDown = vals[yErrors.GetSubParameters().GetSingleChoiceParam("Error down").Value];
                    break;
            }
            AddPolygon(x, xErrUp, xErrDown, y, yErrUp, yErrDown, labels);
        }

        /// <summary>
        /// Builds the column-selection dialog shared by all three polygon sources. The order None,
        /// Symmetrical, Asymmetrical defines the case values 0, 1 and 2 that the callers switch on.
        /// </summary>
        private static Parameters GetParameters(IList<string> choice) {
            var param = new Parameters(new Parameter[] {
                new SingleChoiceParam("x values") {Values = choice},
                new SingleChoiceWithSubParams("x errors") {
                    Values = new[] {
                        "None",
                        "Symmetrical",
                        "Asymmetrical"
                    }, SubParams = new[] {
                        new Parameters(),
                        new Parameters(new SingleChoiceParam("Error") {Values = choice}),
                        new Parameters(new SingleChoiceParam("Error up") {Values = choice},
                            new SingleChoiceParam("Error down") {Values = choice})
                    }
                },
                new SingleChoiceParam("y values") {Values = choice, Value = choice.Count>1?1:0},
                new SingleChoiceWithSubParams("y errors") {
                    Values = new[] {
                        "None",
                        "Symmetrical",
                        "Asymmetrical"
                    }, SubParams = new[] {
                        new Parameters(),
                        new Parameters(new SingleChoiceParam("Error") {Values = choice}),
                        new Parameters(new SingleChoiceParam("Error up") {Values = choice},
                            new SingleChoiceParam("Error down") {Values = choice})
                    }
                },
                new SingleChoiceWithSubParams("Labels") {
                    Values = new[] {
                        "None",
                        "From text column",
                        "From categorical column"
                    },SubParams = new[] {
                        new Parameters(),
                        new Parameters(new SingleChoiceParam("Column")),
                        new Parameters(new SingleChoiceParam("Column")),
                    }
                }
            });
            return param;
        }

        /// <summary>
        /// Keeps only points whose x and y are both finite, then filters every parallel array by
        /// the same index list so errors and labels stay aligned. For example, x = {1, NaN, 3} and
        /// y = {2, 5, +Inf} keeps index 0 only. All arrays must be at least as long as x, and if
        /// every point is dropped an empty polygon is still added.
        /// </summary>
        private void AddPolygon(double[] x,double[] xErrUp, double[] xErrDown, double[] y, double[] yErrUp, double[] yErrDown, string[] labels) {
            // Delete values NaN/Inf
            var list = new List<int>();
            for (int i = 0; i < x.Length; i++) {
                var x1 = x[i];
                var y1 = y[i];
                if (!double.IsNaN(x1) && !double.IsNaN(y1) && !double.IsInfinity(x1) && !double.IsInfinity(y1)) {
                    list.Add(i);
                }
            }
            // SubArray is applied with one shared index list, so position k in every returned
            // array refers to the same original row.
            x = ArrayUtils.SubArray(x, list);
            xErrUp = ArrayUtils.SubArray(xErrUp, list);
            xErrDown = ArrayUtils.SubArray(xErrDown, list);
            y = ArrayUtils.SubArray(y, list);
            yErrUp = ArrayUtils.SubArray(yErrUp, list);
            yErrDown = ArrayUtils.SubArray(yErrDown, list);
            labels = ArrayUtils.SubArray(labels, list);
            // The name is picked before the result gains the polygon, so it is checked against the
            // current name list.
            var name = GetNextAvailablePolygonName();
            Result.AddPolygon(x,xErrUp,xErrDown,y,yErrUp,yErrDown,labels,name);
            // The name list is what GetNextAvailablePolygonName searches, so it must be updated
            // for the next call to pick a new name.
            Result.polygonNames.Add(name);
            // Selects the last summary row, where the new polygon's entry is taken to be.
            polygonSummaryTableView.SetSelectedRows(new[] { polygonSummaryTableView.RowCount - 1 });
            polygonSummaryTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Returns "polygon" plus the smallest positive integer not yet used. For example, with
        /// names {polygon1, polygon3} it returns polygon2. The loop ends because the name list is
        /// finite.
        /// </summary>
        private string GetNextAvailablePolygonName() {
            int i = 1;
            while (true) {
                var name = "polygon" + i;
                if (!Result.polygonNames.Contains(name))
                    return name;
                i++;
            }
        }

        /// <summary>
        /// Adds a default equation through the result and selects its row, which is taken to be the
        /// last one.
        /// </summary>
        private void NewEquationButtonClick(object sender, EventArgs e) {
            Result.AddEquation();
            equationsTableView.SetSelectedRows(new[] { equationsTableView.RowCount - 1 });
            equationsTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Deletes only the first selected equation; no row is selected again afterwards.
        /// </summary>
        private void DeleteEquationButtonClick(object sender, EventArgs e) {
            if (equationsTableView.RowCount < 1)
                return;
            var sel = equationsTableView.GetSelectedRows();
            if (sel.Length == 0) {
                MessageBox.Show("Please select a row.");
                return;
            }
            int r = sel[0];
            Result.DeleteEquation(r);
            equationsTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Adds a NaN-filled point at the end of the shown polygon. The cast yields null when no
        /// polygon is loaded, for example after the last one was deleted, and the method returns.
        /// The plot is not repainted here.
        /// </summary>
        private void AppendPointButtonClick(object sender, EventArgs e) {
            var table = (DataTable2)selectedPolygonTableView.TableModel;
            if (table == null)
                return;
            var row = table.NewRow();
            row["x"] = double.NaN;
            row["x err up"] = double.NaN;
            row["x err down"] = double.NaN;
            row["x"] = double.NaN;
            row["y"] = double.NaN;
            row["y err up"] = double.NaN;
            row["y err down"] = double.NaN;
            row["labels"] = "";
            table.AddRow(row);
            selectedPolygonTableView.Invalidate(true);
        }

        /// <summary>
        /// Inserts a NaN-filled point at the selected row's index, which pushes that row and all
        /// later rows down by one.
        /// </summary>
        private void InsertPointButtonClick(object sender, EventArgs e) {
            var sel = selectedPolygonTableView.GetSelectedRows();
            if (sel.Length != 1) {
                MessageBox.Show("Please select exactl one row.");
                return;
            }
            int index = sel[0];
            var table = (DataTable2)selectedPolygonTableView.TableModel;
            var row = table.NewRow();
            row["x"] = double.NaN;
            row["x err up"] = double.NaN;
            row["x err down"] = double.NaN;
            row["x"] = double.NaN;
            row["y"] = double.NaN;
            row["y err up"] = double.NaN;
            row["y err down"] = double.NaN;
            row["labels"] = "";
            table.InsertRow(index,row);
            selectedPolygonTableView.Invalidate(true);
        }

        /// <summary>
        /// Edits one point through a dialog. Values are read by column name but written back by
        /// column position, so the table columns must be ordered x, y, x err up, x err down, y err
        /// up, y err down, labels. The casts require cells to hold doubles and a string.
        /// </summary>
        private void EditPointButtonClick(object sender, EventArgs e) {
            var sel = selectedPolygonTableView.GetSelectedRows();
            if (sel.Length != 1) {
                MessageBox.Show("Please select exactl one row.");
                return;
            }
            int index = sel[0];
            var table = (DataTable2)selectedPolygonTableView.TableModel;
            var row = table.Rows[index];
            double x = (double)row["x"];
            double xErrUp = (double)row["x err up"];
            double xErrDown = (double)row["x err down"];
            double y = (double)row["y"];
            double yErrUp = (double)row["y err up"];
            double yErrDown = (double)row["y err down"];
            string label = (string) row["labels"];
            var form = new PolygonPointPropertiesForm(x, y, xErrUp, xErrDown, yErrUp, yErrDown, label);
            if (form.ShowDialog() == DialogResult.OK) {
                // Positions 0 to 6 must match the column order above; if that order changes, these
                // writes land in the wrong cells.
                table.SetEntry(index,0,form.X);
                table.SetEntry(index, 1, form.Y);
                table.SetEntry(index, 2, form.XErrUp);
                table.SetEntry(index, 3, form.XErrDown);
                table.SetEntry(index, 4, form.YErrUp);
                table.SetEntry(index, 5, form.YErrDown);
                table.SetEntry(index, 6, form.Label);
            }
            // Views repaint whether or not the dialog was confirmed.
            selectedPolygonTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Removes every selected point in one call, then repaints so the plot stops showing them.
        /// </summary>
        private void DeleteSelectedPointsButtonClick(object sender, EventArgs e) {
            if (selectedPolygonTableView.RowCount < 1)
                return;
            var sel = selectedPolygonTableView.GetSelectedRows();
            if (sel.Length < 1) {
                MessageBox.Show("Please select some rows.");
                return;
            }
            var table = (DataTable2) selectedPolygonTableView.TableModel;
            table.RemoveRows(sel);
            selectedPolygonTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Deletes the first selected polygon. If rows remain, the first one becomes selected;
        /// otherwise the lower view and the name label are cleared.
        /// </summary>
        private void DeleteButtonClick(object sender, EventArgs e) {
            if (polygonSummaryTableView.RowCount < 1)
                return;
            var sel = polygonSummaryTableView.GetSelectedRows();
            if (sel.Length == 0) {
                MessageBox.Show("Please select a row.");
                return;
            }
            int r = sel[0];
            Result.DeletePolygon(r);
            if (polygonSummaryTableView.RowCount > 0) {
                // new int[1] is {0}, so the selection moves to the first remaining polygon.
                polygonSummaryTableView.SetSelectedRows(new int[1]);
            } else {
                // With no polygon left, the point view is unbound, and append then returns early
                // on the null model.
                selectedPolygonTableView.TableModel = null;
                polygonNameLabel.Text = "";
                selectedPolygonTableView.Invalidate(true);
            }
            polygonSummaryTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Opens the style dialog with the current values of the selected polygon. Every cast must
        /// match the type stored in that summary column, and on OK all eleven values are written
        /// back.
        /// </summary>
        private void PolygonPropertiesButtonClick(object sender, EventArgs e) {
            var sel = polygonSummaryTableView.GetSelectedRows();
            if (sel.Length == 0) {
                MessageBox.Show("Please select a row.");
                return;
            }
            int r = sel[0];
            string name = (string)Result.polygonSummaryTable.GetEntry(r, Result.polygonNameIndex);
            Color lineColor = (Color) Result.polygonSummaryTable.GetEntry(r, Result.polygonLineColorIndex);
            int lineWidth = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonLineWidthIndex);
            int lineStyle = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonLineStyleIndex);
            Color symbolColor = (Color)Result.polygonSummaryTable.GetEntry(r, Result.polygonSymbolColorIndex);
            int symbolType = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonSymbolTypeIndex);
            int symbolSize = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonSymbolSizeIndex);
            bool horizErr = (bool) Result.polygonSummaryTable.GetEntry(r, Result.polygonHorizErrIndex);
            bool vertErr = (bool)Result.polygonSummaryTable.GetEntry(r,Result.polygonVertErrIndex);
            int errWidth = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonErrLineWidthIndex);
            int errSize = (int) Result.polygonSummaryTable.GetEntry(r, Result.polygonErrSizeIndex);
            var form = new PolygonPropertiesForm(name, lineColor, lineWidth, lineStyle, symbolColor, symbolType, symbolSize, horizErr, vertErr, errWidth, errSize);
            if (form.ShowDialog()==DialogResult.OK) {
                Result.polygonSummaryTable.SetEntry(r, Result.polygonNameIndex,form.PolygonName);
                // Keeping polygonNames in sync with the summary table lets renamed polygons block
                // their new names from being reused by GetNextAvailablePolygonName.
                Result.polygonNames[r] = form.PolygonName;
                Result.polygonSummaryTable.SetEntry(r, Result.polygonLineColorIndex, form.LineColor);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonLineWidthIndex, form.LineWidth);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonLineStyleIndex,form.LineStyle);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonSymbolColorIndex,form.SymbolColor);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonSymbolTypeIndex, form.SymbolTypeInd);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonSymbolSizeIndex, form.SymbolSize);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonHorizErrIndex, form.HorizErr);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonVertErrIndex, form.VertErr);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonErrLineWidthIndex, form.ErrorBarLineWidth);
                Result.polygonSummaryTable.SetEntry(r, Result.polygonErrSizeIndex, form.ErrorBarSize);
                polygonNameLabel.Text = form.PolygonName;
            }
            polygonSummaryTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary>
        /// Edits one equation. The text from the form is parsed as a function of "x". On success
        /// the text becomes the row's name and the function is stored; on failure the parser's
        /// message is shown and the old function and name are kept.
        /// </summary>
        private void EquationPropertiesButtonClick(object sender, EventArgs e) {
            var sel = equationsTableView.GetSelectedRows();
            if (sel.Length == 0) {
                MessageBox.Show("Please select a row.");
                return;
            }
            int r = sel[0];
            string name = (string)Result.equationsTable.GetEntry(r, Result.equationNameIndex);
            Color lineColor = (Color)Result.equationsTable.GetEntry(r, Result.equationColorIndex);
            int lineWidth = (int)Result.equationsTable.GetEntry(r, Result.equationWidthIndex);
            int lineStyle = (int)Result.equationsTable.GetEntry(r, Result.equationStyleIndex);
            double minX = (double)Result.equationsTable.GetEntry(r, Result.equationMinXIndex);
            double maxX = (double)Result.equationsTable.GetEntry(r, Result.equationMaxXIndex);
            bool inv = (bool)Result.equationsTable.GetEntry(r, Result.equationInverseIndex);
            var form = new EquationPropertiesForm(name, lineColor, lineWidth, lineStyle, minX, maxX, inv, true);
            if (form.ShowDialog() == DialogResult.OK) {
                string equation = form.Equation;
                string err;
                var f = Function.CreateFromString(equation, "x", out err);
                // A null error string is the only sign of a successful parse.
                if (err == null) {
                    Result.equationsTable.SetEntry(r, Result.equationNameIndex, equation);
                    Result.SetEquation(f, r);
                } else {
                    MessageBox.Show(err);
                }
                // Style and range values are saved even when the equation text failed to parse.
                Result.equationsTable.SetEntry(r, Result.equationColorIndex, form.LineColor);
                Result.equationsTable.SetEntry(r, Result.equationWidthIndex, form.LineWidth);
                Result.equationsTable.SetEntry(r, Result.equationStyleIndex, form.LineStyle);
                Result.equationsTable.SetEntry(r, Result.equationMinXIndex, form.MinX);
                Result.equationsTable.SetEntry(r, Result.equationMaxXIndex, form.MaxX);
                Result.equationsTable.SetEntry(r, Result.equationInverseIndex, form.Inverse);
            }
            equationsTableView.Invalidate(true);
            ScatterPlot.Invalidate(true);
        }

        /// <summary> 
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing) {
            // The components container is created in InitializeComponent and is released only on
            // explicit disposal, not during finalization.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Code généré par le Concepteur de composants

        /// <summary> 
        /// Méthode requise pour la prise en charge du concepteur - ne modifiez pas 
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ScatterPlotLinesControl));
            this.tabControl2 = new System.Windows.Forms.TabControl();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.equationsTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.newEquationButton = new System.Windows.Forms.ToolStripButton();
            this.deleteEquationButton = new System.Windows.Forms.ToolStripButton();
            this.equationPropertiesButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage5 = new System.Windows.Forms.TabPage();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.polygonSummaryTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.fromMatrixButton = new System.Windows.Forms.ToolStripButton();
            this.loadFromFileButton = new System.Windows.Forms.ToolStripButton();
            this.fromClipboardButton = new System.Windows.Forms.ToolStripButton();
            this.deleteButton = new System.Windows.Forms.ToolStripButton();
            this.polygonPropertiesButton = new System.Windows.Forms.ToolStripButton();
            this.selectedPolygonTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip6 = new System.Windows.Forms.ToolStrip();
            this.appendPointButton = new System.Windows.Forms.ToolStripButton();
            this.insertPointButton = new System.Windows.Forms.ToolStripButton();
            this.editPointButton = new System.Windows.Forms.ToolStripButton();
            this.deleteSelectedPointsButton = new System.Windows.Forms.ToolStripButton();
            this.polygonNameLabel = new System.Windows.Forms.ToolStripLabel();
            this.tabControl2.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.tabPage5.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.toolStrip6.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControl2
            // 
            this.tabControl2.Controls.Add(this.tabPage4);
            this.tabControl2.Controls.Add(this.tabPage5);
            this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl2.Location = new System.Drawing.Point(0, 0);
            this.tabControl2.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl2.Name = "tabControl2";
            this.tabControl2.Padding = new System.Drawing.Point(0, 0);
            this.tabControl2.SelectedIndex = 0;
            this.tabControl2.Size = new System.Drawing.Size(472, 576);
            this.tabControl2.TabIndex = 1;
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.equationsTableView);
            this.tabPage4.Controls.Add(this.toolStrip4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(464, 550);
            this.tabPage4.TabIndex = 0;
            this.tabPage4.Text = "Equations";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // equationsTableView
            // 
            this.equationsTableView.ColumnFooterHeight = 0;
            this.equationsTableView.ColumnHeaderHeight = 26;
            this.equationsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.equationsTableView.HasHelp = true;
            this.equationsTableView.HasShowInPerseus = false;
            this.equationsTableView.Location = new System.Drawing.Point(0, 25);
            this.equationsTableView.MultiSelect = true;
            this.equationsTableView.Name = "equationsTableView";
            this.equationsTableView.RowFooterWidth = 0;
            this.equationsTableView.RowHeaderWidth = 0;
            this.equationsTableView.Size = new System.Drawing.Size(464, 525);
            this.equationsTableView.Sortable = true;
            this.equationsTableView.TabIndex = 2;
            this.equationsTableView.TableModel = null;
            this.equationsTableView.VisibleX = 0;
            this.equationsTableView.VisibleY = 0;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newEquationButton,
            this.deleteEquationButton,
            this.equationPropertiesButton});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(464, 25);
            this.toolStrip4.TabIndex = 0;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // newEquationButton
            // 
            this.newEquationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.newEquationButton.Image = ((System.Drawing.Image)(resources.GetObject("newEquationButton.Image")));
            this.newEquationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.newEquationButton.Name = "newEquationButton";
            this.newEquationButton.Size = new System.Drawing.Size(23, 22);
            this.newEquationButton.Text = "New equation";
            this.newEquationButton.Click += new System.EventHandler(this.NewEquationButtonClick);
            // 
            // deleteEquationButton
            // 
            this.deleteEquationButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteEquationButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteEquationButton.Image")));
            this.deleteEquationButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteEquationButton.Name = "deleteEquationButton";
            this.deleteEquationButton.Size = new System.Drawing.Size(23, 22);
            this.deleteEquationButton.Text = "Delete equation";
            this.deleteEquationButton.Click += new System.EventHandler(this.DeleteEquationButtonClick);
            // 
            // equationPropertiesButton
            // 
            this.equationPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.equationPropertiesButton.Image = ((System.Drawing.Image)(resources.GetObject("equationPropertiesButton.Image")));
            this.equationPropertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.equationPropertiesButton.Name = "equationPropertiesButton";
            this.equationPropertiesButton.Size = new System.Drawing.Size(23, 22);
            this.equationPropertiesButton.Text = "Properties";
            this.equationPropertiesButton.Click += new System.EventHandler(this.EquationPropertiesButtonClick);
            // 
            // tabPage5
            // 
            this.tabPage5.Controls.Add(this.splitContainer2);
            this.tabPage5.Location = new System.Drawing.Point(4, 22);
            this.tabPage5.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage5.Name = "tabPage5";
            this.tabPage5.Size = new System.Drawing.Size(464, 550);
            this.tabPage5.TabIndex = 1;
            this.tabPage5.Text = "Polygons";
            this.tabPage5.UseVisualStyleBackColor = true;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.polygonSummaryTableView);
            this.splitContainer2.Panel1.Controls.Add(this.toolStrip5);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.selectedPolygonTableView);
            this.splitContainer2.Panel2.Controls.Add(this.toolStrip6);
            this.splitContainer2.Size = new System.Drawing.Size(464, 550);
            this.splitContainer2.SplitterDistance = 241;
            this.splitContainer2.TabIndex = 0;
            // 
            // polygonSummaryTableView
            // 
            this.polygonSummaryTableView.ColumnFooterHeight = 0;
            this.polygonSummaryTableView.ColumnHeaderHeight = 35;
            this.polygonSummaryTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.polygonSummaryTableView.HasHelp = true;
            this.polygonSummaryTableView.HasShowInPerseus = false;
            this.polygonSummaryTableView.Location = new System.Drawing.Point(0, 25);
            this.polygonSummaryTableView.MultiSelect = true;
            this.polygonSummaryTableView.Name = "polygonSummaryTableView";
            this.polygonSummaryTableView.RowFooterWidth = 0;
            this.polygonSummaryTableView.RowHeaderWidth = 0;
            this.polygonSummaryTableView.Size = new System.Drawing.Size(464, 216);
            this.polygonSummaryTableView.Sortable = true;
            this.polygonSummaryTableView.TabIndex = 2;
            this.polygonSummaryTableView.TableModel = null;
            this.polygonSummaryTableView.VisibleX = 0;
            this.polygonSummaryTableView.VisibleY = 0;
            // 
            // toolStrip5
            // 
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fromMatrixButton,
            this.loadFromFileButton,
            this.fromClipboardButton,
            this.deleteButton,
            this.polygonPropertiesButton});
            this.toolStrip5.Location = new System.Drawing.Point(0, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Size = new System.Drawing.Size(464, 25);
            this.toolStrip5.TabIndex = 0;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // fromMatrixButton
            // 
            this.fromMatrixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fromMatrixButton.Image = ((System.Drawing.Image)(resources.GetObject("fromMatrixButton.Image")));
            this.fromMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fromMatrixButton.Name = "fromMatrixButton";
            this.fromMatrixButton.Size = new System.Drawing.Size(23, 22);
            this.fromMatrixButton.Text = "New polygon from matrix";
            this.fromMatrixButton.Click += new System.EventHandler(this.FromMatrixButtonClick);
            // 
            // loadFromFileButton
            // 
            this.loadFromFileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.loadFromFileButton.Image = ((System.Drawing.Image)(resources.GetObject("loadFromFileButton.Image")));
            this.loadFromFileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.loadFromFileButton.Name = "loadFromFileButton";
            this.loadFromFileButton.Size = new System.Drawing.Size(23, 22);
            this.loadFromFileButton.Text = "Load polygon from file";
            this.loadFromFileButton.Click += new System.EventHandler(this.LoadFromFileButtonClick);
            // 
            // fromClipboardButton
            // 
            this.fromClipboardButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fromClipboardButton.Image = ((System.Drawing.Image)(resources.GetObject("fromClipboardButton.Image")));
            this.fromClipboardButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fromClipboardButton.Name = "fromClipboardButton";
            this.fromClipboardButton.Size = new System.Drawing.Size(23, 22);
            this.fromClipboardButton.Text = "Get polygon from clipboard";
            this.fromClipboardButton.Click += new System.EventHandler(this.FromClipboardButtonClick);
            // 
            // deleteButton
            // 
            this.deleteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteButton.Image")));
            this.deleteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteButton.Name = "deleteButton";
            this.deleteButton.Size = new System.Drawing.Size(23, 22);
            this.deleteButton.Text = "Delete polygon";
            this.deleteButton.Click += new System.EventHandler(this.DeleteButtonClick);
            // 
            // polygonPropertiesButton
            // 
            this.polygonPropertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.polygonPropertiesButton.Image = ((System.Drawing.Image)(resources.GetObject("polygonPropertiesButton.Image")));
            this.polygonPropertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.polygonPropertiesButton.Name = "polygonPropertiesButton";
            this.polygonPropertiesButton.Size = new System.Drawing.Size(23, 22);
            this.polygonPropertiesButton.Text = "Properties";
            this.polygonPropertiesButton.Click += new System.EventHandler(this.PolygonPropertiesButtonClick);
            // 
            // selectedPolygonTableView
            // 
            this.selectedPolygonTableView.ColumnFooterHeight = 0;
            this.selectedPolygonTableView.ColumnHeaderHeight = 26;
            this.selectedPolygonTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.selectedPolygonTableView.HasHelp = true;
            this.selectedPolygonTableView.HasShowInPerseus = false;
            this.selectedPolygonTableView.Location = new System.Drawing.Point(0, 25);
            this.selectedPolygonTableView.MultiSelect = true;
            this.selectedPolygonTableView.Name = "selectedPolygonTableView";
            this.selectedPolygonTableView.RowFooterWidth = 0;
            this.selectedPolygonTableView.RowHeaderWidth = 40;
            this.selectedPolygonTableView.Size = new System.Drawing.Size(464, 280);
            this.selectedPolygonTableView.Sortable = true;
            this.selectedPolygonTableView.TabIndex = 1;
            this.selectedPolygonTableView.TableModel = null;
            this.selectedPolygonTableView.VisibleX = 0;
            this.selectedPolygonTableView.VisibleY = 0;
            // 
            // toolStrip6
            // 
            this.toolStrip6.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.appendPointButton,
            this.insertPointButton,
            this.editPointButton,
            this.deleteSelectedPointsButton,
            this.polygonNameLabel});
            this.toolStrip6.Location = new System.Drawing.Point(0, 0);
            this.toolStrip6.Name = "toolStrip6";
            this.toolStrip6.Size = new System.Drawing.Size(464, 25);
            this.toolStrip6.TabIndex = 0;
            this.toolStrip6.Text = "toolStrip6";
            // 
            // appendPointButton
            // 
            this.appendPointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.appendPointButton.Image = ((System.Drawing.Image)(resources.GetObject("appendPointButton.Image")));
            this.appendPointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.appendPointButton.Name = "appendPointButton";
            this.appendPointButton.Size = new System.Drawing.Size(23, 22);
            this.appendPointButton.Text = "Append point";
            this.appendPointButton.Click += new System.EventHandler(this.AppendPointButtonClick);
            // 
            // insertPointButton
            // 
            this.insertPointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.insertPointButton.Image = ((System.Drawing.Image)(resources.GetObject("insertPointButton.Image")));
            this.insertPointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.insertPointButton.Name = "insertPointButton";
            this.insertPointButton.Size = new System.Drawing.Size(23, 22);
            this.insertPointButton.Text = "Insert point";
            this.insertPointButton.Click += new System.EventHandler(this.InsertPointButtonClick);
            // 
            // editPointButton
            // 
            this.editPointButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.editPointButton.Image = ((System.Drawing.Image)(resources.GetObject("editPointButton.Image")));
            this.editPointButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.editPointButton.Name = "editPointButton";
            this.editPointButton.Size = new System.Drawing.Size(23, 22);
            this.editPointButton.Text = "Edit point";
            this.editPointButton.Click += new System.EventHandler(this.EditPointButtonClick);
            // 
            // deleteSelectedPointsButton
            // 
            this.deleteSelectedPointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.deleteSelectedPointsButton.Image = ((System.Drawing.Image)(resources.GetObject("deleteSelectedPointsButton.Image")));
            this.deleteSelectedPointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.deleteSelectedPointsButton.Name = "deleteSelectedPointsButton";
            this.deleteSelectedPointsButton.Size = new System.Drawing.Size(23, 22);
            this.deleteSelectedPointsButton.Text = "Delete selected points";
            this.deleteSelectedPointsButton.Click += new System.EventHandler(this.DeleteSelectedPointsButtonClick);
            // 
            // polygonNameLabel
            // 
            this.polygonNameLabel.Name = "polygonNameLabel";
            this.polygonNameLabel.Size = new System.Drawing.Size(0, 22);
            // 
            // ScatterPlotLinesControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl2);
            this.Name = "ScatterPlotLinesControl";
            this.Size = new System.Drawing.Size(472, 576);
            this.tabControl2.ResumeLayout(false);
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.tabPage5.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel1.PerformLayout();
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.toolStrip6.ResumeLayout(false);
            this.toolStrip6.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
