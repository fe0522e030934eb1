using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using PerseusApi.Generic;
using PerseusLib.Data.Matrix;
using PluginBasic.Hclust;
using Utils.Num.Clust;
using Xunit;

namespace PerseusTests {
    public class HclustTests {
        private static int[] Leaves(int cluster, ClusterNode[] nodes) {
            return HierarchicalClustering.GetLeaves(cluster, nodes).OrderBy(i => i).ToArray();
        }

        [Fact]
        public void RowsCloseToEachOtherJoinFirstAndTheCutGivesTheirGroups() {
            // Euclidean distances: d(0,2) = 1, d(2,4) = 2, d(0,4) = 3, d(1,3) = 3; rows 1 and 3 lie
            // far from the others.
            MatrixData mdata = ProcessingTests.Matrix(new float[,] {
                {1, 1, 5}, {9, 9, 5}, {1, 2, 5}, {9, 12, 5}, {1, 4, 5}
            });
            var result = (ClusterResult) ProcessingTests.Analyze("Hierarchical clustering", mdata,
                p => p.GetIntParam("Number of row clusters").Value = 2, out ProcessInfo pinfo);
            Assert.Null(pinfo.ErrString);
            ClusterNode[] rows = result.rowNodes;
            Assert.Equal(4, rows.Length);
            Assert.Equal(new[] {0, 2}, Leaves(-1, rows));
            Assert.Equal(1, rows[0].distance, 5);
            // Average linkage: row 4 is (2 + 3) / 2 = 2.5 from {0, 2}.
            Assert.Equal(new[] {0, 2, 4}, Leaves(-2, rows));
            Assert.Equal(2.5, rows[1].distance, 5);
            Assert.Equal(new[] {1, 3}, Leaves(-3, rows));
            Assert.Equal(3, rows[2].distance, 5);
            double root = (2 * Math.Sqrt(128) + Math.Sqrt(185) + Math.Sqrt(113) + Math.Sqrt(164) + Math.Sqrt(89)) / 6;
            Assert.Equal(root, rows[3].distance, 4);
            // The tree lays the groups out next to each other.
            Assert.Equal(new[] {0, 2, 4, 1, 3}, result.rowItemOrderInv);
            // Two clusters: the cut falls between the merges at 3 and at the root.
            Assert.Equal(new[] {-3, -2}, result.rowClusters);
            // Columns 0 and 1 are sqrt(19) apart, column 2 lies sqrt(80) and sqrt(91) away; one
            // cluster by default.
            ClusterNode[] columns = result.columnNodes;
            Assert.Equal(new[] {0, 1}, Leaves(-1, columns));
            Assert.Equal(Math.Sqrt(19), columns[0].distance, 4);
            Assert.Equal((Math.Sqrt(80) + Math.Sqrt(91)) / 2, columns[1].distance, 4);
            Assert.Equal(new[] {-2}, result.columnClusters);
            // The result is saved with the session.
            var stream = new MemoryStream();
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(stream, result);
            stream.Position = 0;
            var restored = (ClusterResult) new BinaryFormatter { Binder = new PerseusLib.Data.SessionBinder() }.Deserialize(stream);
#pragma warning restore SYSLIB0011
            Assert.Equal(result.rowClusters, restored.rowClusters);
        }

        [Fact]
        public void ClusteringColumnsNeedsTwoColumns() {
            MatrixData mdata = ProcessingTests.Matrix(new float[,] {{1, 2}, {3, 4}, {5, 6}});
            IAnalysisResult result = ProcessingTests.Analyze("Hierarchical clustering", mdata,
                p => p.GetMultiChoiceParam("Columns").Value = new[] {1}, out ProcessInfo pinfo);
            Assert.Null(result);
            Assert.Equal("At least two columns are needed to cluster the columns.", pinfo.ErrString);
        }
    }
}
