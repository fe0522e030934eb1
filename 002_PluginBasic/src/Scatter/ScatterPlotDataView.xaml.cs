/*
 * Drives a scatter plot from a WPF panel. Combo boxes choose which result columns feed the X, Y
 * and color values, and toggle buttons switch ranking and bold labels. A text box sets label size,
 * and combo boxes set label trimming and the label source. A WinForms data control sits in the
 * lower panel and shares the same ScatterPlotControl, which must be assigned through the
 * ScatterPlotControl property before Init runs, because Init reads the result's column names. Each
 * selection handler writes values into the ScatterPlotView reached through that control and then
 * rebuilds or repaints it; X and Y changes also refresh the correlation table.
 */
namespace PluginBasic.Scatter
{
    using BaseLib.Util;
    using BaseLib.Wpf;
    using PluginBasic.Properties;
    using System;
    using System.Drawing;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media;

    public partial class ScatterPlotDataView : UserControl
    {
        /// <summary>
        /// Backing field of the ScatterPlotControl property; assigning it directly skips handing
        /// the control to the data control below.
        /// </summary>
        public ScatterPlotControl scatterPlotControl;
        private readonly ScatterPlotDataControl scatterPlotDataControl;

        public ScatterPlotDataView()
        {
            this.InitializeComponent();
            // The data control starts with no ScatterPlotControl and gets one only when the
            // property setter runs.
            this.scatterPlotDataControl = new ScatterPlotDataControl
            {
                Dock = System.Windows.Forms.DockStyle.Fill,
                Location = new System.Drawing.Point(0, 0),
                Name = "scatterPlotDataControl1",
                ScatterPlotControl = null,
                Size = new System.Drawing.Size(0x221, 510),
                TabIndex = 0
            };
            this.XRankButton.Content = new System.Windows.Controls.Image { Source = WpfUtils.LoadBitmap(PluginBasic.Properties.Resources.arrow_up_green) };
            this.YRankButton.Content = new System.Windows.Controls.Image { Source = WpfUtils.LoadBitmap(PluginBasic.Properties.Resources.arrow_up_green) };
            this.ColorButton.Content = new System.Windows.Controls.Image { Source = WpfUtils.LoadBitmap(PluginBasic.Properties.Resources.colorzc) };
            this.BoldButton.Content = new System.Windows.Controls.Image { Source = WpfUtils.LoadBitmap(PluginBasic.Properties.Resources.boldButton_Image) };
            // The WinForms data control is placed as the child of LowerPanel, filling it.
            this.LowerPanel.Child = this.scatterPlotDataControl;
            this.LabelEditComboBox.Items.Add("Complete");
            this.LabelEditComboBox.Items.Add("Up to ';'");
            // Index 1 ("Up to ';'") is the default, so CutLabels starts out true. Setting it
            // raises LabelEditComboBox_OnSelectionChanged before any ScatterPlotControl exists,
            // which its null check turns into a no-op.
            this.LabelEditComboBox.SelectedIndex = 1;
        }

        /// <summary>
        /// Sets the name column on the shared nameInfo and pushes the resulting row names to the
        /// plot. Any missing piece (result, matrix data, nameInfo) makes the call do nothing;
        /// ScatterPlot is rechecked only before SetLabels.
        /// </summary>
        internal void UpdateLabels(int index)
        {
            if (Result != null)
            {
                if (Result.mdata != null)
                {
                    if (ScatterPlotControl.nameInfo != null)
                    {
                        ScatterPlotControl.nameInfo.NameColumnIndex = index;
                        if (ScatterPlot != null)
                        {
                            ScatterPlot.SetLabels(ScatterPlotControl.nameInfo.GetRowNames());
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The setter also gives the data control this control and a back-reference to this panel,
        /// so both halves work on the same result.
        /// </summary>
        public ScatterPlotControl ScatterPlotControl
        {
            get { return this.scatterPlotControl; }
            set
            {
                this.scatterPlotControl = value;
                this.scatterPlotDataControl.ScatterPlotControl = value;
                this.scatterPlotDataControl.ScatterPlotDataPanel = this;
            }
        }

        public BaseLib.Forms.Colors.ColorsForm ColorsForm => this.scatterPlotDataControl.colorsForm;

        /// <summary>
        /// A null (indeterminate) IsChecked counts as not ranked, as does false.
        /// </summary>
        private bool RankX
        {
            get
            {
                bool? isChecked = this.XRankButton.IsChecked;
                return (isChecked.GetValueOrDefault() == true) && isChecked.HasValue;
            }
        }

        private bool RankY
        {
            get
            {
                bool? isChecked = this.YRankButton.IsChecked;
                return (isChecked.GetValueOrDefault() == true) && isChecked.HasValue;
            }
        }

        /// <summary>
        /// Null until a ScatterPlotControl has been assigned.
        /// </summary>
        private ScatterPlotView ScatterPlot
        {
            get
            {
                if (this.ScatterPlotControl != null)
                {
                    return this.ScatterPlotControl.ScatterPlot;
                }

                return null;
            }
        }

        /// <summary>
        /// Fills the three axis boxes from the result. Items are never cleared, so a second call
        /// appends duplicates.
        /// </summary>
        public void Init()
        {
            foreach (string str in this.Result.colNames)
            {
                this.XBox.Items.Add(str);
                this.YBox.Items.Add(str);
            }

            string[] colNames;
            // The color list begins with a "<Color>" placeholder at index 0, followed by
            // expression then numeric names taken from rows or columns depending on Result.rows.
            if (this.Result.rows)
            {
                colNames = ArrayUtils.Concat<string>(ArrayUtils.Concat<string>(new string[] { "<Color>" }, this.Result.GetExpressionRowNames()), this.Result.mdata.NumericRowNames);
                foreach (string str in colNames)
                {
                    this.ColorBox.Items.Add(str);
                }
            }
            else
            {
                colNames = ArrayUtils.Concat<string>(ArrayUtils.Concat<string>(new string[] { "<Color>" }, this.Result.mdata.ExpressionColumnNames), this.Result.mdata.NumericColumnNames);
                foreach (string str in colNames)
                {
                    this.ColorBox.Items.Add(str);
                }
            }

            // X takes the first column and Y the second when there are at least two; with a single
            // column both use index 0. Setting SelectedIndex raises the selection handlers, which
            // load the plot, so ScatterPlot must not be null here. The color box is left
            // unselected when X has no items.
            if (this.XBox.Items.Count > 0)
            {
                this.XBox.SelectedIndex = 0;
                this.YBox.SelectedIndex = (this.YBox.Items.Count > 1) ? 1 : 0;
                this.ColorBox.SelectedIndex = 0;
            }

            this.scatterPlotDataControl.Init();
        }

        internal ScatterPlotLabelMode LabelMode
        {
            get
            {
                // Maps indexes 0, 1 and 2 to None, Selected and All; any other index, including -1
                // when nothing is selected, throws.
                switch (this.ShowLabelsComboBox.SelectedIndex)
                {
                    case 0:

                        return ScatterPlotLabelMode.None;
                    case 1:

                        return ScatterPlotLabelMode.Selected;
                    case 2:

                        return ScatterPlotLabelMode.All;
                }

                throw new Exception("Never get here.");
            }
        }

        /// <summary>
        /// Both indexes are -1 when the box has no selection.
        /// </summary>
        internal int XIndex => this.XBox.SelectedIndex;

        internal int YIndex => this.YBox.SelectedIndex;

        private ScatterPlotResult Result
        {
            get
            {
                if (this.ScatterPlotControl != null)
                {
                    return this.ScatterPlotControl.result;
                }

                return null;
            }
        }

        /// <summary>
        /// Ranking is applied only to single-valued series; multi-valued ones pass through
        /// unchanged even when rank is true.
        /// </summary>
        private static ScatterPlotValues Rank(ScatterPlotValues x, bool rank)
        {
            if (rank)
            {
                if (!x.IsMulti)
                {
                    return x.Rank();
                }
            }

            return x;
        }

        public void SetSelectedRowsAndMove(int[] selection)
        {
            this.scatterPlotDataControl.SetSelectedRowsAndMove(selection);
        }

        /// <summary>
        /// Reloads the X column with the current rank setting and rebuilds the plot data. The
        /// correlation table view is then given Result.correlationsTable after
        /// UpdateCorrelationTable has run, and is repainted.
        /// </summary>
        private void XDataComboBoxSelectedIndexChanged()
        {
            int selectedIndex = this.XBox.SelectedIndex;
            this.ScatterPlot.XLabel = this.Result.GetNumColName(selectedIndex);
            this.ScatterPlot.XValues = Rank(this.Result.GetCol1(selectedIndex), this.RankX);
            this.ScatterPlot.InitScatterPlotData();
            this.scatterPlotDataControl.UpdateCorrelationTable();
            this.scatterPlotDataControl.CorrelationsTableView.TableModel = this.Result.correlationsTable;
            this.scatterPlotDataControl.CorrelationsTableView.Invalidate(true);
        }

        /// <summary>
        /// Same sequence as the X handler, applied to the Y axis and the Y rank button.
        /// </summary>
        private void YDataComboBoxSelectedIndexChanged()
        {
            int selectedIndex = this.YBox.SelectedIndex;
            this.ScatterPlot.YLabel = this.Result.GetNumColName(selectedIndex);
            this.ScatterPlot.YValues = Rank(this.Result.GetCol1(selectedIndex), this.RankY);
            this.ScatterPlot.InitScatterPlotData();
            this.scatterPlotDataControl.UpdateCorrelationTable();
            this.scatterPlotDataControl.CorrelationsTableView.TableModel = this.Result.correlationsTable;
            this.scatterPlotDataControl.CorrelationsTableView.Invalidate(true);
        }

        /// <summary>
        /// Index 0 is the "&lt;Color&gt;" placeholder and clears the color values, leaving
        /// ColorLabel as it was. Any other index is shifted down by one to skip the placeholder, so
        /// ColorBox index 3 reads result column 2.
        /// </summary>
        private void ColorDataComboBoxSelectedIndexChanged()
        {
            int selectedIndex = this.ColorBox.SelectedIndex;
            if (selectedIndex == 0)
            {
                this.ScatterPlot.ColorValues = null;
            }
            else
            {
                selectedIndex--;
                this.ScatterPlot.ColorLabel = this.Result.GetNumColName(selectedIndex);
                this.ScatterPlot.ColorValues = this.Result.GetCol1(selectedIndex);
            }

            this.ScatterPlot.InitScatterPlotData();
        }

        private void XBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.XDataComboBoxSelectedIndexChanged();
        }

        private void YBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.YDataComboBoxSelectedIndexChanged();
        }

        private void ColorBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            this.ColorDataComboBoxSelectedIndexChanged();
        }

        /// <summary>
        /// Re-runs the X handler so the current column is reloaded with ranking switched on or off.
        /// </summary>
        private void XRankButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.XDataComboBoxSelectedIndexChanged();
        }

        /// <summary>
        /// Re-runs the Y handler for the same reason, on the Y axis.
        /// </summary>
        private void YRankButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            this.YDataComboBoxSelectedIndexChanged();
        }

        private void ColorButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // Opens the color form owned by the data control as a modal dialog.
            this.ColorsForm.ShowDialog();
        }

        private void SelectionColorButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            // The dialog opens at the plot's current selection color.
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog
            {
                Color = this.ScatterPlot.SelectionColor
            };
            dialog.ShowDialog();
            // The dialog's result is not checked; whatever color it holds afterwards goes to the
            // button background, copied channel by channel into a WPF color, and to the plot.
            this.SelectionColorButton.Background = new SolidColorBrush(System.Windows.Media.Color.FromArgb(dialog.Color.A, dialog.Color.R, dialog.Color.G, dialog.Color.B));
            this.ScatterPlot.SelectionColor = dialog.Color;
            this.ScatterPlot.Invalidate(true);
            dialog.Dispose();
        }

        /// <summary>
        /// Only repaints; nothing is stored here, since LabelMode reads the combo box directly.
        /// </summary>
        private void ShowLabelsComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.ScatterPlot != null)
            {
                this.ScatterPlot.Invalidate(true);
            }
        }

        public System.Drawing.FontStyle LabelFontStyle
        {
            get
            {
                bool? isChecked = this.BoldButton.IsChecked;
                return ((isChecked.GetValueOrDefault() == true) && isChecked.HasValue) ? System.Drawing.FontStyle.Bold : System.Drawing.FontStyle.Regular;
            }
        }

        /// <summary>
        /// Text that parses as an integer is used as is; anything else falls back to 8. For example
        /// "12" gives 12, while "12.5" or "" give 8.
        /// </summary>
        public int LabelFontSize
        {
            get
            {
                int size;
                return int.TryParse(this.FontSizeTextBox.Text, out size) ? size : 8;
            }
        }

        /// <summary>
        /// True only when "Up to ';'" (index 1) is selected.
        /// </summary>
        public bool CutLabels => (this.LabelEditComboBox.SelectedIndex == 1);

        /// <summary>
        /// Shows the label type box, appends the given names and selects the first.
        /// ScatterPlotControl must already be set. The callback is stored last, so the selection
        /// change raised by setting index 0 finds no callback stored yet when none was set earlier.
        /// </summary>
        internal void SetLabelOptions(System.Collections.Generic.IEnumerable<string> names, Action<int> labelTypeChange)
        {
            this.LabelTypeComboBox.Visibility = System.Windows.Visibility.Visible;
            foreach (string str in names)
            {
                this.LabelTypeComboBox.Items.Add(str);
            }

            if (this.LabelTypeComboBox.Items.Count > 0)
            {
                this.LabelTypeComboBox.SelectedIndex = 0;
            }

            this.ScatterPlotControl.labelTypeChange = labelTypeChange;
        }

        private void FontSizeTextBox_OnTextChanged(object sender, System.Windows.Controls.TextChangedEventArgs e)
        {
            if (this.ScatterPlot != null)
            {
                this.ScatterPlot.Invalidate(true);
            }
        }

        private void BoldButton_OnClick(object sender, System.Windows.RoutedEventArgs e)
        {
            if (this.ScatterPlot != null)
            {
                this.ScatterPlot.Invalidate(true);
            }
        }

        /// <summary>
        /// Passes the chosen label type index to the stored callback, then repaints the plot.
        /// </summary>
        private void LabelTypeComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.ScatterPlotControl != null)
            {
                if (this.ScatterPlotControl.labelTypeChange != null)
                {
                    if (this.LabelTypeComboBox != null)
                    {
                        this.ScatterPlotControl.labelTypeChange(this.LabelTypeComboBox.SelectedIndex);
                        this.ScatterPlot.Invalidate(true);
                    }
                }
            }
        }

        /// <summary>
        /// Runs the same callback with the current label type index, then repaints, so labels
        /// follow the new trimming choice.
        /// </summary>
        private void LabelEditComboBox_OnSelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (this.ScatterPlotControl != null)
            {
                if (this.ScatterPlotControl.labelTypeChange != null)
                {
                    if (this.LabelTypeComboBox != null)
                    {
                        this.ScatterPlotControl.labelTypeChange(this.LabelTypeComboBox.SelectedIndex);
                        this.ScatterPlot.Invalidate(true);
                    }
                }
            }
        }
    }
}
