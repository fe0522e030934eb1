/*
 * Holds one node's or edge's annotation values, one list per column kind, where a value's position
 * in its list is its column index within that kind. Add methods append, so values must be added in
 * column order; Get, Set and Remove then address them by that index. Only category values tolerate
 * gaps: their setter pads and their getter gives null past the end.
 */
using System;
using System.Collections.Generic;

namespace PerseusLib.Data.Network {
    /// <summary>
    /// One node or edge of a network with its values per annotation column. Category values are
    /// stored as the codes that NetworkCategoryVectorData hands out.
    /// </summary>
    [Serializable]
    public class NetworkItem {
        private readonly List<double> numericVals = new List<double>();
        private readonly List<string> stringVals = new List<string>();
        private readonly List<double[]> multiNumericVals = new List<double[]>();
        /// <summary>
        /// Unlike the other lists, this one may hold null entries for category columns that were
        /// never set.
        /// </summary>
        private readonly List<ushort[]> categoryVals = new List<ushort[]>();

        public void AddNumericColumnVal(double val) {
            numericVals.Add(val);
        }

        public void AddStringColumnVal(string val) {
            stringVals.Add(val);
        }

        public void AddMultiNumericColumnVal(double[] val) {
            multiNumericVals.Add(val);
        }

        public void AddCategoryColumnVal(ushort[] val) {
            categoryVals.Add(val);
        }

        public double GetNumericValAt(int index) {
            return numericVals[index];
        }

        public string GetStringValAt(int index) {
            return stringVals[index];
        }

        public double[] GetMultiNumericValAt(int index) {
            return multiNumericVals[index];
        }

        /// <summary>
        /// An item that never got a value for this column gives null.
        /// </summary>
        public ushort[] GetCategoryValAt(int index) {
            // Example: with two stored category values, index 5 gives null instead of throwing,
            // but index -1 passes the test and the list indexer throws.
            return index < categoryVals.Count ? categoryVals[index] : null;
        }

        /// <summary>
        /// Unlike the category setter, this needs an existing index; the List indexer throws
        /// ArgumentOutOfRangeException otherwise, and the same holds for the string and
        /// multi-numeric setters.
        /// </summary>
        public void SetNumericColumnVal(int index, double val) {
            numericVals[index] = val;
        }

        public void SetStringColumnVal(int index, string val) {
            stringVals[index] = val;
        }

        public void SetMultiNumericColumnVal(int index, double[] val) {
            multiNumericVals[index] = val;
        }

        public void SetCategoryColumnVal(int index, ushort[] val) {
            // Pads with nulls up to the index: with one stored value, index 3 adds nulls at 1, 2
            // and 3, then overwrites 3, leaving four entries.
            while (categoryVals.Count <= index) {
                categoryVals.Add(null);
            }
            categoryVals[index] = val;
        }

        /// <summary>
        /// Removing shifts the later columns down by one, so the same index has to be removed from
        /// every item to keep columns aligned across items.
        /// </summary>
        public void RemoveNumericColumnAt(int index) {
            numericVals.RemoveAt(index);
        }

        public void RemoveStringColumnAt(int index) {
            stringVals.RemoveAt(index);
        }

        public void RemoveMultiNumericColumnAt(int index) {
            multiNumericVals.RemoveAt(index);
        }

        public void ClearNumericVals() {
            numericVals.Clear();
        }

        public void ClearStringVals() {
            stringVals.Clear();
        }

        public void ClearMultiNumericVals() {
            multiNumericVals.Clear();
        }
    }

    /// <summary>
    /// The node and edge subclasses add no members; they tell nodes and edges apart only by type.
    /// </summary>
    [Serializable]
    public class NetworkItemNode : NetworkItem { }

    [Serializable]
    public class NetworkItemEdge : NetworkItem { }
}
