/*
 * Runs the "Venn diagram" multi-processing on ID-list tables, using the parameters and action
 * provided by the first matrix. It checks the summary (one row per combination of datasets, with
 * its count) and the single item table (the joined ids, a leading id and one "+" column per
 * dataset).
 */
using System;
using System.Linq;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data;
using PerseusLib.Data.Matrix;
using Xunit;

namespace PerseusTests {
    public class VennTests {
        private static MatrixData Ids(params string[] ids) {
            MatrixData mdata = ProcessingTests.Matrix(new float[ids.Length, 0]);
            mdata.AddStringColumn("Protein IDs", "", ids);
            return mdata;
        }

        private static Tuple<InternalData, IMatrixData[], IDocumentData[]> Run(MatrixData[] data, out ProcessInfo pinfo) {
            var venn = Plugins.Get<IMatrixMultiProcessing>("Venn diagram");
            string err = null;
            // The parameters and the action come from data[0] but cover the whole array.
            Parameters param = data[0].GetMultiProcessingParameters(data, venn, ref err);
            pinfo = new ProcessInfo(new Settings(), s => { }, i => { }, 1, null);
            return data[0].CreateMultiProcessingAction(venn, data, param, pinfo)();
        }

        [Fact]
        public void VennCountsTheGroupsOfThreeIdLists() {
            // Rows sharing an id count as one item: "c;d" in dataset 1 and "c" in dataset 2 form
            // one group. So "Dataset 1" alone counts 0 even though d occurs only there, while e
            // and f count alone for datasets 2 and 3.
            var result = Run(new[] { Ids("a", "b", "c;d"), Ids("a", "c", "e"), Ids("a", "b", "f") }, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            var summary = (IMatrixData)result.Item1;
            // The combinations follow the binary numbers 1 to 7, with dataset 1 as the lowest bit:
            // 3 is datasets 1 and 2, 5 is datasets 1 and 3.
            Assert.Equal(new[] { "Dataset 1", "Dataset 2", "Dataset 1;Dataset 2", "Dataset 3", "Dataset 1;Dataset 3",
                "Dataset 2;Dataset 3", "Dataset 1;Dataset 2;Dataset 3" }, summary.StringColumns[0]);
            Assert.Equal(new double[] { 0, 1, 1, 1, 1, 0, 1 }, summary.NumericColumns[0]);
            IMatrixData items = Assert.Single(result.Item2);
            // Column 1 holds the group's leading id, here c, which locates the row of the group
            // from "c;d".
            int row = Array.IndexOf(items.StringColumns[1], "c");
            Assert.Equal("c;d", items.StringColumns[0][row]);
            // The c group is in datasets 1 and 2 but not in 3.
            Assert.Equal(new[] { "+", "+", "" }, items.StringColumns.Skip(2).Select(c => c[row]));
            // Rows left over lead with their most frequent id: y stands in two of them, x in one.
            items = Assert.Single(Run(new[] { Ids("x;y", "y"), Ids("z") }, out pinfo).Item2);
            Assert.Equal("y", items.StringColumns[1][Array.IndexOf(items.StringColumns[0], "x;y")]);
        }
    }
}
