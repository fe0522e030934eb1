using System;
using System.Collections.Generic;
using BaseLib.Util;
using System.Linq;

namespace PerseusLib.Data.Category {
	[Serializable]
	public class CategoryVector : ICategoryVectorData, ICloneable {
		/// <summary>
		/// Holds the caller's array directly, without copying, so later edits to it show through
		/// the indexer but are not reflected in the precomputed distinct values.
		/// </summary>
		private readonly string[][] categoryData;

		private readonly HashSet<string> categoryValues = new HashSet<string>();

		internal CategoryVector(string[][] vals) {
			categoryData = vals;
			categoryValues = GetValues(vals);
		}

		public string[] this[int i] => categoryData[i];

		public string[][] CategoryData => categoryData;

		public string[][] GetSubData(int[] indices) {
			return ArrayUtils.SubArray(categoryData, indices);
		}

		/// <summary>
		/// Keeps the given rows in the given order.
		/// </summary>
		public CategoryVector SubArray(int[] indices) {
			return new CategoryVector(GetSubData(indices));
		}

		/// <summary>
		/// Copies the outer array and each row's array, so edits on the clone stay on the clone.
		/// </summary>
		public object Clone() {
			string[][] vals = new string[categoryData.Length][];
			for (int i = 0; i < vals.Length; i++) {
				vals[i] = (string[])categoryData[i]?.Clone();
			}
			return new CategoryVector(vals);
		}

		/// <summary>
		/// Rebuilt and sorted on every read, so callers get a fresh array but pay the sort each
		/// time; for example rows {b,a},{a} give {a,b}.
		/// </summary>
		public string[] Values {
			get {
				string[] valuesArray = ArrayUtils.ToArray(categoryValues);
				Array.Sort(valuesArray);
				return valuesArray;
			}
		}

		/// <summary>
		/// Flattens all rows into one set, so a value repeated within or across rows is kept once
		/// and empty rows add nothing.
		/// </summary>
		private static HashSet<string> GetValues(IEnumerable<string[]> terms) {
			HashSet<string> vals = new HashSet<string>();
			foreach (string s in terms.SelectMany(s => s)) {
				vals.Add(s);
			}
			return vals;
		}
	}
}
