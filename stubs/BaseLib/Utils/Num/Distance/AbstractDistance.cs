// Stand-in for the numeric library of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace Utils.Num.Distance {
	/// <summary>
	/// A distance between two vectors of the same length. Coordinates where either vector is NaN
	/// are left out.
	/// </summary>
	[Serializable]
	public abstract class AbstractDistance {
		public abstract double Get(IList<float> x, IList<float> y);
	}
}
