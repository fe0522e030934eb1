/*
 * Lets the user pick columns, a tree direction, a distance, a linkage and cluster counts, then
 * clusters the chosen data. GetParameters offers the expression column names followed by the
 * numeric column names. AnalyzeData checks the choices and builds one float matrix from the chosen
 * columns. It then runs k-means-seeded tree clustering over the rows and/or the columns of that
 * matrix, and hands the trees and cluster counts to ClusterResult.
 */
using System;
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using BaseLib.Util;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using Utils.Num.Clust;
using Utils.Num.Distance;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Builds row and/or column trees over the chosen expression and numeric columns and shows
    /// them beside a heat map of the values (ClusterResult and ClusterControl).
    /// </summary>
    public class HierarchicalClusteringAnalysis : IMatrixAnalysis {
        /// <summary>
        /// The order is fixed by AnalyzeData: index 0 builds both trees, 1 only the row tree and 2
        /// only the column tree.
        /// </summary>
        private static readonly string[] treeChoices = {"Rows and columns", "Rows", "Columns"};
        /// <summary>
        /// AnalyzeData uses CorrelationDistance for index 1 and EuclideanDistance for any other
        /// index.
        /// </summary>
        private static readonly string[] distanceChoices = {"Euclidean", "Pearson correlation"};

        public bool HasButton {
            get { return false; }
        }

        public Bitmap DisplayImage {
            get { return null; }
        }

        public string Name {
            get { return "Hierarchical clustering"; }
        }

        public string Heading {
            get { return "Clustering"; }
        }

        public bool IsActive {
            get { return true; }
        }

        public float DisplayRank {
            get { return 0; }
        }

        public string Description {
            get {
                return "Clusters the rows and/or the columns of the matrix into trees and shows them beside a heat map of the " +
                    "values, with the row clusters, their profiles and the enrichment of categories in them.";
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
                new MultiChoiceParam("Columns") {
                    // Indices below ExpressionColumnCount are expression columns and the rest are
                    // numeric columns. With 3 expression and 2 numeric columns, the choices are 0
                    // to 4 and 0, 1, 2 start selected.
                    Values = ArrayUtils.Concat(mdata.ExpressionColumnNames, mdata.NumericColumnNames),
                    Value = Enumerable.Range(0, mdata.ExpressionColumnCount).ToArray()
                },
                new SingleChoiceParam("Tree") {Values = treeChoices},
                new SingleChoiceParam("Distance") {Values = distanceChoices},
                new SingleChoiceParam("Linkage") {Values = Enum.GetNames(typeof(Linkage))},
                new IntParam("Number of row clusters", 10),
                new IntParam("Number of column clusters", 1),
                new IntParam("Number of k-means pre-clusters", 300)
            });
        }

        /// <summary>
        /// The trees over the chosen columns; null, with the error in processInfo, when the
        /// choice does not allow them.
        /// </summary>
        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
            int[] colInds = param.GetMultiChoiceParam("Columns").Value;
            int tree = param.GetSingleChoiceParam("Tree").Value;
            // Tree 0 sets both flags, tree 1 only clusterRows and tree 2 only clusterColumns.
            bool clusterRows = tree != 2;
            bool clusterColumns = tree != 1;
            int nrowClusters = param.GetIntParam("Number of row clusters").Value;
            int ncolumnClusters = param.GetIntParam("Number of column clusters").Value;
            int nkmeans = param.GetIntParam("Number of k-means pre-clusters").Value;
            // The checks run in order and the first failure wins. Each one sets ErrString and
            // returns null, so no clustering runs.
            if (colInds.Length == 0) {
                processInfo.ErrString = "Please select at least one column.";
                return null;
            }
            if (clusterColumns && colInds.Length < 2) {
                processInfo.ErrString = "At least two columns are needed to cluster the columns.";
                return null;
            }
            // With Tree set to columns only, a single row passes this check.
            if (clusterRows && mdata.RowCount < 2) {
                processInfo.ErrString = "At least two rows are needed to cluster the rows.";
                return null;
            }
            if (nrowClusters < 1 || ncolumnClusters < 1) {
                processInfo.ErrString = "The numbers of clusters must be at least 1.";
                return null;
            }
            // One matrix serves both trees and the result, so all of them see the same column
            // order as colInds.
            float[,] data = ClusterUtil.GetDataMatrix(mdata, colInds);
            AbstractDistance distance = param.GetSingleChoiceParam("Distance").Value == 1
                ? (AbstractDistance) new CorrelationDistance()
                : new EuclideanDistance();
            // The chosen position in the name list is cast straight to Linkage.
            Linkage linkage = (Linkage) param.GetSingleChoiceParam("Linkage").Value;
            HierarchicalClustering hc = new HierarchicalClustering();
            // Both trees use the same distance, linkage and pre-cluster count; a tree is null when
            // its direction is not clustered.
            ClusterNode[] rowNodes = clusterRows
                ? hc.TreeClusterKmeans(data, MatrixAccess.Rows, distance, linkage, false, false, 1, nkmeans)
                : null;
            ClusterNode[] columnNodes = clusterColumns
                ? hc.TreeClusterKmeans(data, MatrixAccess.Columns, distance, linkage, false, false, 1, nkmeans)
                : null;
            // ClusterResult receives null for any tree that was skipped.
            return new ClusterResult(mdata, colInds, data, rowNodes, columnNodes, nrowClusters, ncolumnClusters);
        }
    }
}
