/*
 * Encodes one categorical column of network items as ushort codes. Each distinct trimmed string
 * gets the next code in order of first appearance, and two dictionaries hold the mapping in both
 * directions. The codes for each row are stored on the matching NetworkItem. The read methods
 * fetch those codes back from the items and turn them into strings through the forward dictionary.
 */
using System;
using System.Collections.Generic;
using BaseLib.Util;
using PerseusLib.Api.NetworkApi;

namespace PerseusLib.Data.Network
{
    [Serializable]
    public class NetworkCategoryVectorData
    {
        /// <summary>
        /// Code to string, used when reading. The inverse dictionary below is string to code, used
        /// when encoding. Both are added to together, so they stay in sync.
        /// </summary>
        private readonly Dictionary<ushort, string> categoryValues = new Dictionary<ushort, string>();
        private readonly Dictionary<string, ushort> categoryValuesInv = new Dictionary<string, ushort>();

        /// <summary>
        /// vals is matched to items by position. A negative index appends a new category column to
        /// each item, and any other index overwrites that column. Rows of length zero leave their
        /// item untouched, while a row with only blank entries still stores an empty code array.
        /// </summary>
        internal NetworkCategoryVectorData(IList<string[]> vals, IList<NetworkItem> items, int index)
        {
            ushort currentNum = 0;
            // After code 65535 is assigned the flag is set, and the ushort increment wraps
            // currentNum to 0. The next unseen string then throws, which caps the column at 65536
            // distinct values. Strings already seen still encode normally.
            bool hasOverflow = false;
            for (int i = 0; i < vals.Count; i++)
            {
                string[] rowVal = vals[i];
                if (rowVal.Length > 0)
                {
                    List<ushort> rowValInts = new List<ushort>();
                    for (int j = 0; j < rowVal.Length; j++)
                    {
                        string val = rowVal[j];
                        // Null and blank entries are skipped and get no code.
                        if (val == null)
                        {
                            continue;
                        }
                        val = val.Trim();
                        if (val.Length == 0)
                        {
                            continue;
                        }
                        if (!categoryValuesInv.ContainsKey(val))
                        {
                            if (hasOverflow)
                            {
                                throw new Exception("Too many values in categorical column.");
                            }
                            categoryValuesInv.Add(val, currentNum);
                            categoryValues.Add(currentNum, val);
                            if (currentNum == ushort.MaxValue)
                            {
                                hasOverflow = true;
                            }
                            currentNum++;
                        }
                        // Duplicates are kept. The row "a", "b", "a" becomes codes 0, 1, 0 when
                        // these are the first values seen.
                        rowValInts.Add(categoryValuesInv[val]);
                    }
                    if (index < 0)
                    {
                        items[i].AddCategoryColumnVal(rowValInts.ToArray());
                    }
                    else
                    {
                        items[i].SetCategoryColumnVal(index, rowValInts.ToArray());
                    }
                }
            }
        }

        public string[] GetAt(int i, IList<NetworkItem> items, int index)
        {
            ushort[] arr = items[i].GetCategoryValAt(index);
            // An item with no codes stored at this index yields an empty array, not null.
            if (arr == null)
            {
                return new string[0];
            }
            string[] result = new string[arr.Length];
            for (int j = 0; j < result.Length; j++)
            {
                result[j] = categoryValues[arr[j]];
            }
            return result;
        }

        public string[][] GetCategoryData(IList<NetworkItem> items, int index)
        {
            string[][] result = new string[items.Count][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = GetAt(i, items, index);
            }

            return result;
        }

        /// <summary>
        /// Same as GetCategoryData, but only for the given item positions and in the order they are
        /// listed.
        /// </summary>
        public string[][] GetSubData(int[] indices, IList<NetworkItem> items, int index)
        {
            string[][] result = new string[indices.Length][];
            for (int i = 0; i < result.Length; i++)
            {
                result[i] = GetAt(indices[i], items, index);
            }
            return result;
        }

        public string[] Values
        {
            get
            {
                // Array.Sort uses the default string comparer, so Values comes back in sorted
                // order rather than in code order.
                string[] values = ArrayUtils.GetValues(categoryValues);
                Array.Sort(values);
                return values;
            }
        }
    }
}
