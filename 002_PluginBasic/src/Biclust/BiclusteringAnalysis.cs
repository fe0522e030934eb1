/*
 * Offers the settings for a biclustering by simulated annealing, checks them, and returns a
 * BiclusterResult that has already run once. GetParameters builds the dialog and AnalyzeData reads
 * the values back by the same parameter names, so renaming a parameter in one place but not the
 * other breaks the lookup. A category row can be chosen to tie columns into groups: columns with
 * equal entries in that row enter and leave a bicluster together. When a setting is invalid, the
 * analysis stops before any result is built.
 */
using System;
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Biclust {
    /// <summary>
    /// Finds biclusters, sets of rows that follow a common profile over a set of columns, in the
    /// expression values by simulated annealing (BiclusterAlg), and shows them beside a heat map
    /// (BiclusterResult and BiclusterControl).
    /// </summary>
    public class BiclusteringAnalysis : IMatrixAnalysis {
        public bool HasButton {
            get { return false; }
        }

        public Bitmap DisplayImage {
            get { return null; }
        }

        public string Name {
            get { return "Biclustering"; }
        }

        public string Heading {
            get { return "Clustering"; }
        }

        public bool IsActive {
            get { return true; }
        }

        public float DisplayRank {
            get { return 1; }
        }

        public string Description {
            get {
                return "Finds biclusters, sets of rows that follow a common profile over a set of columns, by simulated " +
                    "annealing and shows them beside a heat map, with their profiles and the enrichment of categories in them.";
            }
        }

        public string Url {
            get { return null; }
        }

        public int GetMaxThreads(Parameters parameters) {
            return 1;
        }

        public Parameters GetParameters(IMatrixData mdata, ref string errString) {
            return new Parameters(new Parameter[] {
                new IntParam("Number of biclusters", 3),
                new SingleChoiceParam("Bicluster type") {Values = Enum.GetNames(typeof(BiclusterType))},
                new SingleChoiceParam("Column groups") {Values = ArrayUtils.Concat(new[] {"<None>"}, mdata.CategoryRowNames)},
                new DoubleParam("Start temperature", 1),
                new IntParam("Sweeps per temperature", 10),
                new DoubleParam("Cooling factor", 0.9),
                new IntParam("Cooling steps", 50),
                new SingleChoiceParam("Penalty for values not covered") {Values = Enum.GetNames(typeof(NotCoveredPenalty))},
                new DoubleParam("Factor for values not covered", 0.5),
                new BoolParam("Interactive", true)
            });
        }

        /// <summary>
        /// The annealed biclusters; null, with the error in processInfo, when the settings do not
        /// allow a run.
        /// </summary>
        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
            // All settings are read before any check, and each check that fails sets
            // processInfo.ErrString and returns null, which reports the error instead of showing a
            // view.
            int nclusters = param.GetIntParam("Number of biclusters").Value;
            // The choice index is cast straight to the enum, so the names offered from
            // Enum.GetNames must line up with the enum's values by position.
            BiclusterType type = (BiclusterType) param.GetSingleChoiceParam("Bicluster type").Value;
            // GetParameters puts "<None>" at index 0 of the list, so subtracting one maps it to -1
            // and choice n to category row n - 1; for example, choice 2 is category row 1.
            int groupRow = param.GetSingleChoiceParam("Column groups").Value - 1;
            double tstart = param.GetDoubleParam("Start temperature").Value;
            int nsweeps = param.GetIntParam("Sweeps per temperature").Value;
            double coolingFactor = param.GetDoubleParam("Cooling factor").Value;
            int coolingSteps = param.GetIntParam("Cooling steps").Value;
            NotCoveredPenalty penalty = (NotCoveredPenalty) param.GetSingleChoiceParam("Penalty for values not covered").Value;
            double notCoveredFactor = param.GetDoubleParam("Factor for values not covered").Value;
            bool interactive = param.GetBoolParam("Interactive").Value;
            if (mdata.ExpressionColumnCount < 2) {
                processInfo.ErrString = "At least two expression columns are needed.";
                return null;
            }
            if (mdata.RowCount < 2) {
                processInfo.ErrString = "At least two rows are needed.";
                return null;
            }
            if (nclusters < 1) {
                processInfo.ErrString = "The number of biclusters must be at least 1.";
                return null;
            }
            // The negated form also rejects NaN, since every comparison with NaN is false; a
            // cooling factor of exactly 1 is allowed.
            if (!(tstart > 0) || !(coolingFactor > 0 && coolingFactor <= 1) || nsweeps < 1 || coolingSteps < 1) {
                processInfo.ErrString = "The start temperature must be positive, the cooling factor between 0 and 1, and there must " +
                    "be at least one sweep and one cooling step.";
                return null;
            }
            if (notCoveredFactor < 0) {
                processInfo.ErrString = "The factor for values not covered must not be negative.";
                return null;
            }
            // Null means each column moves on its own.
            int[][] colGroups = groupRow < 0 ? null : GetColumnGroups(mdata, groupRow);
            BiclusterResult data = new BiclusterResult(mdata, nclusters, type, tstart, nsweeps, coolingFactor, coolingSteps, penalty,
                notCoveredFactor, colGroups, interactive);
            // The first annealing runs here, before the view exists, so the status and progress
            // callbacks are still unset during it.
            data.Run();
            return data;
        }

        /// <summary>
        /// Columns with the same entries in the category row form a group, in the order of
        /// their first column.
        /// </summary>
        private static int[][] GetColumnGroups(IMatrixData mdata, int categoryRow) {
            // The entries of a multi-valued category cell are joined with ";", so two columns fall
            // into one group only when they have the same entries in the same order.
            string[] keys = Enumerable.Range(0, mdata.ExpressionColumnCount)
                .Select(j => string.Join(";", mdata.GetCategoryRowEntryAt(categoryRow, j))).ToArray();
            // GroupBy keeps groups in order of first appearance and their members in input order,
            // so each group is ascending; for example, keys A, B, A give the groups [0, 2] and
            // [1].
            return Enumerable.Range(0, keys.Length).GroupBy(j => keys[j]).Select(g => g.ToArray()).ToArray();
        }
    }
}
