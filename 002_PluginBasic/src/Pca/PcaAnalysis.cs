using System;
using System.Drawing;
using System.Linq;
using BaseLib.Param;
using MathNet.Numerics.LinearAlgebra;
using MathNet.Numerics.LinearAlgebra.Factorization;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PluginBasic.Pca {
    /// <summary>
    /// Principal components of the expression columns. The columns are the points (their
    /// projections are plotted) and the rows the variables (their loadings are plotted); each row
    /// is centred on its mean. Rows lacking a finite value are left out, so the result holds a
    /// copy of the matrix with only the complete rows.
    /// </summary>
    public class PcaAnalysis : IMatrixAnalysis {
        public string Name {
            get { return "Principal component analysis"; }
        }

        public string Heading {
            get { return "Clustering/PCA"; }
        }

        public string Description {
            get { return "Principal components of the expression columns: projections of the columns, loadings " +
                "of the rows and the variance each component explains, in 1D, 2D and 3D plots."; }
        }

        public bool IsActive {
            get { return true; }
        }

        public bool HasButton {
            get { return false; }
        }

        public float DisplayRank {
            get { return 10; }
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

        public Parameters GetParameters(IMatrixData mdata, ref string errString) {
            return new Parameters();
        }

        public IAnalysisResult AnalyzeData(IMatrixData mdata, Parameters param, ProcessInfo processInfo) {
            int m = mdata.ExpressionColumnCount;
            if (m < 2) {
                processInfo.ErrString = "The matrix needs at least two expression columns.";
                return null;
            }
            int[] rows = Enumerable.Range(0, mdata.RowCount).Where(i => Enumerable.Range(0, m).All(j => IsFinite(mdata[i, j]))).ToArray();
            if (rows.Length == 0) {
                processInfo.ErrString = "No row has a value in every expression column.";
                return null;
            }
            IMatrixData data = (IMatrixData)mdata.Clone();
            if (rows.Length < mdata.RowCount) {
                data.ExtractExpressionRows(rows);
            }
            Decompose(data.ExpressionValues, out double[,] u, out double[,] v, out double[] w, out double[] means);
            return new PcaResult(data, u, v, w, means);
        }

        private static bool IsFinite(float x) {
            return !float.IsNaN(x) && !float.IsInfinity(x);
        }

        /// <summary>
        /// Writes x (n rows, m columns) minus its row means, Y, as the sum over m components h of
        /// u[i,h]*v[j,h]. With e_h the eigenvectors and s_h² the eigenvalues of YᵀY (m x m), the
        /// projections are v[·,h] = s_h*e_h and the loadings u[·,h] = Y*e_h/s_h (unit length).
        /// w[h] is s_h²'s percentage of the sum of all. A component without variance (at most
        /// 1e-10 of the largest) gets zero loadings, projections and w. Each component's sign makes
        /// its projection farthest from zero positive. The components stay in the order the
        /// decomposition gives them (ascending); PcaResult.order sorts them by w.
        /// </summary>
        internal static void Decompose(float[,] x, out double[,] u, out double[,] v, out double[] w, out double[] means) {
            int n = x.GetLength(0);
            int m = x.GetLength(1);
            means = new double[n];
            Matrix<double> y = Matrix<double>.Build.Dense(n, m);
            for (int i = 0; i < n; i++) {
                double sum = 0;
                for (int j = 0; j < m; j++) {
                    sum += x[i, j];
                }
                means[i] = sum / m;
                for (int j = 0; j < m; j++) {
                    y[i, j] = x[i, j] - means[i];
                }
            }
            Evd<double> evd = y.TransposeThisAndMultiply(y).Evd(Symmetricity.Symmetric);
            Matrix<double> e = evd.EigenVectors;
            Matrix<double> ye = y * e;
            double[] lambda = evd.EigenValues.Select(c => Math.Max(c.Real, 0)).ToArray();
            double eps = 1e-10 * lambda.Max();
            bool[] kept = lambda.Select(l => l > 0 && l > eps).ToArray();
            double total = Enumerable.Range(0, m).Where(h => kept[h]).Sum(h => lambda[h]);
            u = new double[n, m];
            v = new double[m, m];
            w = new double[m];
            for (int h = 0; h < m; h++) {
                if (!kept[h]) {
                    continue;
                }
                w[h] = 100 * lambda[h] / total;
                double s = Math.Sqrt(lambda[h]);
                int far = 0;
                for (int j = 1; j < m; j++) {
                    if (Math.Abs(e[j, h]) > Math.Abs(e[far, h])) {
                        far = j;
                    }
                }
                double sign = e[far, h] < 0 ? -1 : 1;
                for (int j = 0; j < m; j++) {
                    v[j, h] = sign * s * e[j, h];
                }
                for (int i = 0; i < n; i++) {
                    u[i, h] = sign * ye[i, h] / s;
                }
            }
        }
    }
}
