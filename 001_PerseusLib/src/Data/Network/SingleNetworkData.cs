/*
 * Holds one network's descriptive metadata plus separate node and edge annotation tables, each
 * split into numeric, string, multi-numeric and category columns. For every column kind the class
 * keeps a count, a list of names, a list of descriptions and a list of values. Callers can replace
 * the name, description and value lists, but the value lists have private getters, so their
 * contents can be read only from inside the class. The counts are public to read but can be set
 * only inside the class.
 */
using System;
using System.Collections.Generic;

using PerseusApi.Generic;

using PerseusLib.Api.NetworkApi;

namespace PerseusLib.Data.Network {
    /// <summary>
    /// Represents a single network data set
    /// </summary>
    [Serializable]
    public sealed partial class SingleNetworkData : INetworkData {

        /// <summary>
        /// Has no public accessor at all, so the node array can be reached only from inside the
        /// class.
        /// </summary>
        private NetworkItemNode[] Nodes { get; set; }

        #region Description

        public string Name { get; set; }
        public string Description { get; set; }
        public string Origin { get; set; }
        /// <summary>
        /// If never assigned, this holds DateTime.MinValue rather than null, because DateTime is a
        /// value type.
        /// </summary>
        public DateTime CreationDate { get; set; }
        public string User { get; set; }

        #endregion

        #region Node columns

        /// <summary>
        /// This is not computed from the column lists, so it reads 0 until the class itself assigns
        /// it.
        /// </summary>
        public int NodeCount { get; private set; }

        #region Numeric columns

        public int NodeNumericColumnCount { get; private set; }

        public List<string> NodeNumericColumnNames { get; set; }

        public List<string> NodeNumericColumnDescriptions { get; set; }

        /// <summary>
        /// A caller can assign these values but cannot read them back through this property. The
        /// list reference is stored as given, so later changes made by the caller to that list
        /// remain visible here.
        /// </summary>
        public List<double[]> NodeNumericColumns { private get; set; }

        #endregion

        #region String columns

        public int NodeStringColumnCount { get; private set; }

        public List<string> NodeStringColumnNames { get; set; }

        public List<string> NodeStringColumnDescriptions { get; set; }

        public List<string[]> NodeStringColumns { private get; set; }

        #endregion

        #region Multi numeric columns

        public int NodeMultiNumericColumnCount { get; private set; }

        public List<string> NodeMultiNumericColumnNames { get; set; }

        public List<string> NodeMultiNumericColumnDescriptions { get; set; }

        public List<double[][]> NodeMultiNumericColumns { private get; set; }

        #endregion

        #region Category columns

        public int NodeCategoryColumnCount { get; private set; }

        public List<string> NodeCategoryColumnNames { get; set; }

        public List<string> NodeCategoryColumnDescriptions { get; set; }

        public List<string[][]> NodeCategoryColumns { private get; set; }

        #endregion

        #endregion

        #region Edge columns

        /// <summary>
        /// This follows the same rule as NodeCount: it is readable by anyone, settable only inside
        /// the class, and 0 until assigned.
        /// </summary>
        public int EdgeCount { get; private set; }

        #region Numeric columns

        public int EdgeNumericColumnCount { get; private set; }

        public List<string> EdgeNumericColumnNames { get; set; }

        public List<string> EdgeNumericColumnDescriptions { get; set; }

        public List<double[]> EdgeNumericColumns { private get; set; }

        #endregion

        #region String columns

        public int EdgeStringColumnCount { get; private set; }

        public List<string> EdgeStringColumnNames { get; set; }

        public List<string> EdgeStringColumnDescriptions { get; set; }

        public List<string[]> EdgeStringColumns { private get; set; }

        #endregion

        #region Multi numeric columns

        public int EdgeMultiNumericColumnCount { get; private set; }

        public List<string> EdgeMultiNumericColumnNames { get; set; }

        public List<string> EdgeMultiNumericColumnDescriptions { get; set; }

        public List<double[][]> EdgeMultiNumericColumns { private get; set; }

        #endregion

        #region Category columns

        public int EdgeCategoryColumnCount { get; private set; }

        public List<string> EdgeCategoryColumnNames { get; set; }

        public List<string> EdgeCategoryColumnDescriptions { get; set; }

        /// <summary>
        /// This is write-only from outside like the other value lists, which leaves edge category
        /// data readable only through the class itself.
        /// </summary>
        public List<string[][]> EdgeCategoryColumns { private get; set; }

        #endregion

        #endregion

        // Networks
        public int NetworkCount { get; private set; }
    }
}
