using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.NumVenn {
    /// <summary>
    /// Venn diagram of the rows of one matrix: each chosen column is a set. A row belongs to the
    /// set of an expression column when its value there is a number (not NaN or infinite), and to
    /// the set of a category column when its entry there is not empty (e.g. a '+').
    /// </summary>
    public class NumVennAnalysis : IMatrixAnalysis {
        /// <summary>
        /// Every combination of sets is a region with its own row list, so the number of sets
        /// is kept small.
        /// </summary>
        private const int maxSets = 12;

        public string Name {
            get { return "Numerical Venn diagram"; }
        }

        public string Heading {
            get { return "Visualization"; }
        }

        public string Description {
            get {
                return "Counts the rows in each set, in one set only, in exactly k sets and in each combination of " +
                    "sets. A set is an expression column (rows with a valid value) or a category column (rows with " +
                    "an entry).";
            }
        }

        public bool IsActive {
            get { return true; }
        }

        public bool HasButton {
            get { return false; }
        }

        public float DisplayRank {
            get { return 6; }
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
        /// The expression columns come first, then the category columns; none is chosen at first.
        /// </summary>
        public Parameters GetParameters(IMatrixData mdata, ref string errString) {
            return new Parameters(new MultiChoiceParam("Columns") {
                Values = mdata.ExpressionColumnNames.Concat(mdata.CategoryColumnNames).ToArray()
            });
        }

        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
            int[] cols = param.GetMultiChoiceParam("Columns").Value;
            if (cols.Length < 2) {
                processInfo.ErrString = "Please select at least two columns.";
                return null;
            }
            if (cols.Length > maxSets) {
                processInfo.ErrString = "At most " + maxSets + " columns can be compared.";
                return null;
            }
            int n = cols.Length;
            int nrows = mdata.RowCount;
            var colNames = new string[n];
            var catCols = new bool[n][];
            for (int i = 0; i < n; i++) {
                colNames[i] = GetMembership(mdata, cols[i], out catCols[i]);
            }
            // The combination of a row is a bit mask with bit i set when the row is in set i, as
            // in the Venn diagram of identifier lists: sets 0 and 2 give 5.
            var countCol = new double[nrows];
            var combinations = new List<int>[1 << n];
            var occurrences = new List<int>[n + 1];
            for (int c = 0; c < combinations.Length; c++) {
                combinations[c] = new List<int>();
            }
            for (int k = 0; k <= n; k++) {
                occurrences[k] = new List<int>();
            }
            for (int row = 0; row < nrows; row++) {
                int mask = 0;
                int count = 0;
                for (int i = 0; i < n; i++) {
                    if (catCols[i][row]) {
                        mask |= 1 << i;
                        count++;
                    }
                }
                countCol[row] = count;
                combinations[mask].Add(row);
                occurrences[count].Add(row);
            }
            var totalsInds = new int[n][];
            var exclusiveInds = new int[n][];
            for (int i = 0; i < n; i++) {
                bool[] member = catCols[i];
                totalsInds[i] = Enumerable.Range(0, nrows).Where(row => member[row]).ToArray();
                exclusiveInds[i] = combinations[1 << i].ToArray();
            }
            int[][] occurrenceInds = occurrences.Select(l => l.ToArray()).ToArray();
            int[][] combinationsInds = combinations.Select(l => l.ToArray()).ToArray();
            int[] totalCounts = totalsInds.Select(x => x.Length).ToArray();
            int[] exclusiveCounts = exclusiveInds.Select(x => x.Length).ToArray();
            int[] countStat = occurrenceInds.Select(x => x.Length).ToArray();
            return new VennResult(colNames, catCols, countCol, totalCounts, exclusiveCounts, countStat, mdata, totalsInds,
                exclusiveInds, occurrenceInds, combinationsInds);
        }

        /// <summary>
        /// The column's name, and for each row whether it is in the column's set. Indices past the
        /// expression columns address the category columns.
        /// </summary>
        private static string GetMembership(IMatrixData mdata, int col, out bool[] member) {
            member = new bool[mdata.RowCount];
            if (col < mdata.ExpressionColumnCount) {
                for (int row = 0; row < member.Length; row++) {
                    float v = mdata[row, col];
                    member[row] = !float.IsNaN(v) && !float.IsInfinity(v);
                }
                return mdata.ExpressionColumnNames[col];
            }
            int catCol = col - mdata.ExpressionColumnCount;
            for (int row = 0; row < member.Length; row++) {
                string[] entry = mdata.GetCategoryColumnEntryAt(catCol, row);
                member[row] = entry != null && entry.Any(s => !string.IsNullOrEmpty(s));
            }
            return mdata.CategoryColumnNames[catCol];
        }
    }
}
