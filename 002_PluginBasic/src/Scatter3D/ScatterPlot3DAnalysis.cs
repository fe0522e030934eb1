using System.Drawing;
using BaseLib.Param;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Scatter3D
{
    /// <summary>
    /// Shows the rows of a matrix as points in 3D. The three coordinates come from expression,
    /// numeric or multi-numeric columns and the colour from an expression or numeric column, in
    /// the order of ScatterPlot3DControl's lists. The choices made here are where the view starts;
    /// its lists change them afterwards.
    /// </summary>
    public class ScatterPlot3DAnalysis : IMatrixAnalysis
    {
        public string Name
        {
            get { return "3D scatter plot"; }
        }

        public string Heading
        {
            get { return "Visualization"; }
        }

        public string Description
        {
            get { return "Plots the rows as points whose x, y and z coordinates are three chosen columns, optionally coloured by a fourth."; }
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
            return 1;
        }

        public Parameters GetParameters(IMatrixData data, ref string errString)
        {
            string[] axisItems = ArrayUtils.Concat(ArrayUtils.Concat(data.ExpressionColumnNames, data.NumericColumnNames),
                data.MultiNumericColumnNames);
            string[] colorItems = ArrayUtils.Concat(ArrayUtils.Concat(new[] {"None"}, data.ExpressionColumnNames),
                data.NumericColumnNames);
            int n = axisItems.Length;
            // With fewer than three columns, Z reuses Y's column. For example, two columns give
            // X=0, Y=1, Z=1, and one column gives all three 0.
            int y = n > 1 ? 1 : 0;
            return new Parameters(new SingleChoiceParam("X") {Values = axisItems, Value = 0},
                new SingleChoiceParam("Y") {Values = axisItems, Value = y},
                new SingleChoiceParam("Z") {Values = axisItems, Value = n > 2 ? 2 : y},
                new SingleChoiceParam("Color") {Values = colorItems, Value = 0});
        }

        public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo)
        {
            int n = data.ExpressionColumnCount + data.NumericColumnCount + data.MultiNumericColumnCount;
            if (n == 0)
            {
                processInfo.ErrString = "The matrix has no expression, numeric or multi-numeric column to plot.";
                return null;
            }
            int x = param.GetSingleChoiceParam("X").Value;
            int y = param.GetSingleChoiceParam("Y").Value;
            int z = param.GetSingleChoiceParam("Z").Value;
            int color = param.GetSingleChoiceParam("Color").Value;
            if (x < 0 || x >= n || y < 0 || y >= n || z < 0 || z >= n)
            {
                processInfo.ErrString = "Please choose a column for each of the three axes.";
                return null;
            }
            if (color < 0 || color > data.ExpressionColumnCount + data.NumericColumnCount)
            {
                color = 0;
            }
            return new ScatterPlot3DResult(data, x, y, z, color);
        }
    }
}
