using System.Drawing;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using Utils.Util;

namespace PluginBasic.SeqLogo
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    
    /// <summary>
    /// One sequence logo per value of a category column, from a text column of sequence windows
    /// centred on a site. Per group and position: the frequency of each amino acid, the share of
    /// the maximal information content as scale, and the p-value of its enrichment in the group
    /// against all windows.
    /// </summary>
    public class SequenceLogoAnalysis : IMatrixAnalysis
    {
        public string Name
        {
            get { return "Sequence logos"; }
        }

        public string Heading
        {
            get { return "Basic"; }
        }

        public string Description
        {
            get
            {
                return "Sequence logos of the windows around sites, one for each group of a category column, " +
                       "with the p-values of amino acids enriched in a group against all windows.";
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
            get { return 20; }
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

        public Parameters GetParameters(IMatrixData mdata, ref string errString)
        {
            return new Parameters(new SingleChoiceParam("Sequence windows") {Values = mdata.StringColumnNames},
                new SingleChoiceParam("Grouping") {Values = mdata.CategoryColumnNames},
                new IntParam("Width", 15));
        }

        /// <summary>
        /// The first of the ';'-separated windows of a row is used. Position 0 is the middle letter
        /// of a window; letters outside the width, and positions beyond a window's ends or holding
        /// no amino acid (such as '_'), are not counted. A row counts in every group it belongs to.
        /// </summary>
        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo)
        {
            int seqInd = param.GetSingleChoiceParam("Sequence windows").Value;
            if (seqInd < 0 || seqInd >= mdata.StringColumnCount)
            {
                processInfo.ErrString = "Please select a text column with sequence windows.";
                return null;
            }
            int groupInd = param.GetSingleChoiceParam("Grouping").Value;
            if (groupInd < 0 || groupInd >= mdata.CategoryColumnCount)
            {
                processInfo.ErrString = "Please select a category column for the grouping.";
                return null;
            }
            int width = param.GetIntParam("Width").Value;
            if (width < 1 || width%2 == 0)
            {
                processInfo.ErrString = "The width must be a positive odd number.";
                return null;
            }
            // letters[row][position] is the index in SequenceLogo.aas, or -1; null for no window.
            var letters = new int[mdata.RowCount][];
            for (int row = 0; row < letters.Length; row++)
            {
                letters[row] = Letters(mdata.StringColumns[seqInd][row], width);
            }
            var groupRows = new SortedDictionary<string, List<int>>(StringComparer.Ordinal);
            string[][] groups = mdata.GetCategoryColumnAt(groupInd);
            for (int row = 0; row < letters.Length; row++)
            {
                if (letters[row] == null)
                {
                    continue;
                }
                foreach (string group in groups[row].Distinct())
                {
                    if (!groupRows.ContainsKey(group))
                    {
                        groupRows.Add(group, new List<int>());
                    }
                    groupRows[group].Add(row);
                }
            }
            if (groupRows.Count == 0)
            {
                processInfo.ErrString = "No row with a sequence window belongs to a group.";
                return null;
            }
            int[] allRows = RowsWithWindow(letters);
            int[,] allCounts = Count(letters, allRows, width);
            double[] logFactorial = LogFactorials(allRows.Length);
            string[] names = groupRows.Keys.ToArray();
            var freqs = new float[names.Length][,];
            var scales = new float[names.Length][];
            var pvals = new float[names.Length][,];
            var sums = new int[names.Length];
            for (int i = 0; i < names.Length; i++)
            {
                List<int> rows = groupRows[names[i]];
                sums[i] = rows.Count;
                int[,] counts = Count(letters, rows, width);
                freqs[i] = new float[SequenceLogo.aas.Length, width];
                scales[i] = new float[width];
                pvals[i] = new float[SequenceLogo.aas.Length, width];
                for (int pos = 0; pos < width; pos++)
                {
                    int n = ColumnSum(counts, pos);
                    int nAll = ColumnSum(allCounts, pos);
                    double entropy = 0;
                    for (int aa = 0; aa < SequenceLogo.aas.Length; aa++)
                    {
                        float f = n == 0 ? 0 : counts[aa, pos]/(float) n;
                        freqs[i][aa, pos] = f;
                        if (f > 0)
                        {
                            entropy -= f*Math.Log(f, 2);
                        }
                        pvals[i][aa, pos] = (float) HypergeometricUpperTail(counts[aa, pos], n, allCounts[aa, pos], nAll,
                            logFactorial);
                    }
                    double maxEntropy = Math.Log(SequenceLogo.aas.Length, 2);
                    scales[i][pos] = n == 0 ? 0 : (float) ((maxEntropy - entropy)/maxEntropy);
                }
            }
            return new SequenceLogoResult(names, freqs, scales, pvals, sums, mdata,
                "Sequence logos: " + mdata.CategoryColumnNames[groupInd]);
        }

        /// <summary>
        /// The central width letters of the first window, as indices in SequenceLogo.aas (-1 for
        /// none); null when the cell holds no window.
        /// </summary>
        private static int[] Letters(string cell, int width)
        {
            string window = (cell ?? "").Split(';')[0].Trim().ToUpperInvariant();
            if (window.Length == 0)
            {
                return null;
            }
            var result = new int[width];
            int start = window.Length/2 - width/2;
            for (int pos = 0; pos < width; pos++)
            {
                int ind = start + pos;
                result[pos] = ind >= 0 && ind < window.Length ? SequenceLogo.aas.IndexOf(window[ind]) : -1;
            }
            return result;
        }

        private static int[] RowsWithWindow(int[][] letters)
        {
            return Enumerable.Range(0, letters.Length).Where(row => letters[row] != null).ToArray();
        }

        /// <summary>
        /// counts[aa, position] over the given rows.
        /// </summary>
        private static int[,] Count(int[][] letters, IEnumerable<int> rows, int width)
        {
            var counts = new int[SequenceLogo.aas.Length, width];
            foreach (int row in rows)
            {
                for (int pos = 0; pos < width; pos++)
                {
                    if (letters[row][pos] >= 0)
                    {
                        counts[letters[row][pos], pos]++;
                    }
                }
            }
            return counts;
        }

        private static int ColumnSum(int[,] counts, int pos)
        {
            int sum = 0;
            for (int aa = 0; aa < counts.GetLength(0); aa++)
            {
                sum += counts[aa, pos];
            }
            return sum;
        }

        /// <summary>
        /// The probability of k or more hits when n of N items are drawn without replacement, K of
        /// the N being hits: the one-sided Fisher test for enrichment. 1 when k is 0. logFactorial[i]
        /// is log(i!) up to N.
        /// </summary>
        private static double HypergeometricUpperTail(int k, int n, int K, int N, double[] logFactorial)
        {
            if (k <= 0)
            {
                return 1;
            }
            double p = 0;
            for (int x = k; x <= Math.Min(n, K); x++)
            {
                p += Math.Exp(LogBinomial(K, x, logFactorial) + LogBinomial(N - K, n - x, logFactorial) -
                              LogBinomial(N, n, logFactorial));
            }
            return Math.Min(1, p);
        }

        private static double LogBinomial(int n, int k, double[] logFactorial)
        {
            return logFactorial[n] - logFactorial[k] - logFactorial[n - k];
        }

        private static double[] LogFactorials(int max)
        {
            var result = new double[max + 1];
            for (int i = 2; i <= max; i++)
            {
                result[i] = result[i - 1] + Math.Log(i);
            }
            return result;
        }
    }
}
