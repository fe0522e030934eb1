/*
 * Builds a Venn-style overlap of two or more matrices, using one string column from each whose
 * cells hold ';'-separated ids. Rows are grouped greedily. Passes run from ids found in all
 * datasets down to ids found in two, and each group joins one untaken row per dataset that holds
 * the id. Every row still untaken afterwards becomes a group of its own. VennDiagImpl owns the
 * taken flags and the usedIds set, which GetAllIds, Count and the row choosers read between
 * passes. ProcessData returns one count per dataset combination and puts the groups in one
 * supplementary table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using BaseLib.Param;
using BaseLib.Util;
using PluginBasic.Properties;

namespace PluginBasic.Venn {
    public class VennMultiProcessing : IMatrixMultiProcessing {
        public string Name {
            get { return "Venn diagram"; }
        }

        public float DisplayRank {
            get { return 0.0f; }
        }

        public bool IsActive {
            // The activity is offered only when the build type is not the consumer one.
            get { return Utils.BuildType.versionType != Utils.VersionType.consumer; }
        }

        public bool HasButton {
            get { return true; }
        }

        public Bitmap DisplayImage {
            get { return Resources.vennButton_Image; }
        }

        public string Description {
            get { return ""; }
        }

        public string Heading {
            get { return "Basic"; }
        }

        public string HelpOutput {
            get { return ""; }
        }

        public string[] HelpSupplTables {
            get { return new string[] {}; }
        }

        public int NumSupplTables {
            // Matches the single item table that ProcessData puts in outputTables.
            get { return 1; }
        }

        public string[] HelpDocuments {
            get { return new string[] {}; }
        }

        public int NumDocuments {
            get { return 0; }
        }

        public int MinNumInput {
            // With one input, nInc would start at 1, no grouping pass would run, and every row
            // would stay a group of its own.
            get { return 2; }
        }

        public int MaxNumInput {
            get { return int.MaxValue; }
        }

        public string Url {
            get {
                return
                    "http://203.0.113.17/perseus_doku/doku.php?id=perseus:activities:MatrixMultiProcessing:Basic:VennMultiProcessing";
            }
        }

        /// <summary>
        /// Names are 1-based: index 0 gives "Dataset 1". The same names title the parameters and
        /// the summary and item columns, so ProcessData finds each choice through them.
        /// </summary>
        public string GetInputName(int index) {
            return "Dataset " + (index + 1);
        }

        public int GetMaxThreads(Parameters parameters) {
            return 1;
        }

        public Parameters GetParameters(IMatrixData[] inputData, ref string errString) {
            // One choice per input, offering that input's string column names; the chosen index
            // picks the id column.
            var paramArr = new Parameter[inputData.Length];
            for (int i = 0; i < paramArr.Length; i++) {
                paramArr[i] = new SingleChoiceParam(GetInputName(i)) {
                    Values = inputData[i].StringColumnNames
                };
            }
            return new Parameters(paramArr);
        }

        public IMatrixData ProcessData(IMatrixData[] inputData, Parameters param, ref IMatrixData[] outputTables,
            ref IDocumentData[] documents, ProcessInfo processInfo) {
            var cols = new int[inputData.Length];
            for (int i = 0; i < cols.Length; i++) {
                // Value is an index into StringColumnNames, used directly as an index into
                // StringColumns in VennDiagImpl.
                cols[i] = param.GetSingleChoiceParam(GetInputName(i)).Value;
            }
            IMatrixData summaryData, itemData;
            VennData(inputData, cols, out summaryData, out itemData);
            outputTables = new IMatrixData[] {
                itemData
            };
            return summaryData;
        }

        private void VennData(IList<IMatrixData> data, IList<int> cols, out IMatrixData summaryData,
            out IMatrixData itemData) {
            int[] counts;
            string[][] newIdsOut;
            string[] newLeadingIdsOut;
            bool[][] patternOut;
            // The counts and group arrays are dropped here; only the two matrices leave VennData.
            VennDiagImpl(cols, data, out counts, out newIdsOut, out newLeadingIdsOut, out patternOut, out summaryData,
                out itemData);
        }

        private void VennDiagImpl(IList<int> cols, IList<IMatrixData> data, out int[] counts,
            out string[][] newIdsOut, out string[] newLeadingIdsOut, out bool[][] patternOut, out IMatrixData summaryData,
            out IMatrixData itemData) {
            int nExp = cols.Count;
            //read ids of each data set
            var ids = new string[nExp][][];
            var taken = new bool[nExp][];
            for (int i = 0; i < nExp; i++) {
                string[] colVals = data[i].StringColumns[cols[i]];
                ids[i] = new string[colVals.Length][];
                taken[i] = new bool[colVals.Length];
                for (int j = 0; j < ids[i].Length; j++) {
                    string s = colVals[j];
                    // Splitting on ';' and sorting is needed because Count finds ids by binary
                    // search, which relies on this same default string ordering.
                    ids[i][j] = s.Length > 0 ? s.Split(';') : new string[0];
                    Array.Sort(ids[i][j]);
                    // Rows with an empty cell are marked taken up front, so neither the passes nor
                    // the leftover step ever sees them, and no group has no ids.
                    if (ids[i][j].Length == 0) {
                        taken[i][j] = true;
                    }
                }
            }
            // Three parallel lists with one entry per group: its ids, its leading id, and which
            // datasets it came from.
            var newIds = new List<string[]>();
            var newLeadingIds = new List<string>();
            var newPattern = new List<bool[]>();
            // usedIds holds every leading id chosen so far. Such ids are no longer offered by
            // GetAllIds, and they score as used when choosing rows and leading ids later.
            var usedIds = new HashSet<string>();
            // Ids shared by more datasets are grouped first. With three datasets, pass 3 groups
            // ids in untaken rows of all three, and pass 2 takes ids left in exactly two. An id in
            // only one dataset is never grouped here.
            for (int nInc = nExp; nInc >= 2; nInc--) {
                // allIds is rebuilt each pass from untaken rows and may list an id once per
                // occurrence. Each listing is tried, so a later one can form another group from
                // rows that are still free.
                string[] allIds = GetAllIds(ids, taken, usedIds);
                // Only ids sitting in untaken rows of exactly nInc datasets are kept, reordered by
                // their total row count.
                allIds = GetIdsOfProperLength(allIds, nInc, ids, taken, out int[][] idSampleInds, out int[][][] idRowInds, out int[] total);
                for (int k = 0; k < allIds.Length; k++) {
                    string id = allIds[k];
                    int[] sampleInds = idSampleInds[k];
                    int[][] rowinds = idRowInds[k];
                    // idSampleInds and idRowInds were computed before this pass took any
                    // rows, so rows taken by earlier ids in the same pass are dropped here. If any
                    // dataset has none left, the id is skipped.
                    rowinds = FilterTaken(sampleInds, rowinds, taken);
                    if (HasZeroLengthEntry(rowinds)) {
                        continue;
                    }
                    // One row per dataset in sampleInds; when several rows hold the id, the choice
                    // goes by how many ids in each row are not yet used.
                    int[] rowind = GetBestRowInds(sampleInds, rowinds, ids, usedIds);
                    // The group's ids are the union of the chosen rows' ids; the HashSet drops ids
                    // that several rows share.
                    var groupIds = new HashSet<string>();
                    var pat = new bool[nExp];
                    for (int l = 0; l < sampleInds.Length; l++) {
                        pat[sampleInds[l]] = true;
                        foreach (string s in ids[sampleInds[l]][rowind[l]].Where(s => !groupIds.Contains(s))) {
                            groupIds.Add(s);
                        }
                        // Marking the chosen rows taken removes them from every later id in this
                        // pass and from all later passes.
                        taken[sampleInds[l]][rowind[l]] = true;
                    }
                    newIds.Add(groupIds.ToArray());
                    newPattern.Add(pat);
                    newLeadingIds.Add(id);
                    // The leading id becomes used only after its group is built, so during the row
                    // choice it counted as unused in every candidate alike.
                    usedIds.Add(id);
                }
            }
            //count entries by pattern that remain
            var occCount = new Dictionary<string, int>();
            for (int i = 0; i < ids.Length; i++) {
                for (int j = 0; j < ids[i].Length; j++) {
                    if (!taken[i][j]) {
                        // Only ids never chosen as leading ids are counted, summed over all
                        // datasets; GetBestId ranks candidates by these counts.
                        foreach (string s in ids[i][j].Where(id => !usedIds.Contains(id))) {
                            if (!occCount.ContainsKey(s)) {
                                occCount.Add(s, 0);
                            }
                            occCount[s]++;
                        }
                    }
                }
            }
            //group remaining by most probable id
            for (int i = 0; i < ids.Length; i++) {
                for (int j = 0; j < ids[i].Length; j++) {
                    if (!taken[i][j]) {
                        // Each leftover row becomes its own group, marked for its dataset only,
                        // and keeps its sorted ids unchanged.
                        var pat = new bool[nExp];
                        pat[i] = true;
                        newIds.Add(ids[i][j]);
                        newPattern.Add(pat);
                        string id = GetBestId(ids[i][j], occCount);
                        newLeadingIds.Add(id);
                    }
                }
            }
            //count
            counts = new int[1 << nExp];
            foreach (int ind in newPattern.Select(BoolArray2Int)) {
                counts[ind]++;
            }
            newIdsOut = newIds.ToArray();
            newLeadingIdsOut = newLeadingIds.ToArray();
            patternOut = newPattern.ToArray();

            //output
            summaryData = CreateSummaryData(data.Count, counts, (IMatrixData) data[0].CreateNewInstance());
            itemData = CreateItemData(newIdsOut, newLeadingIdsOut, patternOut, data.Count,
                (IMatrixData) data[0].CreateNewInstance());
        }

        /// <summary>
        /// Bit k is set when x[k] is true. Example: { true, false, true } gives 1 + 4 = 5.
        /// </summary>
        private static int BoolArray2Int(bool[] x) {
            int i = 0;
            for (int k = 0; k < x.Length; k++) {
                if (x[k]) {
                    i += 1 << k;
                }
            }
            return i;
        }

        /// <summary>
        /// Picks the leading id for a leftover row. A sole id is returned as is. Otherwise ids are
        /// ranked by occCount through ArrayUtils.Order and the most frequent, ranked last, is
        /// taken. Ids absent from occCount count as 0.
        /// </summary>
        private static string GetBestId(IList<string> ids, IDictionary<string, int> occCount) {
            // Rows with no ids were taken at the start, so leftover rows never reach this case.
            if (ids.Count == 0) {
                return "";
            }
            if (ids.Count == 1) {
                return ids[0];
            }
            var count = new int[ids.Count];
            for (int i = 0; i < count.Length; i++) {
                count[i] = occCount.ContainsKey(ids[i]) ? occCount[ids[i]] : 0;
            }
            int[] ind = ArrayUtils.Order(count);
            return ids[ind[ind.Length - 1]];
        }

        /// <summary>
        /// Counts ids that are not yet leading ids; an id repeated within the row counts once per
        /// repeat.
        /// </summary>
        private static int CountUnused(IEnumerable<string> ids, ICollection<string> usedIds) {
            int n = 0;
            foreach (string id in ids) {
                if (!usedIds.Contains(id)) {
                    n++;
                }
            }
            return n;
        }

        /// <summary>
        /// Scores each candidate row by how many of its ids are not yet leading ids, and takes the
        /// row at the index ArrayUtils.MinInd returns for those scores. A sole candidate skips the
        /// scoring.
        /// </summary>
        private static int GetBestRowInd(IList<int> rowInds, IList<string[]> ids, ICollection<string> usedIds) {
            if (rowInds.Count == 1) {
                return rowInds[0];
            }
            var count = new int[rowInds.Count];
            for (int i = 0; i < count.Length; i++) {
                count[i] = CountUnused(ids[rowInds[i]], usedIds);
            }
            int ind = ArrayUtils.MinInd(count);
            return rowInds[ind];
        }

        /// <summary>
        /// rowInds[i] holds the candidate rows in dataset sampleInds[i]. The result is aligned
        /// the same way, one chosen row per dataset.
        /// </summary>
        private static int[] GetBestRowInds(
            IList<int> sampleInds, IList<int[]> rowInds, IList<string[][]> ids, ICollection<string> usedIds) {
            var r = new int[sampleInds.Count];
            for (int i = 0; i < r.Length; i++) {
                r[i] = GetBestRowInd(rowInds[i], ids[sampleInds[i]], usedIds);
            }
            return r;
        }

        private static bool HasZeroLengthEntry(IEnumerable<int[]> lists) {
            return lists.Any(list => list.Length == 0);
        }

        /// <summary>
        /// Keeps the result aligned with sampleInds: entry i lists the still untaken rows of
        /// dataset sampleInds[i], possibly none.
        /// </summary>
        private static int[][] FilterTaken(IList<int> sampleInds, IList<int[]> rowInds, IList<bool[]> taken) {
            var newRowInds = new int[rowInds.Count][];
            for (int i = 0; i < newRowInds.Length; i++) {
                var untaken = new List<int>();
                for (int j = 0; j < rowInds[i].Length; j++) {
                    if (!taken[sampleInds[i]][rowInds[i][j]]) {
                        untaken.Add(rowInds[i][j]);
                    }
                }
                newRowInds[i] = untaken.ToArray();
            }
            return newRowInds;
        }

        /// <summary>
        /// Datasets with at least one untaken row holding id go into sampleInds in ascending order,
        /// with their rows at the same position in rowInds; total sums the rows. Example: id in
        /// rows 2 and 5 of dataset 0 and in row 1 of dataset 2 gives sampleInds { 0, 2 }, rowInds {
        /// {2, 5}, {1} } and total 3.
        /// </summary>
        private static void Count(string id, IList<string[][]> ids, IList<bool[]> taken, out int[] sampleInds,
            out int[][] rowInds, out int total) {
            var sinds = new List<int>();
            var rinds = new List<int[]>();
            for (int i = 0; i < ids.Count; i++) {
                var rows = new List<int>();
                for (int j = 0; j < ids[i].Length; j++) {
                    if (!taken[i][j]) {
                        // BinarySearch needs the row's ids sorted with the same comparer, which
                        // the Array.Sort in VennDiagImpl provides.
                        if (Array.BinarySearch(ids[i][j], id) >= 0) {
                            rows.Add(j);
                        }
                    }
                }
                if (rows.Count > 0) {
                    sinds.Add(i);
                    rinds.Add(rows.ToArray());
                }
            }
            sampleInds = sinds.ToArray();
            rowInds = rinds.ToArray();
            total = 0;
            foreach (var ri in rowInds) {
                total += ri.Length;
            }
        }

        private static string[] GetIdsOfProperLength(IEnumerable<string> allIds, int len, IList<string[][]> ids, IList<bool[]> taken,
            out int[][] sampleInds, out int[][][] rowInds, out int[] total) {
            var idList = new List<string>();
            var sampleIndList = new List<int[]>();
            var rowIndList = new List<int[][]>();
            var totalList = new List<int>();
            foreach (string id in allIds) {
                Count(id, ids, taken, out int[] si, out int[][] ri, out int n);
                // len is the pass's nInc; an id whose untaken rows span more or fewer datasets is
                // left for another pass.
                if (si.Length != len) {
                    continue;
                }
                idList.Add(id);
                sampleIndList.Add(si);
                rowIndList.Add(ri);
                totalList.Add(n);
            }
            string[] retIds = idList.ToArray();
            sampleInds = sampleIndList.ToArray();
            rowInds = rowIndList.ToArray();
            total = totalList.ToArray();
            // One permutation from ArrayUtils.Order of total reorders all four arrays, so index k
            // still refers to the same id in each.
            int[] ind = ArrayUtils.Order(total);
            retIds = ArrayUtils.SubArray(retIds, ind);
            sampleInds = ArrayUtils.SubArray(sampleInds, ind);
            rowInds = ArrayUtils.SubArray(rowInds, ind);
            total = ArrayUtils.SubArray(total, ind);
            return retIds;
        }


        /// <summary>
        /// Returns the ids of untaken rows that are not leading ids yet, sorted, with one entry per
        /// occurrence.
        /// </summary>
        private static string[] GetAllIds(IList<string[][]> ids, IList<bool[]> taken, ICollection<string> usedIds) {
            var allIds = new List<string>();
            for (int i = 0; i < ids.Count; i++) {
                for (int j = 0; j < ids[i].Length; j++) {
                    if (!taken[i][j]) {
                        foreach (string s in ids[i][j]) {
                            if (!usedIds.Contains(s)) {
                                allIds.Add(s);
                            }
                        }
                    }
                }
            }
            allIds.Sort();
            return allIds.ToArray();
        }

        /// <summary>
        /// Builds one row per group: its ids joined by ';', its leading id, and for each input a
        /// column holding "+" where the group's pattern includes that dataset, else empty.
        /// </summary>
        private IMatrixData CreateItemData(IList<string[]> ids, string[] leadingIds, IList<bool[]> pattern, int ndata,
            IMatrixData mdata) {
            mdata.Clear();
            int nr = ids.Count;
            // Zero expression columns, so only the string columns carry data.
            mdata.ExpressionValues = new float[nr, 0];
            var joinedIds = new string[nr];
            for (int j = 0; j < nr; j++) {
                joinedIds[j] = StringUtils.Concat(";", ids[j]);
            }
            mdata.AddStringColumn("ids", "", joinedIds);
            mdata.AddStringColumn("Leading id", "", leadingIds);
            for (int i = 0; i < ndata; i++) {
                var marks = new string[nr];
                for (int j = 0; j < nr; j++) {
                    marks[j] = pattern[j][i] ? "+" : "";
                }
                mdata.AddStringColumn(GetInputName(i), "", marks);
            }
            return mdata;
        }

        /// <summary>
        /// Inverse of BoolArray2Int over n bits. Example: x = 5 and n = 3 give { true, false, true
        /// }.
        /// </summary>
        private static bool[] Int2BoolArray(int x, int n) {
            var y = new bool[n];
            for (int i = 0; i < n; i++) {
                y[i] = (x & (1 << i)) == (1 << i);
            }
            return y;
        }

        /// <summary>
        /// Builds one row per nonempty dataset combination, for i from 1 to 2^ndata - 1. Row i - 1
        /// names the datasets whose bits are set in i and holds counts[i]. Example with three
        /// inputs: i = 5 gives "Dataset 1;Dataset 3". Index 0, no dataset, has no row.
        /// </summary>
        private IMatrixData CreateSummaryData(int ndata, IList<int> counts, IMatrixData mdata) {
            mdata.Clear();
            int nr = counts.Count - 1;
            mdata.ExpressionValues = new float[nr, 0];
            var names = new string[nr];
            var total = new double[nr];
            for (int i = 1; i <= nr; i++) {
                bool[] x = Int2BoolArray(i, ndata);
                var comb = new List<string>();
                for (int j = 0; j < x.Length; j++) {
                    if (x[j]) {
                        comb.Add(GetInputName(j));
                    }
                }
                names[i - 1] = StringUtils.Concat(";", comb.ToArray());
                total[i - 1] = counts[i];
            }
            mdata.AddStringColumn("Datasets", "", names);
            mdata.AddNumericColumn("Count", "", total);
            return mdata;
        }
    }
}
