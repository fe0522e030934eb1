/*
 * Offers a volcano plot that compares two groups of expression columns. GetParameters proposes
 * default groups, FDR, s0 and a randomization count. AnalyzeData reads them back by the same
 * titles, so a title renamed in one method must be renamed in the other. It rejects a bad choice
 * by setting ProcessInfo.ErrString and returning null, and otherwise passes everything to
 * VolcanoPlotResult, whose constructor does the whole computation.
 */
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Volcano {
    /// <summary>
    /// Compares two groups of expression columns row by row (VolcanoPlotResult) and shows the
    /// result as a volcano plot with the significance curves for the chosen FDR and s0.
    /// </summary>
    public class VolcanoPlotAnalysis : IMatrixAnalysis {
        public string Name {
            get { return "Volcano plot"; }
        }

        public string Heading {
            get { return "Tests"; }
        }

        public string Description {
            get {
                return "Two-group test (Student's t with s0 added to the denominator) of every row, plotted as the " +
                    "difference of the group means against -log10 p, with the rows significant at the chosen " +
                    "permutation-based FDR marked and the curves that bound them.";
            }
        }

        public bool IsActive {
            get { return true; }
        }

        public bool HasButton {
            get { return false; }
        }

        public float DisplayRank {
            get { return 3; }
        }

        public Bitmap DisplayImage {
            get { return null; }
        }

        public string Url {
            get { return null; }
        }

        public int GetMaxThreads(Parameters parameters) {
            return 1;
        }

        /// <summary>
        /// The first half of the expression columns is the first group at first, the rest the
        /// second.
        /// </summary>
        public Parameters GetParameters(IMatrixData mdata, ref string errString) {
            // The default split gives the second group the extra column of an odd count: with 7
            // columns the first group is 0..2 and the second 3..6. With fewer than 4 columns one
            // default group has under two columns and AnalyzeData rejects it.
            int n = mdata.ExpressionColumnCount;
            return new Parameters(
                new MultiChoiceParam("First group") {Values = mdata.ExpressionColumnNames, Value = Enumerable.Range(0, n / 2).ToArray()},
                new MultiChoiceParam("Second group") {Values = mdata.ExpressionColumnNames, Value = Enumerable.Range(n / 2, n - n / 2).ToArray()},
                new DoubleParam("FDR", 0.05), new DoubleParam("s0", 0.1), new IntParam("Number of randomizations", 250));
        }

        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
            int[] group1 = param.GetMultiChoiceParam("First group").Value;
            int[] group2 = param.GetMultiChoiceParam("Second group").Value;
            double fdr = param.GetDoubleParam("FDR").Value;
            double s0 = param.GetDoubleParam("s0").Value;
            int nrand = param.GetIntParam("Number of randomizations").Value;
            // Two columns per group is only the minimum chosen. A row whose missing values leave
            // fewer than three values in total still gets NaN and no p-value.
            if (group1.Length < 2 || group2.Length < 2) {
                processInfo.ErrString = "Please select at least two columns in each group.";
                return null;
            }
            // GetS0Data joins both groups before dealing the columns anew, so a column in both
            // groups would be counted twice in every randomization.
            if (group1.Intersect(group2).Any()) {
                processInfo.ErrString = "A column cannot be in both groups.";
                return null;
            }
            // Written as a negation so that a NaN entry fails the check too, since every
            // comparison with NaN is false.
            if (!(fdr > 0 && fdr < 1)) {
                processInfo.ErrString = "The FDR must lie between 0 and 1.";
                return null;
            }
            // Negated for the same reason, so a NaN s0 is rejected.
            if (!(s0 >= 0)) {
                processInfo.ErrString = "s0 must not be negative.";
                return null;
            }
            // nrand divides the null counts when CalcCurve estimates false positives, so it must
            // not be zero.
            if (nrand < 1) {
                processInfo.ErrString = "The number of randomizations must be at least 1.";
                return null;
            }
            // The constructor tests every row and runs all nrand randomizations over every row
            // before it returns, so the work grows with rows times randomizations.
            return new VolcanoPlotResult(mdata, group1, group2, fdr, s0, nrand);
        }
    }
}
