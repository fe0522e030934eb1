// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace Utils.Num.Distance {
	/// <summary>
	/// One minus Pearson's correlation over the coordinates where both vectors have a value: 0 for
	/// profiles of the same shape, 2 for mirrored ones. NaN with fewer than two such coordinates
	/// or when one vector is constant on them.
	/// </summary>
	[Serializable]
	public class PearsonCorrelationDistance : AbstractDistance {
		public override double Get(IList<float> x, IList<float> y) {
			double sx = 0, sy = 0, sxx = 0, syy = 0, sxy = 0;
			int n = 0;
			for (int i = 0; i < x.Count; i++) {
				if (float.IsNaN(x[i]) || float.IsNaN(y[i])) {
					continue;
				}
				sx += x[i];
				sy += y[i];
				sxx += x[i] * (double)x[i];
				syy += y[i] * (double)y[i];
				sxy += x[i] * (double)y[i];
				n++;
			}
			if (n < 2) {
				return double.NaN;
			}
			double vx = sxx - sx * sx / n;
			double vy = syy - sy * sy / n;
			if (vx <= 0 || vy <= 0) {
				return double.NaN;
			}
			return 1 - (sxy - sx * sy / n) / Math.Sqrt(vx * vy);
		}
	}
}
