// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;

namespace Utils.Num.Clust {
	/// <summary>
	/// k-means clustering of the rows of a matrix: k-means++ seeding, then Lloyd's iterations until
	/// no row changes its cluster. Missing values (NaN) are left out of distances and means.
	/// </summary>
	public static class KmeansClustering {
		private const int maxIterations = 1000;

		/// <summary>
		/// centers holds one row per cluster; clusterOfRow the cluster index of each row. With k at
		/// least the row count every row is its own cluster. The work is done on one thread.
		/// </summary>
		public static void GenerateClusters(float[,] data, int k, int nthreads, out float[,] centers, out int[] clusterOfRow) {
			int n = data.GetLength(0);
			int m = data.GetLength(1);
			k = Math.Min(k, n);
			clusterOfRow = new int[n];
			centers = new float[k, m];
			if (k == 0) {
				return;
			}
			Seed(data, k, centers);
			for (int i = 0; i < n; i++) {
				clusterOfRow[i] = -1;
			}
			for (int iter = 0; iter < maxIterations; iter++) {
				bool changed = false;
				for (int i = 0; i < n; i++) {
					int best = Nearest(data, i, centers, out double _);
					if (best != clusterOfRow[i]) {
						clusterOfRow[i] = best;
						changed = true;
					}
				}
				if (!changed) {
					break;
				}
				UpdateCenters(data, clusterOfRow, centers);
			}
		}

		/// <summary>
		/// k-means++ with a seed fixed by the data's size, so that a clustering can be repeated: the
		/// first center is a random row, each next one is drawn with probability proportional to the
		/// squared distance to the nearest center chosen so far.
		/// </summary>
		private static void Seed(float[,] data, int k, float[,] centers) {
			int n = data.GetLength(0);
			Random random = new Random(n * 31 + k);
			CopyRow(data, random.Next(n), centers, 0);
			double[] d2 = new double[n];
			for (int c = 1; c < k; c++) {
				double total = 0;
				for (int i = 0; i < n; i++) {
					double d = Distance(data, i, centers, NearestIn(data, i, centers, c));
					d2[i] = double.IsNaN(d) ? 0 : d * d;
					total += d2[i];
				}
				int chosen = 0;
				if (total > 0) {
					double r = random.NextDouble() * total;
					for (double sum = d2[0]; sum < r && chosen < n - 1; sum += d2[++chosen]) { }
				} else {
					chosen = c;
				}
				CopyRow(data, chosen, centers, c);
			}
		}

		private static void CopyRow(float[,] data, int row, float[,] centers, int c) {
			for (int j = 0; j < data.GetLength(1); j++) {
				centers[c, j] = data[row, j];
			}
		}

		private static int Nearest(float[,] data, int row, float[,] centers, out double distance) {
			int best = NearestIn(data, row, centers, centers.GetLength(0));
			distance = Distance(data, row, centers, best);
			return best;
		}

		private static int NearestIn(float[,] data, int row, float[,] centers, int count) {
			int best = 0;
			double bestDistance = double.MaxValue;
			for (int c = 0; c < count; c++) {
				double d = Distance(data, row, centers, c);
				if (!double.IsNaN(d) && d < bestDistance) {
					bestDistance = d;
					best = c;
				}
			}
			return best;
		}

		private static double Distance(float[,] data, int row, float[,] centers, int c) {
			double sum = 0;
			int valid = 0;
			for (int j = 0; j < data.GetLength(1); j++) {
				float x = data[row, j];
				float y = centers[c, j];
				if (float.IsNaN(x) || float.IsNaN(y)) {
					continue;
				}
				sum += (x - y) * (x - y);
				valid++;
			}
			return valid == 0 ? double.NaN : Math.Sqrt(sum * data.GetLength(1) / valid);
		}

		/// <summary>
		/// Each center becomes the mean of its rows; a cluster that lost all its rows keeps its
		/// center.
		/// </summary>
		private static void UpdateCenters(float[,] data, int[] clusterOfRow, float[,] centers) {
			int k = centers.GetLength(0);
			int m = data.GetLength(1);
			double[,] sums = new double[k, m];
			int[,] counts = new int[k, m];
			for (int i = 0; i < clusterOfRow.Length; i++) {
				for (int j = 0; j < m; j++) {
					if (!float.IsNaN(data[i, j])) {
						sums[clusterOfRow[i], j] += data[i, j];
						counts[clusterOfRow[i], j]++;
					}
				}
			}
			for (int c = 0; c < k; c++) {
				for (int j = 0; j < m; j++) {
					if (counts[c, j] > 0) {
						centers[c, j] = (float)(sums[c, j] / counts[c, j]);
					}
				}
			}
		}
	}
}
