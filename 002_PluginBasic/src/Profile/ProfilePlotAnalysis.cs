using System.Drawing;
using System.Linq;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Profile
{
    /// <summary>
    /// Shows each row of a matrix as a profile: a line through its values in the chosen
    /// expression columns. The view styles the profiles, draws box plots of the columns and
    /// selects the rows closest to a reference profile drawn by hand or taken from selected rows.
    /// </summary>
    public class ProfilePlotAnalysis : IMatrixAnalysis
    {
        public string Name
        {
            get { return "Profile plot"; }
        }

        public string Heading
        {
            get { return "Visualization"; }
        }

        public string Description
        {
            get
            {
                return "Plots every row as a profile across the chosen expression columns. Rows whose profiles are " +
                    "close to a reference profile can be selected and exported.";
            }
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
            get { return 2; }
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

        /// <summary>
        /// All expression columns are chosen at first.
        /// </summary>
        public Parameters GetParameters(IMatrixData data, ref string errString)
        {
            return new Parameters(new MultiChoiceParam("Columns")
                {Values = data.ExpressionColumnNames, Value = Enumerable.Range(0, data.ExpressionColumnCount).ToArray()});
        }

        /// <summary>
        /// A profile needs at least two columns. With all columns chosen the result shows the
        /// matrix itself; otherwise a copy that keeps only the chosen expression columns, which
        /// is also what the view's exports start from.
        /// </summary>
        public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo)
        {
            int[] cols = param.GetMultiChoiceParam("Columns").Value;
            if (cols.Length < 2)
            {
                processInfo.ErrString = "Please select at least two columns.";
                return null;
            }
            if (cols.Length < data.ExpressionColumnCount)
            {
                data = (IMatrixData) data.Clone();
                data.ExtractExpressionColumns(cols);
            }
            return new ProfilePlotResult(data);
        }
    }
}
