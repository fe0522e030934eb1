/*
 * Registers the scatter plot as an analysis of a matrix. The descriptive properties are fixed
 * values. One parameter chooses whether columns or rows are plotted against each other.
 * AnalyzeData checks that the matrix has what that mode needs and wraps it in a ScatterPlotResult,
 * or sets processInfo.ErrString and returns null.
 */
using System.Drawing;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// Plots the columns of a matrix against each other, its rows being the points, or its rows
    /// against each other, its expression columns being the points. Which two axes are shown
    /// is chosen in the plot.
    /// </summary>
    public class ScatterPlotAnalysis : IMatrixAnalysis
    {
        public string Name
        {
            get { return "Scatter plot"; }
        }

        public string Heading
        {
            get { return "Visualization"; }
        }

        public string Description
        {
            get { return "Plots two columns (or two rows) of the matrix against each other, with correlations, equations and polygons."; }
        }

        public bool IsActive
        {
            get { return true; }
        }

        public bool HasButton
        {
            get { return false; }
        }

        public float DisplayRank
        {
            get { return 0; }
        }

        public Bitmap DisplayImage
        {
            get { return null; }
        }

        public string Url
        {
            get { return null; }
        }

        public int GetMaxThreads(Parameters parameters)
        {
            // The analysis always runs on one thread, whatever the parameters are.
            return 1;
        }

        public Parameters GetParameters(IMatrixData data, ref string errString)
        {
            // Value 0 makes columns the default. The order of Values matters because AnalyzeData
            // treats choice 1 as row mode.
            return new Parameters(new SingleChoiceParam("Plot")
            {
                Values = new[] {"Columns against each other", "Rows against each other"},
                Value = 0,
                Help = "Columns: every row of the matrix is a point. Rows: every expression column is a point."
            });
        }

        public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo)
        {
            bool rows = param.GetSingleChoiceParam("Plot").Value == 1;
            // Column mode needs at least one expression, numeric or multi-numeric column to use as
            // an axis. For example, a matrix with only text columns is rejected.
            if (!rows && data.ExpressionColumnCount + data.NumericColumnCount + data.MultiNumericColumnCount == 0)
            {
                processInfo.ErrString = "The matrix has no expression, numeric or multi-numeric column to plot.";
                return null;
            }
            // Row mode needs expression columns to serve as points, and at least one expression
            // row or numeric row to serve as an axis.
            if (rows && (data.ExpressionColumnCount == 0 || data.RowCount + data.NumericRowCount == 0))
            {
                processInfo.ErrString = "Rows can only be plotted against each other in a matrix with expression columns and rows.";
                return null;
            }
            return new ScatterPlotResult(data, rows);
        }
    }
}
