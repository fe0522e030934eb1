/*
 * Removes cluster-specific column effects from an expression matrix, working in place on the array
 * from mdata.ExpressionValues. Each row is first z-scored, and its mean and standard deviation are
 * saved. Rows are then clustered hierarchically and the tree is cut into the requested number of
 * clusters. Within each cluster, every column is centered on its cluster mean, ignoring NaN.
 * Finally each row is mapped back to its own scale and offset, so the steps must run in this
 * order.
 */
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PluginBasic.Hclust;
using System.Drawing;
using System.Linq;
using BaseLib.Util;
using Utils;
using Utils.Num;
using Utils.Num.Clust;
using Utils.Num.Distance;

namespace PluginBasic.Norm {
    public class ClusterNorm : IMatrixProcessing {
        public bool HasButton {
            get { return false; }
        }

        public Bitmap DisplayImage {
            get { return null; }
        }

        public string Name {
            get { return "Cluster normalization"; }
        }

        public float DisplayRank {
            get { return 0; }
        }

        public string Description {
            get { return ""; }
        }

        public string HelpOutput {
            get { return ""; }
        }

        public string[] HelpSupplTables {
            get { return new string[0]; }
        }

        public int NumSupplTables {
            get { return 0; }
        }

        /// <summary>
        /// Hidden in builds whose version type is PubUnstable.
        /// </summary>
        public bool IsActive {
            get { return BuildType.versionType != VersionType.PubUnstable; }
        }

        public string Heading {
            get { return "Normalization"; }
        }

        public string[] HelpDocuments {
            get { return new string[0]; }
        }

        public int NumDocuments {
            get { return 0; }
        }

        public string Url {
            get {
                return "http://203.0.113.17/perseus_doku/doku.php?id=perseus:activities:MatrixProcessing:Normalization:ClusterNorm";
            }
        }

        /// <summary>
        /// Processing runs on a single thread whatever the parameters.
        /// </summary>
        public int GetMaxThreads(Parameters parameters) {
            return 1;
        }

        public void ProcessData(IMatrixData mdata, Parameters param, ref IMatrixData[] supplTables,
            ref IDocumentData[] documents, ProcessInfo processInfo) {
            int nclu = param.GetIntParam("Number of clusters").Value;
            // The cut below needs at least two clusters and one merge more than it keeps.
            if (nclu < 2 || nclu >= mdata.RowCount) {
                processInfo.ErrString = "The number of clusters must be at least 2 and below the number of rows.";
                return;
            }

            // Later writes go into this array, changing values in place rather than in a new
            // matrix.
            float[,] data = mdata.ExpressionValues;
            int nrow = data.GetLength(0), ncol = data.GetLength(1);
            double[] means = new double[nrow], stddevs = new double[nrow];
            for (int i = 0; i < nrow; i++) {
                double[] a = new double[ncol];
                for (int j = 0; j < ncol; j++) {
                    a[j] = data[i, j];
                }
                // Returns the row mean and writes the standard deviation through the ref argument;
                // both are kept for the final back-transform.
                means[i] = ArrayUtils.MeanAndStddev(a, ref stddevs[i]);
                for (int j = 0; j < ncol; j++)
                    data[i, j] = (float)((data[i, j] - means[i]) / stddevs[i]);
            }

            HierarchicalClustering hc = new HierarchicalClustering();
            // Clusters rows by Euclidean distance with average linkage on the standardized values,
            // so rows group by profile shape rather than level.
            var tree = hc.TreeClusterKmeans(data, MatrixAccess.Rows, new EuclideanDistance(), Linkage.Average, false, false, 1, 300);
            int[] _, start, end, clusterSize, itemOrderInv;
            HierarchicalClustering.CalcTree(tree, out _, out start, out end, out clusterSize, out itemOrderInv);
            // Cuts midway between the distances of two tree nodes; for 10 rows there are 9 nodes,
            // and with nclu 3 the nodes at indices 7 and 6 are used.
            double cutoff = 0.5 * (tree[tree.Length - nclu + 1].distance + tree[tree.Length - nclu].distance);
            var clusters = ClusterUtil.DefineClusters(cutoff, tree);

            foreach (int cluster in clusters) {
                // Maps a cluster to its rows through the start, end and inverse item order
                // computed by CalcTree.
                int[] rowInds = ClusterUtil.RowIndsFromCluster(cluster, start, end, itemOrderInv);
                int[] numObs = new int[ncol];
                double[] columnMeans = new double[ncol];
                foreach (int i in rowInds) {
                    for (int j = 0; j < ncol; j++) {
                        float x = data[i, j];
                        // NaN cells add nothing to the sum or count; an all-NaN column gives 0/0 =
                        // NaN, which only meets cells that are NaN already.
                        if (float.IsNaN(x))
                            continue;
                        columnMeans[j] += x;
                        numObs[j]++;
                    }
                }
                for (int j = 0; j < ncol; j++)
                    columnMeans[j] /= numObs[j];
                foreach (int i in rowInds)
                    for (int j = 0; j < ncol; j++)
                        data[i, j] -= (float)columnMeans[j];
            }

            // Restores scale: a row with mean 5 and sd 2 and a centered value of 0.5 becomes 0.5 *
            // 2 + 5 = 6.
            for (int i = 0; i < nrow; i++)
                for (int j = 0; j < ncol; j++)
                    data[i, j] = (float)(data[i, j] * stddevs[i] + means[i]);
        }

        /// <summary>
        /// Offers one integer parameter, defaulting to 3 clusters.
        /// </summary>
        public Parameters GetParameters(IMatrixData mdata, ref string errorString) {
            return new Parameters(new Parameter[] {new IntParam("Number of clusters", 3)});
        }
    }
}
