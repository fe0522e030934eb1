// Stand-in for the table model of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;

namespace BaseLib.Forms.Table {
	/// <summary>
	/// One annotation row: a value for each column, empty until set.
	/// </summary>
	[Serializable]
	public class DataAnnotationRow {
		private readonly Dictionary<int, object> values = new Dictionary<int, object>();

		public object this[int col] {
			get { return values.TryGetValue(col, out object value) ? value : null; }
			set { values[col] = value; }
		}
	}
}
