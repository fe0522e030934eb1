/*
 * Assigns every row of the expression matrix to one of a user-chosen number of k-means clusters
 * and records the result as a new category column. ProcessData copies the expression values into a
 * plain float matrix, hands it to KmeansClustering.GenerateClusters, then turns each row's integer
 * cluster label into a one-element category entry. GetParameters defines the two parameters that
 * ProcessData reads back by name, so the name strings in both methods must stay identical.
 */
using PerseusApi.Generic;
using PerseusApi.Matrix;
using BaseLib.Param;
using System.Drawing;
using PluginBasic.Properties;
using Utils.Num;
using Utils.Num.Clust;

namespace PluginBasic.Cluster {
    public class GenericClusteringProc : IMatrixProcessing {

        public bool HasButton {
            get { return false; }
        }

        public Bitmap DisplayImage {
            get { return Resources.kmeans; }
        }

        public string Description {
            get { return "Collection of cluster algorithms without graphical output."; }
        }

        public string Name {
            get { return "Generic clustering"; }
        }

        public bool IsActive {
            get { return true; }
        }

        public string Heading {
            get { return "Clustering"; }
        }

        public string HelpOutput { get { return null; } }
        public string[] HelpSupplTables { get { return new string[0]; } }
        public int NumSupplTables { get { return 0; } }

        public float DisplayRank {
            get { return 8; }
        }

        public string[] HelpDocuments { get { return new string[0]; } }
        public int NumDocuments { get { return 0; } }

        public string Url { get { return "http://203.0.113.17/perseus_doku/doku.php?id=perseus:activities:MatrixProcessing:Clustering:GenericClusteringProc"; } }

        /// <summary>
        /// The clustering runs on a single thread, so the host is told it needs only one.
        /// </summary>
        public int GetMaxThreads(Parameters parameters) {
            return 1;
        }

        public void ProcessData(IMatrixData mdata, Parameters param, ref IMatrixData[] supplTables, ref PerseusApi.Document.IDocumentData[] documents, ProcessInfo processInfo) {
            int cm = param.GetSingleChoiceParam("Method").Value;
            int numClusters = param.GetIntParam("Number of clusters").Value;
            // Only expression columns are copied; numeric columns of the matrix do not take part
            // in the clustering.
            float[,] data = new float[mdata.RowCount, mdata.ExpressionColumnCount];
            for (int i = 0; i < mdata.RowCount; i++) {
                for (int j = 0; j < mdata.ExpressionColumnCount; j++)
                    data[i, j] = mdata[i, j];
            }
            float[,] cent;
            int[] clust;
            // clust receives one label per row of data, and cent the cluster centres, which are
            // not used further here.
            KmeansClustering.GenerateClusters(data, numClusters, 1, out cent, out clust);
            // Each row gets a single category value built from its label, e.g. label 3 becomes
            // "Cluster 3".
            string[][] clusterAnnotation = new string[clust.Length][];
            for (int i = 0; i < clusterAnnotation.Length; i++)
                clusterAnnotation[i] = new[]{"Cluster " + clust[i]};
            mdata.AddCategoryColumn("Clusters", "", clusterAnnotation);
        }

        public Parameters GetParameters(IMatrixData mdata, ref string errorString) {
            // The number of clusters defaults to 10; "Method" currently offers only K-means.
            return new Parameters(new Parameter[] { new SingleChoiceParam("Method") { Values = new[] { "K-means" } }, new IntParam("Number of clusters", 10)});
        }
    }
}
