// Stand-in for the numeric helpers of the outside libraries: only the members this project calls.
using System;

namespace BaseLib.Num {
	/// <summary>
	/// Random numbers with the permutations the statistics need.
	/// </summary>
	public class Random2 : Random {
		public Random2() { }

		public Random2(int seed) : base(seed) { }

		/// <summary>
		/// A random order of 0 to n-1 (Fisher-Yates shuffle).
		/// </summary>
		public int[] NextPermutation(int n) {
			int[] result = new int[n];
			for (int i = 0; i < n; i++) {
				result[i] = i;
			}
			for (int i = n - 1; i > 0; i--) {
				int j = Next(i + 1);
				int t = result[i];
				result[i] = result[j];
				result[j] = t;
			}
			return result;
		}
	}
}
