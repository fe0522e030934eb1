using System;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;
using PerseusPluginLib.Utils;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// The scatter plot of a ScatterPlotResult: the plot on the left; on the right the data view
    /// (axes, colours, labels, and the points, categories and correlations tables) above the
    /// equations and polygons. A selection in the plot is shown in the points table and the other
    /// way round.
    /// </summary>
    public class ScatterPlotControl : UserControl
    {
        internal readonly ScatterPlotResult result;
        internal readonly Action<IData> createNewMatrix;
        /// <summary>
        /// The names the points are labelled with: row names when the points are rows, column
        /// names when they are columns.
        /// </summary>
        internal readonly INameInfo nameInfo;
        /// <summary>
        /// Called with the index of the chosen label source; set by the data view.
        /// </summary>
        internal Action<int> labelTypeChange;
        private readonly ScatterPlotView scatterPlot;
        private readonly ScatterPlotDataView dataView;
        private readonly ScatterPlotLinesControl linesControl;

        public ScatterPlotControl(ScatterPlotResult result, Action<IData> createNewMatrix)
        {
            this.result = result;
            this.createNewMatrix = createNewMatrix;
            nameInfo = result.rows ? (INameInfo)new ColumnNameInfo(result.mdata) : new RowNameInfo(result.mdata);
            scatterPlot = new ScatterPlotView {Dock = DockStyle.Fill};
            dataView = new ScatterPlotDataView();
            linesControl = new ScatterPlotLinesControl {Dock = DockStyle.Fill};
            var rightSplit = new SplitContainer {Dock = DockStyle.Fill, Orientation = Orientation.Horizontal};
            rightSplit.Panel1.Controls.Add(new ElementHost {Dock = DockStyle.Fill, Child = dataView});
            rightSplit.Panel2.Controls.Add(linesControl);
            var split = new SplitContainer {Dock = DockStyle.Fill};
            split.Panel1.Controls.Add(scatterPlot);
            split.Panel2.Controls.Add(rightSplit);
            Size = new System.Drawing.Size(1200, 800);
            Controls.Add(split);
            split.SplitterDistance = 700;
            rightSplit.SplitterDistance = 520;
            // The data view reads the result and the plot through this control, and its Init
            // chooses the first two axes.
            dataView.ScatterPlotControl = this;
            dataView.Init();
            scatterPlot.Init(result, dataView);
            linesControl.ScatterPlotControl = this;
            linesControl.Init();
            string[] labelSources = nameInfo.GetNameSelection();
            dataView.SetLabelOptions(labelSources, LabelTypeChange);
            // SetLabelOptions chooses the first source before it takes the callback up.
            if (labelSources.Length > 0)
            {
                LabelTypeChange(0);
            }
            scatterPlot.SelectionChanged += (sender, e) => dataView.SetSelectedRowsAndMove(scatterPlot.Selection);
        }

        public ScatterPlotView ScatterPlot
        {
            get { return scatterPlot; }
        }

        /// <summary>
        /// The labels are taken from source index, whole or up to their first ';' as the data
        /// view's edit mode says.
        /// </summary>
        private void LabelTypeChange(int index)
        {
            var rowNames = nameInfo as RowNameInfo;
            if (rowNames != null)
            {
                rowNames.CutNames = dataView.CutLabels;
            }
            var columnNames = nameInfo as ColumnNameInfo;
            if (columnNames != null)
            {
                columnNames.CutNames = dataView.CutLabels;
            }
            dataView.UpdateLabels(index);
        }
    }
}
