/*
 * Validates a matrix for 3D plotting and hands it to ScatterPlot3DResult, which holds the data the
 * plot shows. No parameters are asked for and it runs on one thread. The only check is that at
 * least one column type usable as a coordinate is present.
 */
using System.Drawing;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Scatter3D
{
    /// <summary>
    /// Shows the rows of a matrix as points in 3D. The three coordinates come from expression,
    /// numeric or multi-numeric columns and the colour from an expression or numeric column, chosen
    /// in ScatterPlot3DControl's lists.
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
            // An empty parameter set; errString is left unchanged, so choosing parameters never
            // fails.
            return new Parameters();
        }

        public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo)
        {
            // n adds up every column kind that can give a coordinate. For example, 0 expression, 2
            // numeric and 0 multi-numeric columns give n = 2 and are accepted; only n = 0 is
            // refused.
            int n = data.ExpressionColumnCount + data.NumericColumnCount + data.MultiNumericColumnCount;
            if (n == 0)
            {
                processInfo.ErrString = "The matrix has no expression, numeric or multi-numeric column to plot.";
                // The error text in processInfo and a null result tell the caller that no plot is
                // made.
                return null;
            }
            return new ScatterPlot3DResult(data);
        }
    }
}
