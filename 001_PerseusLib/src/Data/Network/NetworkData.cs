/*
 * Stores a network as two arrays of item objects, nodes and edges, each carrying typed annotation
 * columns, and connects that data kind to the workflow framework. Numeric, string and
 * multi-numeric values live on the items themselves, while the names and descriptions of those
 * columns are kept here in parallel lists, so a column index means the same position on every item
 * and in both lists. Category columns are kept instead as NetworkCategoryVectorData objects built
 * from the item array. The second half supplies workflow node factories and deferred actions that
 * cast the generic plugin interfaces to their network forms and pass this instance to them. The
 * constructor calls Clear so every list starts non-null, and Dispose sets them all back to null.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Api.NetworkApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Network {
    /// <summary>
    /// Marked serializable, so instance fields such as the node and edge arrays and all column
    /// lists are part of the serialized state; the static serial counter is not, since static
    /// fields are never serialized.
    /// </summary>
    [Serializable]
    public sealed class NetworkData : InternalData, INetworkData {
        /// <summary>
        /// Node items in row order; a row argument in the getters below is a position in this
        /// array, and every per-node value array passed in is read by the same positions.
        /// </summary>
        private NetworkItemNode[] nodes;
        /// <summary>
        /// Each names list has a descriptions partner: every Add appends to both, every Remove
        /// deletes the same index from both, and the column counts are read from the names list
        /// alone.
        /// </summary>
        private List<string> nodeCategoryColumnNames, nodeCategoryColumnDescriptions;
        private List<string> nodeNumericColumnNames, nodeNumericColumnDescriptions;
        private List<string> nodeStringColumnNames, nodeStringColumnDescriptions;
        private List<string> nodeMultiNumericColumnNames, nodeMultiNumericColumnDescriptions;

        /// <summary>
        /// One entry per node category column, in the same order as nodeCategoryColumnNames; unlike
        /// the other column kinds these values are not stored on the node items. The constructor's
        /// call to Clear replaces this initial list.
        /// </summary>
        private List<NetworkCategoryVectorData> nodeCategoryColumnData = new List<NetworkCategoryVectorData>();

        /// <summary>
        /// Edge items, handled by the Edge methods exactly as Nodes is handled by the Node methods.
        /// </summary>
        private NetworkItemEdge[] edges;
        private List<string> edgeCategoryColumnNames, edgeCategoryColumnDescriptions;
        private List<string> edgeNumericColumnNames, edgeNumericColumnDescriptions;
        private List<string> edgeStringColumnNames, edgeStringColumnDescriptions;
        private List<string> edgeMultiNumericColumnNames, edgeMultiNumericColumnDescriptions;

        /// <summary>
        /// Edge counterpart of nodeCategoryColumnData, aligned with edgeCategoryColumnNames.
        /// </summary>
        private List<NetworkCategoryVectorData> edgeCategoryColumnData = new List<NetworkCategoryVectorData>();

        /// <summary>
        /// Shared by all instances and incremented by each constructor call, so every new
        /// NetworkData, including those made by Clone and CreateNewInstance, gets the next Id; the
        /// first instance gets 1.
        /// </summary>
        public static int serial = 0;
        public NetworkData() {
            Id = ++serial;
            // Clear builds empty arrays and lists, so the add, remove and get methods can be
            // called on a fresh instance without meeting a null list or array.
            Clear();
        }

        /// <summary>
        /// Private wrapper over the nodes field; the node methods dereference it without a null
        /// check, so after Dispose they throw NullReferenceException.
        /// </summary>
        private NetworkItemNode[] Nodes {
            get { return nodes; }
            set { nodes = value; }
        }

        /// <summary>
        /// Null-safe, returning 0 after Dispose as well as after Clear.
        /// </summary>
        public int NodeCount {
            get { return Nodes == null ? 0 : Nodes.Length; }
        }

        #region Node Numeric Data
        /// <summary>
        /// Counted from the names list, not from the values on the items; the NodeNumericColumns
        /// setter changes item values without touching names, so the two can disagree if a caller
        /// sets only one side.
        /// </summary>
        public int NodeNumericColumnCount {
            get { return NodeNumericColumnNames != null ? NodeNumericColumnNames.Count : 0; }
        }

        /// <summary>
        /// The list is returned and stored by reference, so changes the caller makes to it are seen
        /// here and the other way round.
        /// </summary>
        public List<string> NodeNumericColumnNames {
            get { return nodeNumericColumnNames; }
            set { nodeNumericColumnNames = value; }
        }

        public List<string> NodeNumericColumnDescriptions {
            get { return nodeNumericColumnDescriptions; }
            set { nodeNumericColumnDescriptions = value; }
        }

        /// <summary>
        /// Write-only bulk replacement: every node's numeric values are cleared, then the columns
        /// are added in order, one value per node. Each inner array needs at least NodeCount
        /// entries; names and descriptions stay as they were and must be set separately. Example
        /// with two nodes and value {{1,2},{3,4}}: node 0 receives 1 then 3, node 1 receives 2 then
        /// 4.
        /// </summary>
        public List<double[]> NodeNumericColumns {
            set {
                foreach (NetworkItemNode node in Nodes) {
                    node.ClearNumericVals();
                }
                foreach (double[] vals in value) {
                    for (int j = 0; j < Nodes.Length; j++) {
                        NetworkItemNode node = Nodes[j];
                        node.AddNumericColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Gathers one column across all nodes into a new array of length NodeCount, reading each
        /// node's value at the given column index; with no nodes the result is an empty array.
        /// </summary>
        public double[] NodeGetNumericColumnAt(int index) {
            double[] result = new double[Nodes.Length];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Nodes[i].GetNumericValAt(index);
            }
            return result;
        }

        /// <summary>
        /// Column index comes first, row second; row indexes Nodes directly.
        /// </summary>
        public double NodeGetNumericColumnEntryAt(int index, int row) {
            return Nodes[row].GetNumericValAt(index);
        }

        /// <summary>
        /// Overwrites an existing column node by node; vals needs at least NodeCount entries, and
        /// names are unchanged because the column already exists.
        /// </summary>
        public void NodeSetNumericColumnAt(double[] vals, int index) {
            for (int i = 0; i < Nodes.Length; i++) {
                Nodes[i].SetNumericColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Values are dropped from every node first, then the name and description at the same
        /// index, so every later column moves down by one position on the nodes and in both lists
        /// alike.
        /// </summary>
        public void NodeRemoveNumericColumnAt(int index) {
            foreach (NetworkItemNode node in Nodes) {
                node.RemoveNumericColumnAt(index);
            }
            NodeNumericColumnNames.RemoveAt(index);
            NodeNumericColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Appends one value per node, then records the name; a name already present gets
        /// underscores added until it is unique, e.g. with "Intensity" and "Intensity_" present, a
        /// new "Intensity" is stored as "Intensity__". The description is stored as given, and the
        /// new column's index equals the count before the call.
        /// </summary>
        public void NodeAddNumericColumn(string name, string description, double[] vals) {
            // Runs before the name is recorded, so if vals is shorter than the node array the
            // indexing throws with earlier nodes already extended and no name added.
            for (int i = 0; i < Nodes.Length; ++i) {
                Nodes[i].AddNumericColumnVal(vals[i]);
            }
            // List.Contains compares strings ordinally and case-sensitively, so "intensity" does
            // not clash with "Intensity".
            while (NodeNumericColumnNames.Contains(name)) {
                name += "_";
            }
            NodeNumericColumnNames.Add(name);
            NodeNumericColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Adds one column at a time through NodeAddNumericColumn, so each name is made unique
        /// against those already present, including ones added earlier in this same call;
        /// descriptions and vals need at least names.Count entries.
        /// </summary>
        public void NodeAddNumericColumns(IList<string> names, IList<string> descriptions, IList<double[]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                NodeAddNumericColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// The name lists are replaced by new empty lists rather than cleared, so a list obtained
        /// earlier from NodeNumericColumnNames keeps its old contents; every node's numeric values
        /// are cleared.
        /// </summary>
        public void NodeClearNumericColumns() {
            NodeNumericColumnNames = new List<string>();
            NodeNumericColumnDescriptions = new List<string>();
            foreach (NetworkItemNode node in Nodes) {
                node.ClearNumericVals();
            }
        }
        #endregion

        #region Node String Data
        /// <summary>
        /// String columns follow the same bookkeeping as numeric columns, with string values held
        /// on the nodes.
        /// </summary>
        public int NodeStringColumnCount {
            get { return NodeStringColumnNames != null ? NodeStringColumnNames.Count : 0; }
        }

        public List<string> NodeStringColumnNames {
            get { return nodeStringColumnNames; }
            set { nodeStringColumnNames = value; }
        }

        public List<string> NodeStringColumnDescriptions {
            get { return nodeStringColumnDescriptions; }
            set { nodeStringColumnDescriptions = value; }
        }

        /// <summary>
        /// Same clear-then-add scheme as NodeNumericColumns, with value[k][j] added to node j;
        /// names and descriptions are left alone.
        /// </summary>
        public List<string[]> NodeStringColumns {
            set {
                foreach (NetworkItemNode node in Nodes) {
                    node.ClearStringVals();
                }
                foreach (var vals in value) {
                    for (int j = 0; j < Nodes.Length; j++) {
                        NetworkItemNode node = Nodes[j];
                        node.AddStringColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Returns a new array, so writing into it does not change the nodes; NodeSetStringColumnAt
        /// is the way to write back.
        /// </summary>
        public string[] NodeGetStringColumnAt(int index) {
            string[] result = new string[Nodes.Length];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Nodes[i].GetStringValAt(index);
            }
            return result;
        }

        /// <summary>
        /// Column index first, row second, as for the numeric entry getter.
        /// </summary>
        public string NodeGetStringColumnEntryAt(int index, int row) {
            return Nodes[row].GetStringValAt(index);
        }

        /// <summary>
        /// vals needs at least NodeCount entries; the column must already exist on each node.
        /// </summary>
        public void NodeSetStringColumnAt(String[] vals, int index) {
            for (int i = 0; i < Nodes.Length; i++) {
                Nodes[i].SetStringColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Same order as the numeric removal: node values first, then name and description at that
        /// index.
        /// </summary>
        public void NodeRemoveStringColumnAt(int index) {
            foreach (NetworkItemNode node in Nodes) {
                node.RemoveStringColumnAt(index);
            }
            NodeStringColumnNames.RemoveAt(index);
            NodeStringColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Same value-first, name-second order and underscore de-duplication as
        /// NodeAddNumericColumn; string names live in their own list, so a string column may share
        /// a name with a numeric one.
        /// </summary>
        public void NodeAddStringColumn(string name, string description, string[] vals) {
            for (int i = 0; i < Nodes.Length; ++i) {
                Nodes[i].AddStringColumnVal(vals[i]);
            }
            while (NodeStringColumnNames.Contains(name)) {
                name += "_";
            }
            NodeStringColumnNames.Add(name);
            NodeStringColumnDescriptions.Add(description);
        }

        /// <summary>
        /// names.Count drives the loop; descriptions and vals must each be at least that long.
        /// </summary>
        public void NodeAddStringColumns(IList<string> names, IList<string> descriptions, IList<String[]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                NodeAddStringColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// New name lists and cleared string values on every node, as for the numeric columns.
        /// </summary>
        public void NodeClearStringColumns() {
            NodeStringColumnNames = new List<string>();
            NodeStringColumnDescriptions = new List<string>();
            foreach (NetworkItemNode node in Nodes) {
                node.ClearStringVals();
            }
        }
        #endregion

        #region Node Multi Numeric Data
        /// <summary>
        /// Multi-numeric columns hold one double array per item, so a whole column is a jagged
        /// array with one inner array per node.
        /// </summary>
        public int NodeMultiNumericColumnCount {
            get { return NodeMultiNumericColumnNames != null ? NodeMultiNumericColumnNames.Count : 0; }
        }

        public List<string> NodeMultiNumericColumnNames {
            get { return nodeMultiNumericColumnNames; }
            set { nodeMultiNumericColumnNames = value; }
        }

        public List<string> NodeMultiNumericColumnDescriptions {
            get { return nodeMultiNumericColumnDescriptions; }
            set { nodeMultiNumericColumnDescriptions = value; }
        }

        /// <summary>
        /// Clear-then-add as for numeric columns, with value[k][j] being the array for node j in
        /// column k; names are not touched.
        /// </summary>
        public List<double[][]> NodeMultiNumericColumns {
            set {
                foreach (NetworkItemNode node in Nodes) {
                    node.ClearMultiNumericVals();
                }
                foreach (double[][] vals in value) {
                    for (int j = 0; j < Nodes.Length; j++) {
                        NetworkItemNode node = Nodes[j];
                        node.AddMultiNumericColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new outer array with one slot per node, each holding that node's value for the
        /// given column.
        /// </summary>
        public double[][] NodeGetMultiNumericColumnAt(int index) {
            double[][] result = new double[Nodes.Length][];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Nodes[i].GetMultiNumericValAt(index);
            }
            return result;
        }

        /// <summary>
        /// Returns the single array held by one node for one column.
        /// </summary>
        public double[] NodeGetMultiNumericColumnEntryAt(int index, int row) {
            return Nodes[row].GetMultiNumericValAt(index);
        }

        /// <summary>
        /// vals[i] goes to node i; vals needs at least NodeCount inner arrays.
        /// </summary>
        public void NodeSetMultiNumericColumnAt(double[][] vals, int index) {
            for (int i = 0; i < Nodes.Length; i++) {
                Nodes[i].SetMultiNumericColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Node values first, then name and description, keeping all three aligned.
        /// </summary>
        public void NodeRemoveMultiNumericColumnAt(int index) {
            foreach (NetworkItemNode node in Nodes) {
                node.RemoveMultiNumericColumnAt(index);
            }
            NodeMultiNumericColumnNames.RemoveAt(index);
            NodeMultiNumericColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Same value-first order and underscore de-duplication as the other column kinds; vals
        /// needs one inner array per node.
        /// </summary>
        public void NodeAddMultiNumericColumn(string name, string description, double[][] vals) {
            for (int i = 0; i < Nodes.Length; ++i) {
                Nodes[i].AddMultiNumericColumnVal(vals[i]);
            }
            while (NodeMultiNumericColumnNames.Contains(name)) {
                name += "_";
            }
            NodeMultiNumericColumnNames.Add(name);
            NodeMultiNumericColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Adds one column at a time, so duplicate names inside the same call are also made unique.
        /// </summary>
        public void NodeAddMultiNumericColumns(IList<string> names, IList<string> descriptions, IList<double[][]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                NodeAddMultiNumericColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// New name lists and cleared multi-numeric values on every node.
        /// </summary>
        public void NodeClearMultiNumericColumns() {
            NodeMultiNumericColumnNames = new List<string>();
            NodeMultiNumericColumnDescriptions = new List<string>();
            foreach (NetworkItemNode node in Nodes) {
                node.ClearMultiNumericVals();
            }
        }
        #endregion

        #region Node Category Data
        /// <summary>
        /// Counted from the names list; nodeCategoryColumnData is a separate list that the
        /// NodeCategoryColumns setter can change without names.
        /// </summary>
        public int NodeCategoryColumnCount {
            get { return NodeCategoryColumnNames != null ? NodeCategoryColumnNames.Count : 0; }
        }

        public List<string> NodeCategoryColumnNames {
            get { return nodeCategoryColumnNames; }
            set { nodeCategoryColumnNames = value; }
        }

        public List<string> NodeCategoryColumnDescriptions {
            get { return nodeCategoryColumnDescriptions; }
            set { nodeCategoryColumnDescriptions = value; }
        }

        /// <summary>
        /// Unlike the other kinds, nothing is written to the node items: a new
        /// NetworkCategoryVectorData is built from vals and the node array with -1 as its index
        /// argument, whereas NodeSetCategoryColumnAt passes the real column position. The name then
        /// gets the same underscore de-duplication.
        /// </summary>
        public void NodeAddCategoryColumn(string name, string description, String[][] vals) {
            nodeCategoryColumnData.Add(new NetworkCategoryVectorData(vals, Nodes, -1));
            while (NodeCategoryColumnNames.Contains(name)) {
                name += "_";
            }
            NodeCategoryColumnNames.Add(name);
            NodeCategoryColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Replaces all category data objects but leaves names and descriptions untouched, so a
        /// caller must also set NodeCategoryColumnNames and descriptions of matching length for the
        /// indices to line up.
        /// </summary>
        public List<string[][]> NodeCategoryColumns {
            set {
                nodeCategoryColumnData.Clear();
                foreach (string[][] vals in value) {
                    nodeCategoryColumnData.Add(new NetworkCategoryVectorData(vals, Nodes, -1));
                }
            }
        }

        /// <summary>
        /// The data list is emptied in place while the name lists are swapped for new ones.
        /// </summary>
        public void NodeClearCategoryColumns() {
            NodeCategoryColumnNames = new List<string>();
            NodeCategoryColumnDescriptions = new List<string>();
            nodeCategoryColumnData.Clear();
        }

        /// <summary>
        /// Delegates to the stored category object for that column, passing the node array and the
        /// column index along.
        /// </summary>
        public string[][] NodeGetCategoryColumnAt(int index) {
            return nodeCategoryColumnData[index].GetCategoryData(Nodes, index);
        }

        /// <summary>
        /// Note the argument order in the call: row first, then the node array and the column
        /// index.
        /// </summary>
        public string[] NodeGetCategoryColumnEntryAt(int index, int row) {
            return nodeCategoryColumnData[index].GetAt(row, Nodes, index);
        }

        /// <summary>
        /// Returns the Values array of the stored category object as it is; this method makes no
        /// copy.
        /// </summary>
        public string[] NodeGetCategoryColumnValuesAt(int index) {
            return nodeCategoryColumnData[index].Values;
        }

        /// <summary>
        /// Builds a replacement object for an existing column, passing its position instead of -1;
        /// the name and description at that index are kept.
        /// </summary>
        public void NodeSetCategoryColumnAt(string[][] vals, int index) {
            nodeCategoryColumnData[index] = new NetworkCategoryVectorData(vals, Nodes, index);
        }

        /// <summary>
        /// Only the data list and the name lists change here, since category values are not stored
        /// on the nodes.
        /// </summary>
        public void NodeRemoveCategoryColumnAt(int index) {
            nodeCategoryColumnData.RemoveAt(index);
            NodeCategoryColumnNames.RemoveAt(index);
            NodeCategoryColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Adds through NodeAddCategoryColumn one at a time; descriptions and vals need at least
        /// names.Count entries.
        /// </summary>
        public void NodeAddCategoryColumns(IList<string> names, IList<string> descriptions, IList<string[][]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                NodeAddCategoryColumn(names[i], descriptions[i], vals[i]);
            }
        }
        #endregion

        /// <summary>
        /// Edge counterpart of Nodes; the edge methods dereference it without a null check, so they
        /// throw after Dispose.
        /// </summary>
        private NetworkItemEdge[] Edges {
            get { return edges; }
            set { edges = value; }
        }

        /// <summary>
        /// Null-safe, returning 0 after Dispose as well as after Clear.
        /// </summary>
        public int EdgeCount {
            get { return Edges == null ? 0 : Edges.Length; }
        }

        #region Edge Numeric Data
        /// <summary>
        /// Read from the names list, like the node counts, so it follows names rather than the
        /// values held on the edges.
        /// </summary>
        public int EdgeNumericColumnCount {
            get { return EdgeNumericColumnNames != null ? EdgeNumericColumnNames.Count : 0; }
        }

        public List<string> EdgeNumericColumnNames {
            get { return edgeNumericColumnNames; }
            set { edgeNumericColumnNames = value; }
        }

        public List<string> EdgeNumericColumnDescriptions {
            get { return edgeNumericColumnDescriptions; }
            set { edgeNumericColumnDescriptions = value; }
        }

        /// <summary>
        /// Clears every edge's numeric values, then adds value[k][j] to edge j column by column;
        /// each inner array needs at least EdgeCount entries and names stay unchanged.
        /// </summary>
        public List<double[]> EdgeNumericColumns {
            set {
                foreach (NetworkItemEdge edge in Edges) {
                    edge.ClearNumericVals();
                }
                foreach (double[] vals in value) {
                    for (int j = 0; j < Edges.Length; j++) {
                        NetworkItemEdge edge = Edges[j];
                        edge.AddNumericColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// New array of length EdgeCount with each edge's value at the given column; empty when
        /// there are no edges.
        /// </summary>
        public double[] EdgeGetNumericColumnAt(int index) {
            double[] result = new double[Edges.Length];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Edges[i].GetNumericValAt(index);
            }
            return result;
        }

        public double EdgeGetNumericColumnEntryAt(int index, int row) {
            return Edges[row].GetNumericValAt(index);
        }

        /// <summary>
        /// Overwrites an existing column; vals needs at least EdgeCount entries.
        /// </summary>
        public void EdgeSetNumericColumnAt(double[] vals, int index) {
            for (int i = 0; i < Edges.Length; i++) {
                Edges[i].SetNumericColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Edge values first, then name and description, so later columns shift down by one
        /// everywhere.
        /// </summary>
        public void EdgeRemoveNumericColumnAt(int index) {
            foreach (NetworkItemEdge edge in Edges) {
                edge.RemoveNumericColumnAt(index);
            }
            EdgeNumericColumnNames.RemoveAt(index);
            EdgeNumericColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Values go onto the edges before the name is recorded, so a vals array shorter than
        /// EdgeCount throws with earlier edges already extended; a clashing name gets underscores
        /// appended, e.g. "Weight" becomes "Weight_" if "Weight" exists.
        /// </summary>
        public void EdgeAddNumericColumn(string name, string description, double[] vals) {
            for (int i = 0; i < Edges.Length; ++i) {
                Edges[i].AddNumericColumnVal(vals[i]);
            }
            while (EdgeNumericColumnNames.Contains(name)) {
                name += "_";
            }
            EdgeNumericColumnNames.Add(name);
            EdgeNumericColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Adds one at a time, making each name unique against all names present so far.
        /// </summary>
        public void EdgeAddNumericColumns(IList<string> names, IList<string> descriptions, IList<double[]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                EdgeAddNumericColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// Swaps in new name lists and clears numeric values on every edge.
        /// </summary>
        public void EdgeClearNumericColumns() {
            EdgeNumericColumnNames = new List<string>();
            EdgeNumericColumnDescriptions = new List<string>();
            foreach (NetworkItemEdge edge in Edges) {
                edge.ClearNumericVals();
            }
        }
        #endregion

        #region Edge String Data
        /// <summary>
        /// Counted from the edge string names list.
        /// </summary>
        public int EdgeStringColumnCount {
            get { return EdgeStringColumnNames != null ? EdgeStringColumnNames.Count : 0; }
        }

        public List<string> EdgeStringColumnNames {
            get { return edgeStringColumnNames; }
            set { edgeStringColumnNames = value; }
        }

        public List<string> EdgeStringColumnDescriptions {
            get { return edgeStringColumnDescriptions; }
            set { edgeStringColumnDescriptions = value; }
        }

        /// <summary>
        /// Same clear-then-add scheme for edge strings; names untouched.
        /// </summary>
        public List<string[]> EdgeStringColumns {
            set {
                foreach (NetworkItemEdge edge in Edges) {
                    edge.ClearStringVals();
                }
                foreach (string[] vals in value) {
                    for (int j = 0; j < Edges.Length; j++) {
                        NetworkItemEdge edge = Edges[j];
                        edge.AddStringColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// New array, so editing it does not change the edges.
        /// </summary>
        public string[] EdgeGetStringColumnAt(int index) {
            string[] result = new string[Edges.Length];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Edges[i].GetStringValAt(index);
            }
            return result;
        }

        public string EdgeGetStringColumnEntryAt(int index, int row) {
            return Edges[row].GetStringValAt(index);
        }

        /// <summary>
        /// vals needs at least EdgeCount entries.
        /// </summary>
        public void EdgeSetStringColumnAt(String[] vals, int index) {
            for (int i = 0; i < Edges.Length; i++) {
                Edges[i].SetStringColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Edge values first, then name and description at the same index.
        /// </summary>
        public void EdgeRemoveStringColumnAt(int index) {
            foreach (NetworkItemEdge edge in Edges) {
                edge.RemoveStringColumnAt(index);
            }
            EdgeStringColumnNames.RemoveAt(index);
            EdgeStringColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Same value-first order and underscore de-duplication as the other add methods.
        /// </summary>
        public void EdgeAddStringColumn(string name, string description, string[] vals) {
            for (int i = 0; i < Edges.Length; ++i) {
                Edges[i].AddStringColumnVal(vals[i]);
            }
            while (EdgeStringColumnNames.Contains(name)) {
                name += "_";
            }
            EdgeStringColumnNames.Add(name);
            EdgeStringColumnDescriptions.Add(description);
        }

        public void EdgeAddStringColumns(IList<string> names, IList<string> descriptions, IList<String[]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                EdgeAddStringColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// New name lists and cleared string values on every edge.
        /// </summary>
        public void EdgeClearStringColumns() {
            EdgeStringColumnNames = new List<string>();
            EdgeStringColumnDescriptions = new List<string>();
            foreach (NetworkItemEdge edge in Edges) {
                edge.ClearStringVals();
            }
        }
        #endregion

        #region Edge Multi Numeric Data
        /// <summary>
        /// Counted from the edge multi-numeric names list.
        /// </summary>
        public int EdgeMultiNumericColumnCount {
            get { return EdgeMultiNumericColumnNames != null ? EdgeMultiNumericColumnNames.Count : 0; }
        }

        public List<string> EdgeMultiNumericColumnNames {
            get { return edgeMultiNumericColumnNames; }
            set { edgeMultiNumericColumnNames = value; }
        }

        public List<string> EdgeMultiNumericColumnDescriptions {
            get { return edgeMultiNumericColumnDescriptions; }
            set { edgeMultiNumericColumnDescriptions = value; }
        }

        /// <summary>
        /// Clears every edge's multi-numeric values, then adds value[k][j] to edge j; names
        /// untouched.
        /// </summary>
        public List<double[][]> EdgeMultiNumericColumns {
            set {
                foreach (NetworkItemEdge edge in Edges) {
                    edge.ClearMultiNumericVals();
                }
                foreach (double[][] vals in value) {
                    for (int j = 0; j < Edges.Length; j++) {
                        NetworkItemEdge edge = Edges[j];
                        edge.AddMultiNumericColumnVal(vals[j]);
                    }
                }
            }
        }

        /// <summary>
        /// New outer array with one slot per edge holding that edge's array for the column.
        /// </summary>
        public double[][] EdgeGetMultiNumericColumnAt(int index) {
            double[][] result = new double[Edges.Length][];
            for (int i = 0; i < result.Length; i++) {
                result[i] = Edges[i].GetMultiNumericValAt(index);
            }
            return result;
        }

        public double[] EdgeGetMultiNumericColumnEntryAt(int index, int row) {
            return Edges[row].GetMultiNumericValAt(index);
        }

        /// <summary>
        /// vals[i] goes to edge i; vals needs at least EdgeCount inner arrays.
        /// </summary>
        public void EdgeSetMultiNumericColumnAt(double[][] vals, int index) {
            for (int i = 0; i < Edges.Length; i++) {
                Edges[i].SetMultiNumericColumnVal(index, vals[i]);
            }
        }

        /// <summary>
        /// Edge values first, then name and description, keeping the three aligned.
        /// </summary>
        public void EdgeRemoveMultiNumericColumnAt(int index) {
            foreach (NetworkItemEdge edge in Edges) {
                edge.RemoveMultiNumericColumnAt(index);
            }
            EdgeMultiNumericColumnNames.RemoveAt(index);
            EdgeMultiNumericColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Same value-first order and underscore de-duplication as the node version.
        /// </summary>
        public void EdgeAddMultiNumericColumn(string name, string description, double[][] vals) {
            for (int i = 0; i < Edges.Length; ++i) {
                Edges[i].AddMultiNumericColumnVal(vals[i]);
            }
            while (EdgeMultiNumericColumnNames.Contains(name)) {
                name += "_";
            }
            EdgeMultiNumericColumnNames.Add(name);
            EdgeMultiNumericColumnDescriptions.Add(description);
        }

        public void EdgeAddMultiNumericColumns(IList<string> names, IList<string> descriptions, IList<double[][]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                EdgeAddMultiNumericColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// New name lists and cleared multi-numeric values on every edge.
        /// </summary>
        public void EdgeClearMultiNumericColumns() {
            EdgeMultiNumericColumnNames = new List<string>();
            EdgeMultiNumericColumnDescriptions = new List<string>();
            foreach (NetworkItemEdge edge in Edges) {
                edge.ClearMultiNumericVals();
            }
        }
        #endregion

        #region Edge Category Data
        /// <summary>
        /// Counted from names; edgeCategoryColumnData can be changed by the EdgeCategoryColumns
        /// setter without names.
        /// </summary>
        public int EdgeCategoryColumnCount {
            get { return EdgeCategoryColumnNames != null ? EdgeCategoryColumnNames.Count : 0; }
        }

        public List<string> EdgeCategoryColumnNames {
            get { return edgeCategoryColumnNames; }
            set { edgeCategoryColumnNames = value; }
        }

        public List<string> EdgeCategoryColumnDescriptions {
            get { return edgeCategoryColumnDescriptions; }
            set { edgeCategoryColumnDescriptions = value; }
        }

        /// <summary>
        /// Builds a category data object from vals and the edge array with -1 as index argument;
        /// nothing is written to the edges, and the name gets underscore de-duplication.
        /// </summary>
        public void EdgeAddCategoryColumn(string name, string description, String[][] vals) {
            edgeCategoryColumnData.Add(new NetworkCategoryVectorData(vals, Edges, -1));
            while (EdgeCategoryColumnNames.Contains(name)) {
                name += "_";
            }
            EdgeCategoryColumnNames.Add(name);
            EdgeCategoryColumnDescriptions.Add(description);
        }

        /// <summary>
        /// Replaces all edge category data objects; names and descriptions must be set separately
        /// to keep lengths equal.
        /// </summary>
        public List<string[][]> EdgeCategoryColumns {
            set {
                edgeCategoryColumnData.Clear();
                foreach (var vals in value) {
                    edgeCategoryColumnData.Add(new NetworkCategoryVectorData(vals, Edges, -1));
                }
            }
        }

        /// <summary>
        /// Data list emptied in place, name lists swapped for new ones.
        /// </summary>
        public void EdgeClearCategoryColumns() {
            EdgeCategoryColumnNames = new List<string>();
            EdgeCategoryColumnDescriptions = new List<string>();
            edgeCategoryColumnData.Clear();
        }
        #endregion

        #region Network Data

        /// <summary>
        /// Backing field for NetworkCount; its setter is private, so only this class can change it.
        /// </summary>
        private int networkCount;

        public int NetworkCount {
            get { return networkCount; }
            private set { networkCount = value; }
        }
        #endregion

        /// <summary>
        /// Delegates to the stored edge category object, passing the edge array and the column
        /// index.
        /// </summary>
        public string[][] EdgeGetCategoryColumnAt(int index) {
            return edgeCategoryColumnData[index].GetCategoryData(Edges, index);
        }

        /// <summary>
        /// Row first in the call, then the edge array and the column index.
        /// </summary>
        public string[] EdgeGetCategoryColumnEntryAt(int index, int row) {
            return edgeCategoryColumnData[index].GetAt(row, Edges, index);
        }

        /// <summary>
        /// Returns the Values array of the stored object without copying it.
        /// </summary>
        public string[] EdgeGetCategoryColumnValuesAt(int index) {
            return edgeCategoryColumnData[index].Values;
        }

        /// <summary>
        /// Replacement object built with the real column position instead of -1; name and
        /// description kept.
        /// </summary>
        public void EdgeSetCategoryColumnAt(string[][] vals, int index) {
            edgeCategoryColumnData[index] = new NetworkCategoryVectorData(vals, Edges, index);
        }

        /// <summary>
        /// Only data and name lists change, since edge category values are not stored on the edges.
        /// </summary>
        public void EdgeRemoveCategoryColumnAt(int index) {
            edgeCategoryColumnData.RemoveAt(index);
            EdgeCategoryColumnNames.RemoveAt(index);
            EdgeCategoryColumnDescriptions.RemoveAt(index);
        }

        /// <summary>
        /// Adds one at a time through EdgeAddCategoryColumn, so names are made unique across the
        /// whole call.
        /// </summary>
        public void EdgeAddCategoryColumns(IList<string> names, IList<string> descriptions, IList<string[][]> vals) {
            for (int i = 0; i < names.Count; ++i) {
                EdgeAddCategoryColumn(names[i], descriptions[i], vals[i]);
            }
        }

        /// <summary>
        /// Resets to an empty network: zero-length item arrays rather than null, so NodeCount,
        /// EdgeCount and all loops over items work, plus fresh lists for every name, description
        /// and category data list. Id and NetworkCount are not changed.
        /// </summary>
        public override void Clear() {
            Nodes = new NetworkItemNode[0];
            Edges = new NetworkItemEdge[0];
            NodeCategoryColumnNames = new List<string>();
            NodeCategoryColumnDescriptions = new List<string>();
            NodeNumericColumnNames = new List<string>();
            NodeNumericColumnDescriptions = new List<string>();
            NodeStringColumnNames = new List<string>();
            NodeStringColumnDescriptions = new List<string>();
            NodeMultiNumericColumnNames = new List<string>();
            NodeMultiNumericColumnDescriptions = new List<string>();
            EdgeCategoryColumnNames = new List<string>();
            EdgeCategoryColumnDescriptions = new List<string>();
            EdgeNumericColumnNames = new List<string>();
            EdgeNumericColumnDescriptions = new List<string>();
            EdgeStringColumnNames = new List<string>();
            EdgeStringColumnDescriptions = new List<string>();
            EdgeMultiNumericColumnNames = new List<string>();
            EdgeMultiNumericColumnDescriptions = new List<string>();
            // New lists rather than clearing the old ones, so lists created by the field
            // initializers are discarded when the constructor calls this.
            nodeCategoryColumnData = new List<NetworkCategoryVectorData>();
            edgeCategoryColumnData = new List<NetworkCategoryVectorData>();
        }

        /// <summary>
        /// Identifies this data kind to the framework; the node factories below copy it into each
        /// node's DataType.
        /// </summary>
        public override DataType2 DataType2 => DataType2.Network;
        public override string TypeName => "network";

        /// <summary>
        /// Icon used for this data kind in the workflow view.
        /// </summary>
        internal override Bitmap WorkflowImage => Properties.Resources.Image2;

        /// <summary>
        /// Wraps this instance in a data node colored with the shared network colors from
        /// PerseusConstants.
        /// </summary>
        internal override DataNode CreateDataNode() {
            return new DataNode(this) { FillColor = PerseusConstants.networkFillColor, LineColor = PerseusConstants.networkLineColor };
        }

        /// <summary>
        /// Each activity node factory builds a new node for the given number of supplementary
        /// tables, sets a fixed fill and outline color and tags it with the network data type.
        /// </summary>
        internal override ActivityNode CreateLoadNode(int numSupplTables) {
            return new LoadNode(numSupplTables) {
                FillColor = Color.LightYellow,
                LineColor = Color.Gold,
                DataType = DataType2
            };
        }

        /// <summary>
        /// Processing, from-matrix and multi-processing nodes share the same opaque pale green fill
        /// and forest green outline.
        /// </summary>
        internal override ActivityNode CreateProcessingNode(int numSupplTables) {
            return new ProcessingNode(numSupplTables) {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateFromMatrixNode(int numSupplTables) {
            return new FromMatrixNode(numSupplTables) {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateMultiProcessingNode(int numSupplTables) {
            return new MultiProcessingNode(numSupplTables) {
                FillColor = Color.FromArgb(255, 240, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        /// <summary>
        /// The cast to INetworkExport happens inside the closure, so an export of another kind
        /// fails with InvalidCastException only when the action runs, not when it is created.
        /// </summary>
        internal override Action CreateExportAction(IExport export, Parameters parameters, ProcessInfo pinfo) {
            return () => ((INetworkExport)export).Export(parameters, this, pinfo);
        }

        /// <summary>
        /// Returns a deferred call: nothing runs until the Func is invoked. Both output arrays
        /// start null and the processing may fill them through ref; the pair is returned as it is,
        /// so either element can still be null.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateProcessingAction(IProcessing processing, Parameters parameters, ProcessInfo pinfo) {
            return () => {
                IMatrixData[] outMatrixData = null;
                IDocumentData[] outDocData = null;
                ((INetworkProcessing)processing).ProcessData(this, parameters, ref outMatrixData, ref outDocData, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(outMatrixData, outDocData);
            };
        }

        /// <summary>
        /// Same deferred pattern; the matrix input is passed first and this network second.
        /// </summary>
        internal override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateFromMatrixAction(IMatrixData inData, IFromMatrix processing, Parameters parameters, ProcessInfo pinfo) {
            return () => {
                IMatrixData[] outMatrixData = null;
                IDocumentData[] outDocData = null;
                ((INetworkFromMatrix)processing).ProcessData(inData, this, parameters, ref outMatrixData, ref outDocData, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(outMatrixData, outDocData);
            };
        }

        /// <summary>
        /// CastData turns every input into INetworkData and throws InvalidCastException if any is
        /// not one; the result is cast to InternalData, so a non-null result must derive from that
        /// class.
        /// </summary>
        internal override Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> CreateMultiProcessingAction(IMultiProcessing processing, InternalData[] data, Parameters parameters, ProcessInfo pinfo) {
            return () => {
                IMatrixData[] outMatrixData = null;
                IDocumentData[] outDocData = null;
                InternalData outData = (InternalData)((INetworkMultiProcessing)processing).ProcessData(CastData(data), parameters, ref outMatrixData, ref outDocData, pinfo);
                return new Tuple<InternalData, IMatrixData[], IDocumentData[]>(outData, outMatrixData, outDocData);
            };
        }

        /// <summary>
        /// Export and analysis nodes take no supplementary table count.
        /// </summary>
        internal override ActivityNode CreateExportNode() {
            return new ExportNode() {
                FillColor = Color.WhiteSmoke,
                LineColor = System.Drawing.Color.Brown,
                DataType = DataType2
            };
        }

        internal override ActivityNode CreateAnalysisNode() {
            return new AnalysisNode() {
                FillColor = Color.FromArgb(255, 0, 255, 240),
                LineColor = Color.ForestGreen,
                DataType = DataType2
            };
        }

        /// <summary>
        /// Deferred as well: invoking the Func passes this instance and the parameters to the
        /// upload's LoadData, returning whatever matrices and documents it set through ref, or
        /// null.
        /// </summary>
        public override Func<Tuple<IMatrixData[], IDocumentData[]>> CreateLoadAction(IUpload upload, Parameters parameters, ProcessInfo pinfo) {
            return () => {
                IMatrixData[] outMatrixData = null;
                IDocumentData[] outDocData = null;
                ((INetworkUpload)upload).LoadData(this, parameters, ref outMatrixData, ref outDocData, pinfo);
                return new Tuple<IMatrixData[], IDocumentData[]>(outMatrixData, outDocData);
            };
        }

        /// <summary>
        /// Workflow edges carrying this kind of data are tagged as network.
        /// </summary>
        internal override WorkflowEdge CreateWorkflowEdge() {
            return new WorkflowEdge {
                DataType = DataType2.Network,
            };
        }

        /// <summary>
        /// Unlike the Create*Action methods, the parameter getters cast at once, so a plugin of the
        /// wrong kind throws InvalidCastException here; errorString is passed by ref and can be set
        /// by the plugin.
        /// </summary>
        public override Parameters GetExportParameters(IExport export, ref string errorString) {
            return ((INetworkExport)export).GetParameters(this, ref errorString);
        }

        public override Parameters GetProcessingParameters(IProcessing processing, ref string errorString) {
            return ((INetworkProcessing)processing).GetParameters(this, ref errorString);
        }

        public override Parameters GetToMatrixParameters(IToMatrix processing, ref string errorString) {
            return ((INetworkToMatrix)processing).GetParameters(this, ref errorString);
        }

        /// <summary>
        /// Only the matrix input is given to the plugin; this network instance is not passed.
        /// </summary>
        public override Parameters GetFromMatrixParameters(IMatrixData input, IFromMatrix processing, ref string errorString) {
            return ((INetworkFromMatrix)processing).GetParameters(input, ref errorString);
        }

        /// <summary>
        /// Passes the cast input array rather than this instance.
        /// </summary>
        public override Parameters GetMultiProcessingParameters(InternalData[] inputData, IMultiProcessing processing, ref string errorString) {
            return ((INetworkMultiProcessing)processing).GetParameters(CastData(inputData), ref errorString);
        }

        /// <summary>
        /// The cast to INetworkAnalysis happens when the Func is invoked, not now.
        /// </summary>
        internal override Func<IAnalysisResult> CreateAnalysisAction(IAnalysis analysis, Parameters parameters, ProcessInfo pinfo) {
            return () => ((INetworkAnalysis)analysis).AnalyzeData(this, parameters, pinfo);
        }

        public override Parameters GetAnalysisParameters(IAnalysis analysis, ref string errorString) {
            return ((INetworkAnalysis)analysis).GetParameters(this, ref errorString);
        }

        /// <summary>
        /// Creates a new NetworkControl and returns its SetData method through setData, so the
        /// caller can supply data to that control.
        /// </summary>
        internal override System.Windows.UIElement CreateControl(out Action<IData> setData) {
            NetworkControl control = new NetworkControl();
            setData = control.SetData;
            return control;
        }

        /// <summary>
        /// Sets every reference to null rather than emptying it; afterwards the count properties
        /// return 0, but any method that walks Nodes, Edges or the column lists throws
        /// NullReferenceException. Calling Clear makes the instance usable again.
        /// </summary>
        public override void Dispose() {
            Nodes = null;
            Edges = null;
            NodeCategoryColumnNames = null;
            NodeCategoryColumnDescriptions = null;
            NodeNumericColumnNames = null;
            NodeNumericColumnDescriptions = null;
            NodeStringColumnNames = null;
            NodeStringColumnDescriptions = null;
            NodeMultiNumericColumnNames = null;
            NodeMultiNumericColumnDescriptions = null;
            EdgeCategoryColumnNames = null;
            EdgeCategoryColumnDescriptions = null;
            EdgeNumericColumnNames = null;
            EdgeNumericColumnDescriptions = null;
            EdgeStringColumnNames = null;
            EdgeStringColumnDescriptions = null;
            EdgeMultiNumericColumnNames = null;
            EdgeMultiNumericColumnDescriptions = null;
            nodeCategoryColumnData = null;
            edgeCategoryColumnData = null;
        }

        /// <summary>
        /// Returns an empty instance with the next serial Id; nothing is taken from this one.
        /// </summary>
        public override IData CreateNewInstance() {
            return new NetworkData();
        }

        /// <summary>
        /// The new instance takes the next Id; FillClone is then called with this as source and the
        /// new instance as target.
        /// </summary>
        public override object Clone() {
            NetworkData clone = new NetworkData();
            FillClone(this, clone);
            return clone;
        }

        /// <summary>
        /// Casts each element in order into an array of the same length; null elements pass through
        /// as null, and an element not implementing INetworkData throws InvalidCastException.
        /// </summary>
        private static INetworkData[] CastData(IList<InternalData> inputData) {
            INetworkData[] result = new INetworkData[inputData.Count];
            for (int i = 0; i < result.Length; i++) {
                result[i] = (INetworkData)inputData[i];
            }
            return result;
        }
    }
}
