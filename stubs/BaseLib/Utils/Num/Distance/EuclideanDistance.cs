// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace Utils.Num.Distance {
	/// <summary>
	/// The Euclidean distance over the coordinates where both vectors have a value, scaled up to
	/// the full length: with k of n coordinates valid, sqrt(n/k · Σ(x-y)²). NaN when none is valid.
	/// </summary>
	[Serializable]
	public class EuclideanDistance : AbstractDistance {
		public override double Get(IList<float> x, IList<float> y) {
			double sum = 0;
			int n = 0;
			for (int i = 0; i < x.Count; i++) {
				if (float.IsNaN(x[i]) || float.IsNaN(y[i])) {
					continue;
				}
				double d = x[i] - y[i];
				sum += d * d;
				n++;
			}
			return n == 0 ? double.NaN : Math.Sqrt(sum * x.Count / n);
		}
	}
}
