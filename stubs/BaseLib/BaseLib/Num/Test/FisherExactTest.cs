// Stand-in for the statistics of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace BaseLib.Num.Test {
	/// <summary>
	/// Fisher's exact test of a 2×2 contingency table.
	/// </summary>
	public static class FisherExactTest {
		private static readonly List<double> logFactorials = new List<double> { 0 };

		/// <summary>
		/// Counts the items by two properties: n11 in both, n12 in a only, n21 in b only, n22 in
		/// neither.
		/// </summary>
		public static void CalcContingency(IList<bool> a, IList<bool> b, out int n11, out int n12, out int n21, out int n22) {
			n11 = n12 = n21 = n22 = 0;
			for (int i = 0; i < a.Count; i++) {
				if (a[i]) {
					if (b[i]) {
						n11++;
					} else {
						n12++;
					}
				} else if (b[i]) {
					n21++;
				} else {
					n22++;
				}
			}
		}

		/// <summary>
		/// The two-sided p-value: the probability, with the margins fixed, of all tables that are
		/// no more likely than the one observed.
		/// </summary>
		public static double Test(int n11, int n12, int n21, int n22) {
			int row1 = n11 + n12;
			int col1 = n11 + n21;
			int n = n11 + n12 + n21 + n22;
			int min = Math.Max(0, row1 + col1 - n);
			int max = Math.Min(row1, col1);
			double observed = LogProbability(n11, row1, col1, n);
			double p = 0;
			for (int x = min; x <= max; x++) {
				double logP = LogProbability(x, row1, col1, n);
				if (logP <= observed + 1e-7) {
					p += Math.Exp(logP);
				}
			}
			return Math.Min(1, p);
		}

		/// <summary>
		/// The hypergeometric log-probability of x in the top left cell.
		/// </summary>
		private static double LogProbability(int x, int row1, int col1, int n) {
			return LogBinomial(row1, x) + LogBinomial(n - row1, col1 - x) - LogBinomial(n, col1);
		}

		private static double LogBinomial(int n, int k) {
			return LogFactorial(n) - LogFactorial(k) - LogFactorial(n - k);
		}

		/// <summary>
		/// log(n!) from a table shared by all tests, entry i the sum of log(2) to log(i), grown as
		/// larger n are asked for.
		/// </summary>
		private static double LogFactorial(int n) {
			lock (logFactorials) {
				while (logFactorials.Count <= n) {
					logFactorials.Add(logFactorials[logFactorials.Count - 1] + Math.Log(logFactorials.Count));
				}
				return logFactorials[n];
			}
		}
	}
}
