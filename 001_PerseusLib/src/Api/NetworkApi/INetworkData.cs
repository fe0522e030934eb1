/*
 * Describes a network's metadata and the annotation columns of its nodes and of its edges. Both
 * sides offer the same four column kinds, numeric, string, multi-numeric and category, each with a
 * read-only count and settable lists of names and descriptions. These are the same four kinds for
 * which a NetworkItem keeps its value lists.
 */
using System;
using System.Collections.Generic;

namespace PerseusLib.Api.NetworkApi {
    /// <summary>
    /// A network of nodes and edges, each with its own annotation columns. Not an IData, so that
    /// SingleNetworkData, which holds no workflow state, can implement it too.
    /// </summary>
    public interface INetworkData {
        string Name { get; set; }
        string Description { get; set; }
        string Origin { get; set; }
        DateTime CreationDate { get; set; }
        string User { get; set; }
        /// <summary>
        /// NetworkCount stands apart from NodeCount and EdgeCount; the interface itself fixes no
        /// relation between them.
        /// </summary>
        int NetworkCount { get; }
        int NodeCount { get; }
        /// <summary>
        /// The counts have only getters while the name and description lists have setters; nothing
        /// in the interface ties a count to the length of its lists.
        /// </summary>
        int NodeNumericColumnCount { get; }
        List<string> NodeNumericColumnNames { get; set; }
        List<string> NodeNumericColumnDescriptions { get; set; }
        int NodeStringColumnCount { get; }
        List<string> NodeStringColumnNames { get; set; }
        List<string> NodeStringColumnDescriptions { get; set; }
        int NodeMultiNumericColumnCount { get; }
        List<string> NodeMultiNumericColumnNames { get; set; }
        List<string> NodeMultiNumericColumnDescriptions { get; set; }
        int NodeCategoryColumnCount { get; }
        List<string> NodeCategoryColumnNames { get; set; }
        List<string> NodeCategoryColumnDescriptions { get; set; }
        /// <summary>
        /// The edge members mirror the node members kind for kind and in the same order.
        /// </summary>
        int EdgeCount { get; }
        int EdgeNumericColumnCount { get; }
        List<string> EdgeNumericColumnNames { get; set; }
        List<string> EdgeNumericColumnDescriptions { get; set; }
        int EdgeStringColumnCount { get; }
        List<string> EdgeStringColumnNames { get; set; }
        List<string> EdgeStringColumnDescriptions { get; set; }
        int EdgeMultiNumericColumnCount { get; }
        List<string> EdgeMultiNumericColumnNames { get; set; }
        List<string> EdgeMultiNumericColumnDescriptions { get; set; }
        int EdgeCategoryColumnCount { get; }
        List<string> EdgeCategoryColumnNames { get; set; }
        List<string> EdgeCategoryColumnDescriptions { get; set; }
    }
}
