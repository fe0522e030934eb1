/*
 * Holds a workflow graph of data nodes and activity nodes joined by edges, together with the
 * canvas size and the current selection, and builds, runs, lays out and deletes parts of that
 * graph. The Add methods place a new activity node under its input data node and wire it in. Most
 * of them also give it a cleanup delegate that unhooks it again and a thread that is created but
 * not started here. Each thread body runs the activity's function and then checks
 * ProcessInfo.ErrString. On success it attaches output data nodes at output slot 0, then
 * supplementary tables, then documents, and passes the data to the caller's addData callback.
 * Every insertion goes through AddNode, which nudges a node right until it overlaps no other node
 * and grows width and height through ChangeSize, raising SizeChanged. Editing commands such as
 * move, shift, delete and upstream or downstream completion act on the shared selectedNodes set.
 */
using BaseLib.Data;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using PerseusLib.Data;
using PerseusLib.Data.Matrix;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Utils;

namespace PerseusLib.Workflow
{
    public class PerseusWorkflowModel
    {
        /// <summary>
        /// Every edge in the graph. Each edge is also held in its source node's output list and in
        /// its target node's input slot, and RemoveEdge clears all three places together.
        /// </summary>
        public ThreadSafeHashSet<WorkflowEdge> edges = new ThreadSafeHashSet<WorkflowEdge>();
        /// <summary>
        /// All nodes of the graph. GetDataNode, hit tests and overlap checks search only this set,
        /// so a node that never went through AddNode cannot be found by them.
        /// </summary>
        public ThreadSafeHashSet<WorkflowNode> nodes = new ThreadSafeHashSet<WorkflowNode>();
        /// <summary>
        /// Subset of nodes that the editing commands act on. The Move methods treat an empty
        /// selection as meaning every node.
        /// </summary>
        public ThreadSafeHashSet<WorkflowNode> selectedNodes = new ThreadSafeHashSet<WorkflowNode>();
        /// <summary>
        /// Canvas width. ChangeSize and ShiftSelectedNodes only ever raise it, Clear resets it to
        /// 200 and SetData overwrites it.
        /// </summary>
        public int width = 200;
        /// <summary>
        /// Canvas height, kept by the same rules as width, with a reset value of 300.
        /// </summary>
        public int height = 300;

        /// <summary>
        /// Raised through FireSizeChange whenever width or height has been increased.
        /// </summary>
        internal event Action SizeChanged;
        /// <summary>
        /// Raised through FireSelectionChange with the caller's updateTable flag and selected
        /// index; SelectFromData always passes false for the flag.
        /// </summary>
        internal event Action<bool, int> SelectionChanged;


        /// <summary>
        /// Takes a node out of the graph and out of the selection but leaves its edges alone, which
        /// is why the cleanup delegates call RemoveEdge as well.
        /// </summary>
        private void RemoveNode(WorkflowNode node)
        {
            nodes.Remove(node);
            selectedNodes.Remove(node);
        }


        /// <summary>
        /// Detaches an edge from the edge set, from its source's output list at fromOutputIndex and
        /// from its target's input slot, which is set to null. Both fromNode and toNode must still
        /// be set when this runs, so any caller that clears them has to do so afterwards.
        /// </summary>
        private void RemoveEdge(WorkflowEdge edge)
        {
            edges.Remove(edge);
            edge.fromNode.outputEdges[edge.fromOutputIndex].Remove(edge);
            edge.toNode.inputEdges[edge.toInputIndex] = null;
        }


        /// <summary>
        /// Stops the single selected activity once the user confirms. Zero or several selected
        /// nodes, a selected node that is not an activity, or an activity that is not Running each
        /// produce a message through errMsg instead. Declining the confirmation does nothing.
        /// </summary>
        internal void CancelSelectedActivity(Action<string> errMsg, Func<string, bool> confirm)
        {
            if (selectedNodes.Count == 0 || selectedNodes.Count > 1)
                errMsg("Please select exactly one activity node.");
            else
            {
                // The count is exactly one at this point, so the first array element is the
                // selected node.
                WorkflowNode node = selectedNodes.ToArray()[0];
                if (!(node is ActivityNode)) errMsg("Please select an activity node.");
                else
                {
                    ActivityNode act = (ActivityNode)node;
                    if (act.status != ActivityNodeStatus.Running)
                        errMsg("The selected activity is not running.");
                    else if (confirm("Are you sure that you want to stop the selected activity?"))
                        act.Abort();
                }
            }
        }


        /// <summary>
        /// Aborts every activity node whatever its status. An exception from one node is swallowed
        /// so the loop still reaches the remaining nodes.
        /// </summary>
        internal void Abort()
        {
            foreach (ActivityNode act in nodes.OfType<ActivityNode>())
            {
                try
                {
                    act.Abort();
                }
                catch (Exception) { }
            }
        }


        /// <summary>
        /// Makes the data node with this id and type the only selected node. The selection is
        /// cleared first even when nothing matches. The event fires only on a match, with
        /// updateTable false and the given selectedIndex.
        /// </summary>
        internal void SelectFromData(int id, DataType2 type, int selectedIndex)
        {
            selectedNodes.Clear();
            foreach (WorkflowNode node in nodes)
            {
                if (!(node is DataNode)) continue;
                DataNode dataNode = (DataNode)node;
                if (dataNode.DataType != type) continue;
                // An id match counts only after the DataNode and type filters above have passed,
                // and the loop stops at the first match.
                if (dataNode.id == id)
                {
                    selectedNodes.Add(node);
                    FireSelectionChange(false, selectedIndex);
                    break;
                }
            }
        }


        /// <summary>
        /// Deletes the selected nodes after confirmation, or removes one analysis trace from a
        /// single selected data node. Whole-node deletion is refused when the selection has
        /// unselected nodes both upstream and downstream, or when a selected activity is running.
        /// Each deleted data node is reported to removeMatrix with component 0. The analysis case
        /// reports the selected component instead.
        /// </summary>
        internal void RemoveSelectedNodes(Action<string> errMsg, Action<DataType2, int, int> removeMatrix, Func<string, bool> confirm)
        {
            if (selectedNodes.Count == 0)
                errMsg("Please select at least one node to be deleted.");
            else
            {
                // special case of deletion of an analysis trace from a data table
                if (selectedNodes.Count == 1)
                {
                    WorkflowNode selectedNode = selectedNodes.ToArray()[0];
                    if (selectedNode is DataNode)
                    {
                        DataNode node = (DataNode)selectedNode;
                        int selectedComponent = node.selectedComponent;
                        // Component 0 falls through to the whole-node path below. A positive
                        // component is handled here by looking at output slot selectedComponent,
                        // the same slot numbering that AddDataFromAnalysis fills as 1 +
                        // resultIndex.
                        if (selectedComponent > 0)
                        {
                            // Edges leaving this slot lead to nodes derived from the selected
                            // analysis, so those nodes must be deleted first.
                            if (node.outputEdges[node.selectedComponent].Count > 0)
                            {
                                errMsg("Cannot remove the seleted data analysis because it has downstream elements. Please remove them first.");
                                return;
                            }
                            else
                            {
                                // The analysis is dropped from the node and removeMatrix is told
                                // its type, id and component. The return skips the whole-node
                                // deletion below.
                                node.RemoveSelectedAnalysis();
                                removeMatrix(node.DataType, node.id, selectedComponent);
                                return;
                            }
                        }
                    }
                }
                // Both checks treat an empty or a full selection as complete. In a chain A→B→C,
                // selecting B alone fails both checks, because C is an unselected descendant and A
                // an unselected ancestor. Selecting B and C passes the downstream check, so that
                // deletion goes ahead.
                bool downstreamComplete = SelectionIsDownstreamComplete();
                bool upstreamComplete = SelectionIsUpstreamComplete();
                if (!downstreamComplete && !upstreamComplete)
                {
                    errMsg("Cannot delete selected nodes. There are unselected nodes upstream and downatream from selected nodes.");
                    return;
                }
                // Checked after the graph shape, so a running activity inside an otherwise valid
                // selection still blocks the whole deletion.
                if (SelectionIsRunning())
                {
                    errMsg("Cannot delete selected nodes. At least one activity is running.");
                    return;
                }
                // Nothing has been changed before this point, so declining leaves the graph and
                // the data intact.
                if (!confirm("Are you sure that you want to remove the selected nodes?")) return;
                // A set, because an edge between two selected nodes is seen once from each end.
                // Removing it twice would make RemoveEdge read fromNode after the loop below has
                // set it to null.
                HashSet<WorkflowEdge> allEdges = new HashSet<WorkflowEdge>();
                HashSet<WorkflowNode> removedNodes = new HashSet<WorkflowNode>();
                // remove data
                foreach (WorkflowNode node in selectedNodes)
                {
                    // Input slots hold null when unconnected, since RemoveEdge writes null there,
                    // so those entries are skipped.
                    foreach (WorkflowEdge edge in node.inputEdges)
                    {
                        if (edge != null)
                            allEdges.Add(edge);
                    }
                    foreach (List<WorkflowEdge> edges in node.outputEdges)
                    {
                        foreach (WorkflowEdge edge in edges)
                        {
                            if (edge != null)
                                allEdges.Add(edge);
                        }
                    }
                    // Removal from nodes happens at once. Removal from selectedNodes is collected
                    // in removedNodes and done only after the loop over selectedNodes has
                    // finished.
                    nodes.Remove(node);
                    removedNodes.Add(node);
                    if (node is DataNode)
                    {
                        DataNode dataNode = (DataNode)node;
                        // Component 0 asks removeMatrix to drop the whole data item behind this
                        // node rather than a single analysis.
                        removeMatrix(dataNode.DataType, dataNode.id, 0);
                    }
                }
                GC.Collect();
                // remove nodes
                foreach (WorkflowNode node in removedNodes)
                {
                    selectedNodes.Remove(node);
                }
                // Edges are detached only after every selected node has left nodes. RemoveEdge
                // also edits the edge lists of unselected neighbours, so kept nodes stop referring
                // to deleted ones. The endpoints are nulled after RemoveEdge because RemoveEdge
                // reads them.
                foreach (WorkflowEdge edge in allEdges)
                {
                    RemoveEdge(edge);
                    edge.fromNode = null;
                    edge.toNode = null;
                }
            }
        }


        /// <summary>
        /// Rebuilds node positions. The nodes set is emptied, then each LoadNode is placed at (30,
        /// 30) and pushed right past the heads placed before it by AddNode. Its descendants are
        /// placed depth first, each 19 units below its parent. Nodes not reachable from a LoadNode
        /// through output edges stay in remaining and are not added back to nodes.
        /// </summary>
        internal void Relayout()
        {
            HashSet<WorkflowNode> remaining;
            IEnumerable<WorkflowNode> heads = GetHeadNodes(out remaining);
            nodes.Clear();
            foreach (WorkflowNode node in heads)
            {
                node.x = 30;
                node.y = 30;
                AddNode(node);
                AddChildren(node, remaining);
            }
        }


        /// <summary>
        /// The null check lets this run with no subscriber attached; updateTable and selectedIndex
        /// are passed through unchanged.
        /// </summary>
        internal void FireSelectionChange(bool updateTable, int selectedIndex)
        {
            if (SelectionChanged != null)
                SelectionChanged(updateTable, selectedIndex);
        }


        internal void FireSizeChange()
        {
            if (SizeChanged != null) SizeChanged();
        }


        /// <summary>
        /// Returns the first node in the set's enumeration order whose Hits accepts the point, or
        /// null when none does. Where nodes overlap, that order decides which one is returned.
        /// </summary>
        internal WorkflowNode GetNodeAtPos(int x, int y)
        {
            foreach (WorkflowNode node in nodes)
            {
                if (node.Hits(x, y)) return node;
            }
            return null;
        }


        /// <summary>
        /// Replaces the edges, nodes, selection and canvas size with those held by workflowData.
        /// Neither SizeChanged nor SelectionChanged is raised here.
        /// </summary>
        public void SetData(WorkflowData workflowData)
        {
            edges = workflowData.edges;
            nodes = workflowData.nodes;
            selectedNodes = workflowData.selectedNodes;
            width = workflowData.width;
            height = workflowData.height;
        }


        /// <summary>
        /// Starts an empty graph with fresh sets and the default 200 by 300 canvas, without raising
        /// any event.
        /// </summary>
        public void Clear()
        {
            edges = new ThreadSafeHashSet<WorkflowEdge>();
            nodes = new ThreadSafeHashSet<WorkflowNode>();
            selectedNodes = new ThreadSafeHashSet<WorkflowNode>();
            width = 200;
            height = 300;
        }


        /// <summary>
        /// Adds an export activity under the input data node and prepares its thread. The node has
        /// one input edge and gets no output data nodes. Its ProcessInfo is built with a thread
        /// count of 1. The cleanup delegate removes the node and its input edge, and the returned
        /// node's thread still has to be started by the caller.
        /// </summary>
        public ActivityNode AddExport(
            InternalData dataIn,
            IExport export,
            Parameters parameters,
            Action invalidateGraphics,
            Settings settings, Action<string> setStatusString, Action<int> setProgress, Action<string> errMsg)
        {
            // Add export node.
            DataNode inNode = GetDataNode(dataIn.Id, dataIn.DataType2);
            // The node comes from dataIn, so its concrete kind follows the input data.
            ActivityNode enode = dataIn.CreateExportNode();
            enode.parameters = parameters;
            enode.x = inNode.x;
            // The new node sits at the input node's x, 19 units below the input node's bottom
            // edge. For an input at y 30 with height 40, that gives y 89. AddNode may still move
            // it right if that spot is taken.
            enode.y = inNode.y + inNode.Height + 19;
            enode.name = export.Name;
            ProcessInfo pinfo = new ProcessInfo(settings, setStatusString, setProgress, 1, null);
            WorkflowEdge inEdge = dataIn.CreateWorkflowEdge();
            // The edge goes into output slot 0 of the input node, both ends and slot indexes are
            // recorded, and it is set as input 0 of the new node. RemoveEdge later relies on
            // exactly these indexes.
            inNode.AddEdgeToOutput(inEdge, 0);
            inEdge.fromNode = inNode;
            inEdge.fromOutputIndex = 0;
            inEdge.toNode = enode;
            inEdge.toInputIndex = 0;
            enode.SetEdgeToInput(inEdge, 0);
            edges.Add(inEdge);
            AddNode(enode);
            // Lifecycle is NotStarted here, Running when Export begins, and Done after a run that
            // reports no error.
            enode.status = ActivityNodeStatus.NotStarted;
            // Called by the run path when parameters are null, when ProcessInfo reports an error,
            // or when a non-abort exception is caught.
            enode.cleanup = delegate
            {
                RemoveNode(enode);
                RemoveEdge(inEdge);
            };
            enode.processInfo = pinfo;
            // CreateExportAction is called inside the delegate, so the export action is built on
            // the new thread when it starts, not during this call.
            enode.thread = new Thread(delegate () { RunExport(dataIn.CreateExportAction(export, parameters, pinfo), enode, parameters, invalidateGraphics, errMsg); });
            return enode;
        }


        /// <summary>
        /// Adds an upload node at (30, 30) as a new root of the graph. It has no input edge, so its
        /// cleanup only removes the node. The ProcessInfo comes from the caller, and the load
        /// action is created now, before the thread runs Upload.
        /// </summary>
        public ActivityNode AddUpload(
            ProcessInfo pinfo,
            InternalData dataOut,
            IUpload upload,
            Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Action<string> errMsg)
        {
            // The cast assumes CreateLoadNode returns a LoadNode; Relayout and GetHeadNodes treat
            // LoadNodes as the heads of the graph.
            LoadNode pnode = (LoadNode)dataOut.CreateLoadNode(upload.NumSupplTables);
            pnode.parameters = parameters;
            pnode.x = 30;
            pnode.y = 30;
            pnode.name = upload.Name;
            AddNode(pnode);
            pnode.EnsureOutput(0);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
            };
            pnode.processInfo = pinfo;
            Func<Tuple<IMatrixData[], IDocumentData[]>> func = dataOut.CreateLoadAction(upload, parameters, pinfo);
            pnode.thread = new Thread(delegate () { Upload(func, pnode, dataOut, addData, invalidateGraphics, errMsg); });
            return pnode;
        }


        /// <summary>
        /// Adds a processing activity under the input data node. dataOut is a clone of dataIn, and
        /// the processing action is created on dataOut. After a successful run, that object becomes
        /// the new output data node and is passed to addData. The thread count comes from
        /// processing.GetMaxThreads(parameters).
        /// </summary>
        public ActivityNode AddProcessing(
            InternalData dataIn,
            IProcessing processing,
            Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Settings settings, Action<string> setStatusString, Action<int> setProgress, Action<string> errMsg,
            DataType2 type)
        {
            InternalData dataOut = (InternalData)dataIn.Clone();
            DataNode inNode = GetDataNode(dataIn.Id, type);
            ProcessInfo pinfo = new ProcessInfo(settings, setStatusString, setProgress, processing.GetMaxThreads(parameters), null);
            ActivityNode pnode = dataIn.CreateProcessingNode(processing.NumSupplTables);
            pnode.parameters = parameters;
            pnode.x = inNode.x;
            pnode.y = inNode.y + inNode.Height + 19;
            pnode.name = processing.Name;
            WorkflowEdge inEdge = dataIn.CreateWorkflowEdge();
            inNode.AddEdgeToOutput(inEdge, 0);
            inEdge.fromNode = inNode;
            inEdge.fromOutputIndex = 0;
            inEdge.toNode = pnode;
            inEdge.toInputIndex = 0;
            pnode.SetEdgeToInput(inEdge, 0);
            edges.Add(inEdge);
            AddNode(pnode);
            // Output slots are laid out with slot 0 for the main result, slots 1 to NumSupplTables
            // for supplementary tables, and the slots after those for documents. With 2 tables and
            // 1 document, the document uses slot 3.
            pnode.EnsureOutput(processing.NumSupplTables + processing.NumDocuments);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
                RemoveEdge(inEdge);
            };
            pnode.processInfo = pinfo;
            Func<Tuple<IMatrixData[], IDocumentData[]>> func = dataOut.CreateProcessingAction(processing, parameters, pinfo);
            pnode.thread = new Thread(delegate () { RunProcess(func, pnode, dataOut, parameters, addData, invalidateGraphics, errMsg); });
            return pnode;
        }


        /// <summary>
        /// Adds an analysis activity under the input data node. No output data is cloned. On
        /// success the Analyze body removes this activity node again and records the analysis on
        /// the input data node, so the graph only briefly shows the activity.
        /// </summary>
        public ActivityNode AddAnalysis(
            InternalData dataIn,
            IAnalysis analysis,
            Parameters parameters,
            Action<IAnalysisResult> processResult,
            Action invalidateGraphics,
            Settings settings, Action<string> setStatusString, Action<int> setProgress, Action<string> errMsg, DataType2 type)
        {
            DataNode inNode = GetDataNode(dataIn.Id, type);
            ActivityNode pnode = dataIn.CreateAnalysisNode();
            pnode.parameters = parameters;
            pnode.x = inNode.x;
            pnode.y = inNode.y + inNode.Height + 19;
            pnode.name = analysis.Name;
            var pinfo = new ProcessInfo(settings, setStatusString, setProgress, analysis.GetMaxThreads(parameters), null);
            WorkflowEdge inEdge = dataIn.CreateWorkflowEdge();
            inNode.AddEdgeToOutput(inEdge, 0);
            inEdge.fromNode = inNode;
            inEdge.fromOutputIndex = 0;
            inEdge.toNode = pnode;
            inEdge.toInputIndex = 0;
            pnode.SetEdgeToInput(inEdge, 0);
            edges.Add(inEdge);
            AddNode(pnode);
            pnode.EnsureOutput(0);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
                RemoveEdge(inEdge);
            };
            pnode.processInfo = pinfo;
            // The action is created from dataIn itself, since an analysis produces an
            // IAnalysisResult rather than new data.
            Func<IAnalysisResult> func = dataIn.CreateAnalysisAction(analysis, parameters, pinfo);
            pnode.thread = new Thread(delegate () { Analyze(func, pnode, dataIn, analysis, parameters, processResult, invalidateGraphics, errMsg, type); });
            return pnode;
        }


        /// <summary>
        /// Hangs a data node derived from an analysis result below the analysed node, on output
        /// slot 1 + resultIndex. For resultIndex 0 that is slot 1, the slot RemoveSelectedNodes
        /// inspects when component 1 of that node is selected.
        /// </summary>
        public void AddDataFromAnalysis(InternalData data, DataNode inNode, int resultIndex)
        {
            WorkflowEdge edge = data.CreateWorkflowEdge();
            inNode.AddEdgeToOutput(edge, 1 + resultIndex);
            edge.fromNode = inNode;
            edge.fromOutputIndex = 1 + resultIndex;
            DataNode pnode = data.CreateDataNode();
            pnode.x = inNode.x;
            pnode.y = inNode.y + inNode.Height + 19;
            edge.toNode = pnode;
            edge.toInputIndex = 0;
            pnode.SetEdgeToInput(edge, 0);
            pnode.EnsureOutput(0);
            AddNode(pnode);
            edges.Add(edge);
        }


        /// <summary>
        /// Places a processing node under the input data node, with one input edge and output slots
        /// for supplementary tables and documents. The node is returned in the NotStarted state
        /// with a cleanup delegate and ProcessInfo set.
        /// </summary>
        public ActivityNode AddToMatrix(
            InternalData dataIn,
            IToMatrix processing,
            Parameters parameters,
            Action<InternalData, bool> addData,
            Action invalidateGraphics,
            Settings settings, Action<string> setStatusString, Action<int> setProgress, Action<string> errMsg, DataType2 type)
        {
            InternalData dataOut = (InternalData)dataIn.Clone();
            DataNode inNode = GetDataNode(dataIn.Id, type);
            ProcessInfo pinfo = new ProcessInfo(settings, setStatusString, setProgress, processing.GetMaxThreads(parameters), null);

            ActivityNode pnode = dataIn.CreateProcessingNode(processing.NumSupplTables);
            pnode.parameters = parameters;
            pnode.x = inNode.x;
            pnode.y = inNode.y + inNode.Height + 19;
            pnode.name = processing.Name;
            WorkflowEdge inEdge = dataIn.CreateWorkflowEdge();
            inNode.AddEdgeToOutput(inEdge, 0);
            inEdge.fromNode = inNode;
            inEdge.fromOutputIndex = 0;
            inEdge.toNode = pnode;
            inEdge.toInputIndex = 0;
            pnode.SetEdgeToInput(inEdge, 0);
            edges.Add(inEdge);
            AddNode(pnode);
            pnode.EnsureOutput(processing.NumSupplTables + processing.NumDocuments);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
                RemoveEdge(inEdge);
            };
            pnode.processInfo = pinfo;

            return pnode;
        }

        /// <summary>
        /// Adds an activity that turns a matrix into another kind of data supplied by the caller as
        /// dataOut. The input node is always looked up as a Matrix, whatever type says. The
        /// activity node and the action both come from dataOut, with the action built from dataIn.
        /// </summary>
        public ActivityNode AddFromMatrix(MatrixData dataIn, IFromMatrix processing, Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Settings settings, Action<string> setStatusString,
            Action<int> setProgress, Action<string> errMsg, DataType2 type, InternalData dataOut)
        {
            DataNode inNode = GetDataNode(dataIn.Id, DataType2.Matrix);
            ProcessInfo pinfo = new ProcessInfo(settings, setStatusString, setProgress, processing.GetMaxThreads(parameters), null);
            ActivityNode pnode = dataOut.CreateFromMatrixNode(processing.NumSupplTables);
            pnode.parameters = parameters;
            pnode.x = inNode.x;
            pnode.y = inNode.y + inNode.Height + 19;
            pnode.name = processing.Name;
            WorkflowEdge inEdge = dataIn.CreateWorkflowEdge();
            inNode.AddEdgeToOutput(inEdge, 0);
            inEdge.fromNode = inNode;
            inEdge.fromOutputIndex = 0;
            inEdge.toNode = pnode;
            inEdge.toInputIndex = 0;
            pnode.SetEdgeToInput(inEdge, 0);
            edges.Add(inEdge);
            AddNode(pnode);
            pnode.EnsureOutput(processing.NumSupplTables + processing.NumDocuments);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
                RemoveEdge(inEdge);
            };
            pnode.processInfo = pinfo;
            Func<Tuple<IMatrixData[], IDocumentData[]>> func = dataOut.CreateFromMatrixAction(dataIn, processing, parameters, pinfo);
            pnode.thread = new Thread(delegate () { RunFromMatrix(func, pnode, dataOut, parameters, addData, invalidateGraphics, errMsg); });
            return pnode;
        }


        /// <summary>
        /// Adds one activity fed by several data items, one input edge per item. Item i goes into
        /// input slot i, and every input edge is typed Matrix. data must hold at least one item,
        /// because the node is created from data[0] and placed under the first input node. The
        /// cleanup delegate detaches all of these input edges.
        /// </summary>
        internal ActivityNode AddMultiProcessing(InternalData[] data, IMultiProcessing processing, Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Settings settings, Action<string> setStatusString,
            Action<int> setProgress, Action<string> errMsg, DataType2 type)
        {
            ActivityNode pnode = data[0].CreateMultiProcessingNode(processing.NumSupplTables);
            WorkflowEdge[] inEdges = new WorkflowEdge[data.Length];
            DataNode[] inNodes = new DataNode[data.Length];
            for (int i = 0; i < inEdges.Length; i++)
            {
                // Edges here are built directly instead of through CreateWorkflowEdge, with their
                // type fixed to Matrix.
                inEdges[i] = new WorkflowEdge();
                inEdges[i].DataType = DataType2.Matrix;
                inNodes[i] = GetDataNode(data[i].Id, data[i].DataType2);
                inNodes[i].AddEdgeToOutput(inEdges[i], 0);
                inEdges[i].fromNode = inNodes[i];
                inEdges[i].fromOutputIndex = 0;
                inEdges[i].toNode = pnode;
                inEdges[i].toInputIndex = i;
                pnode.SetEdgeToInput(inEdges[i], i);
                edges.Add(inEdges[i]);
            }

            ProcessInfo pinfo = new ProcessInfo(settings, setStatusString, setProgress, processing.GetMaxThreads(parameters), null);
            pnode.parameters = parameters;
            pnode.x = inNodes[0].x;
            pnode.y = inNodes[0].y + inNodes[0].Height + 19;
            pnode.name = processing.Name;
            AddNode(pnode);
            pnode.EnsureOutput(processing.NumSupplTables + processing.NumDocuments);
            pnode.status = ActivityNodeStatus.NotStarted;
            pnode.cleanup = delegate
            {
                RemoveNode(pnode);
                foreach (WorkflowEdge edge in inEdges) RemoveEdge(edge);
            };
            pnode.processInfo = pinfo;
            Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> func = data[0].CreateMultiProcessingAction(processing,
                data, parameters, pinfo);
            pnode.thread = new Thread(delegate () { RunMultiProcess(func, pnode, parameters, addData, invalidateGraphics, errMsg); });
            return pnode;
        }



        /// <summary>
        /// Moves the selected nodes by the delta. If any moved node crosses the left or top margin
        /// of 30, every node is shifted back by the overshoot. The canvas then grows to 100 units
        /// beyond the farthest node edge. With an empty selection, minX and minY stay at
        /// int.MaxValue and no margin shift happens.
        /// </summary>
        internal void ShiftSelectedNodes(int deltaX, int deltaY)
        {
            int minX = int.MaxValue;
            int minY = int.MaxValue;
            foreach (WorkflowNode node in selectedNodes)
            {
                node.x += deltaX;
                minX = Math.Min(minX, node.x);
                node.y += deltaY;
                minY = Math.Min(minY, node.y);
            }
            // Example: a selected node at x 40 moved by -20 lands at 20, so minX is 20. All nodes
            // then move right by 10, which puts that node back at x 30.
            if (minX < 30)
            {
                int shiftDeltaX = 30 - minX;
                foreach (WorkflowNode node in nodes)
                    node.x += shiftDeltaX;
            }
            if (minY < 30)
            {
                int shiftDeltaY = 30 - minY;
                foreach (WorkflowNode node in nodes)
                    node.y += shiftDeltaY;
            }
            // An empty nodes set leaves both values at int.MinValue; adding 100 does not overflow,
            // and the tests below then fail, so the canvas is kept.
            int newWidth = int.MinValue;
            int newHeight = int.MinValue;
            foreach (WorkflowNode node in nodes)
            {
                newWidth = Math.Max(newWidth, node.x + node.Width);
                newHeight = Math.Max(newHeight, node.y + node.Height);
            }
            // Each axis is checked on its own, so SizeChanged can fire twice in one call. Neither
            // axis ever shrinks here.
            if (newWidth + 100 > width)
            {
                width = newWidth + 100;
                FireSizeChange();
            }
            if (newHeight + 100 > height)
            {
                height = newHeight + 100;
                FireSizeChange();
            }
        }


        /// <summary>
        /// Adds every node to the selection without raising SelectionChanged.
        /// </summary>
        internal void SelectAllNodes()
        {
            foreach (WorkflowNode node in nodes) selectedNodes.Add(node);
        }


        /// <summary>
        /// Returns, in set enumeration order, every node whose Intersects accepts the given
        /// rectangle; an empty array when none does.
        /// </summary>
        internal WorkflowNode[] GetIntersectingNodes(int x1, int y1, int width1, int height1)
        {
            List<WorkflowNode> result = new List<WorkflowNode>();
            foreach (WorkflowNode node in nodes)
            {
                if (node.Intersects(x1, y1, width1, height1)) result.Add(node);
            }
            return result.ToArray();
        }


        /// <summary>
        /// Moves the selection up by w, or moves every node when nothing is selected. Unlike
        /// ShiftSelectedNodes, it applies no margin clamp and no canvas resize.
        /// </summary>
        internal void MoveUp(int w)
        {
            foreach (WorkflowNode node in (selectedNodes.Count == 0 ? nodes : selectedNodes))
                node.y -= w;
        }


        /// <summary>
        /// Same rule as MoveUp, moving down by w.
        /// </summary>
        internal void MoveDown(int w)
        {
            foreach (WorkflowNode node in (selectedNodes.Count == 0 ? nodes : selectedNodes))
                node.y += w;
        }


        /// <summary>
        /// Same rule as MoveUp, moving left by w.
        /// </summary>
        internal void MoveLeft(int w)
        {
            foreach (WorkflowNode node in (selectedNodes.Count == 0 ? nodes : selectedNodes))
                node.x -= w;
        }


        /// <summary>
        /// Same rule as MoveUp, moving right by w.
        /// </summary>
        internal void MoveRight(int w)
        {
            foreach (WorkflowNode node in (selectedNodes.Count == 0 ? nodes : selectedNodes))
                node.x += w;
        }

        /// <summary>
        /// Adds every descendant of the selected nodes to the live selection.
        /// </summary>
        internal void CompleteSelectionDownstream()
        {
            CompleteSelectionDownstream(selectedNodes);
        }


        /// <summary>
        /// Adds every ancestor of the selected nodes to the live selection.
        /// </summary>
        internal void CompleteSelectionUpstream()
        {
            CompleteSelectionUpstream(selectedNodes);
        }


        /// <summary>
        /// True as soon as one selected activity node has status Running; data nodes are ignored.
        /// </summary>
        private bool SelectionIsRunning()
        {
            foreach (WorkflowNode node in selectedNodes)
            {
                if (node is ActivityNode)
                {
                    ActivityNode activityNode = (ActivityNode)node;
                    if (activityNode.status == ActivityNodeStatus.Running)
                        return true;
                }
            }
            return false;
        }


        /// <summary>
        /// Places the children of parent depth first, each at the parent's x and 19 units below its
        /// bottom edge. A child is placed only when first reached, because it is then removed from
        /// remainingNodes. For a parent at y 30 with height 40, a child lands at y 89 before
        /// AddNode resolves any overlap.
        /// </summary>
        private void AddChildren(WorkflowNode parent, ICollection<WorkflowNode> remainingNodes)
        {
            foreach (List<WorkflowEdge> edges in parent.outputEdges)
                foreach (WorkflowEdge edge in edges)
                {
                    WorkflowNode child = edge.toNode;
                    if (remainingNodes.Contains(child))
                    {
                        child.x = parent.x;
                        child.y = parent.y + parent.Height + 19;
                        AddNode(child);
                        remainingNodes.Remove(child);
                        AddChildren(child, remainingNodes);
                    }
                }
        }


        /// <summary>
        /// Splits the current nodes into LoadNodes, returned in set order as layout heads, and all
        /// other nodes, returned through remaining.
        /// </summary>
        private IEnumerable<WorkflowNode> GetHeadNodes(out HashSet<WorkflowNode> remaining)
        {
            List<WorkflowNode> result = new List<WorkflowNode>();
            remaining = new HashSet<WorkflowNode>();
            foreach (WorkflowNode node in nodes)
                if (node is LoadNode)
                    result.Add(node);
                else
                    remaining.Add(node);
            return result;
        }


        /// <summary>
        /// Moves the node to the right of the first node it overlaps, repeating until it overlaps
        /// none. It then grows the canvas and adds the node. Example: at x 30, overlapping a node
        /// at x 30 with width 80, it moves to 120; if a node at 120 with width 60 also overlaps, it
        /// moves to 190. The node is not yet in nodes, so it cannot match itself.
        /// </summary>
        internal void AddNode(WorkflowNode node)
        {
            WorkflowNode prevNode;
            while ((prevNode = GetIntersectingNode(node)) != null)
                node.x = prevNode.x + prevNode.Width + 10;
            ChangeSize(node);
            nodes.Add(node);
        }


        /// <summary>
        /// Returns the first node in enumeration order that Intersects the given node, or null.
        /// </summary>
        private WorkflowNode GetIntersectingNode(WorkflowNode node)
        {
            foreach (WorkflowNode other in nodes)
            {
                if (other.Intersects(node)) return other;
            }
            return null;
        }


        /// <summary>
        /// Thread body for an upload. When BuildType.debug is set, exceptions escape the thread.
        /// Otherwise they are caught, reported with their stack trace, and the node is removed. A
        /// ThreadAbortException returns without cleanup, so the aborted node stays in the graph.
        /// Data reaches addData only after success: the main data with false, then supplementary
        /// tables and documents with true.
        /// </summary>
        private void Upload(Func<Tuple<IMatrixData[], IDocumentData[]>> func, ActivityNode pnode, InternalData data, Action<InternalData, bool> addData,
            Action invalidateGraphics, Action<string> errMsg)
        {
            IMatrixData[] supplTables;
            IDocumentData[] documents;
            bool result;
            if (BuildType.debug)
            {
                result = Upload(
                    func,
                    pnode,
                    data,
                    out supplTables,
                    out documents,
                    invalidateGraphics,
                    errMsg);
                if (!result) return;
            }
            else
            {
                try
                {
                    result = Upload(
                        func,
                        pnode,
                        data,
                        out supplTables,
                        out documents,
                        invalidateGraphics,
                        errMsg);
                    if (!result) return;
                }
                catch (Exception err)
                {
                    // An aborted thread skips the error message and cleanup that other exceptions
                    // get.
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                    return;
                }
            }
            addData(data, false);
            if (supplTables != null)
            {
                // Each element is cast to InternalData by the foreach, so the load action must
                // return InternalData instances.
                foreach (InternalData supplTable in supplTables)
                    addData(supplTable, true);
            }
            if (documents != null)
            {
                foreach (InternalData document in documents)
                    addData(document, true);
            }
        }


        /// <summary>
        /// Thread body for a processing step. Debug builds let exceptions escape. Otherwise any
        /// exception except ThreadAbortException is reported and the node is cleaned up. After
        /// success dataOut goes to addData with false and every supplementary table or document
        /// with true.
        /// </summary>
        private void RunProcess(Func<Tuple<IMatrixData[], IDocumentData[]>> func,
            ActivityNode pnode, InternalData dataOut, Parameters parameters, Action<InternalData, bool> addData,
            Action invalidateGraphics, Action<string> errMsg)
        {
            // Initialised to null because Process fills them through ref and may return early
            // without assigning them.
            IMatrixData[] supplTables = null;
            IDocumentData[] documents = null;
            bool result;
            if (BuildType.debug)
            {
                result = Process(
                    func,
                    pnode,
                    dataOut,
                    parameters,
                    ref supplTables,
                    ref documents,
                    invalidateGraphics,
                    errMsg);
                if (!result) return;
            }
            else
            {
                try
                {
                    result = Process(
                        func,
                        pnode,
                        dataOut,
                        parameters,
                        ref supplTables,
                        ref documents,
                        invalidateGraphics,
                        errMsg);
                    if (!result) return;
                }
                catch (Exception err)
                {
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                    return;
                }
            }
            // addData runs on this worker thread, after Process has already added the output nodes
            // to the graph.
            addData(dataOut, false);
            if (supplTables != null)
            {
                foreach (InternalData data in supplTables)
                    addData(data, true);
            }
            if (documents != null)
            {
                foreach (InternalData data in documents)
                    addData(data, true);
            }
        }


        /// <summary>
        /// Thread body for a from-matrix step. Its handling and registration match RunProcess.
        /// </summary>
        private void RunFromMatrix(Func<Tuple<IMatrixData[], IDocumentData[]>> func, ActivityNode pnode, InternalData dataOut, Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Action<string> errMsg)
        {
            IMatrixData[] supplTables = null;
            IDocumentData[] documents = null;
            bool result;
            if (BuildType.debug)
            {
                result = FromMatrix(
                    func,
                    pnode,
                    dataOut,
                    parameters,
                    ref supplTables,
                    ref documents,
                    invalidateGraphics,
                    errMsg);
                if (!result) return;
            }
            else
            {
                try
                {
                    result = FromMatrix(
                        func,
                        pnode,
                        dataOut,
                        parameters,
                        ref supplTables,
                        ref documents,
                        invalidateGraphics,
                        errMsg);
                    if (!result) return;
                }
                catch (Exception err)
                {
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                    return;
                }
            }
            addData(dataOut, false);
            if (supplTables != null)
            {
                foreach (InternalData data in supplTables)
                    addData(data, true);
            }
            if (documents != null)
            {
                foreach (InternalData data in documents)
                    addData(data, true);
            }
        }


        /// <summary>
        /// Thread body for a multi-input step. Unlike the other bodies, the main output comes back
        /// from MultiProcess as outData instead of being prepared in advance. Error, abort and
        /// registration handling are the same as in RunProcess.
        /// </summary>
        private void RunMultiProcess(Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> func, ActivityNode pnode,
            Parameters parameters,
            Action<InternalData, bool> addData, Action invalidateGraphics, Action<string> errMsg)
        {
            IMatrixData[] supplTables = null;
            IDocumentData[] documents = null;
            InternalData outData;
            bool result;
            if (BuildType.debug)
            {
                result = MultiProcess(
                    func,
                    pnode,
                    parameters,
                    out outData,
                    ref supplTables,
                    ref documents,
                    invalidateGraphics,
                    errMsg);
                if (!result) return;
            }
            else
            {
                try
                {
                    result = MultiProcess(
                        func,
                        pnode,
                        parameters,
                        out outData,
                        ref supplTables,
                        ref documents,
                        invalidateGraphics,
                        errMsg);
                    if (!result) return;
                }
                catch (Exception err)
                {
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                    return;
                }
            }
            // outData is only assigned on paths that reach here with result true, since every
            // false return leaves through the checks above.
            addData(outData, false);
            if (supplTables != null)
            {
                foreach (InternalData data in supplTables)
                    addData(data, true);
            }
            if (documents != null)
            {
                foreach (InternalData data in documents)
                    addData(data, true);
            }
        }


        /// <summary>
        /// Thread body for an analysis. No data is registered through addData; the result is handed
        /// to processResult inside the inner Analyze. Exceptions follow the same debug and abort
        /// rules as the other bodies.
        /// </summary>
        private void Analyze(Func<IAnalysisResult> func, ActivityNode pnode, InternalData dataIn,
            IActivity analysis, Parameters parameters, Action<IAnalysisResult> processResult,
            Action invalidateGraphics, Action<string> errMsg, DataType2 type)
        {
            if (BuildType.debug)
            {
                Analyze(
                    func,
                    pnode,
                    analysis,
                    dataIn,
                    parameters,
                    invalidateGraphics,
                    errMsg,
                    processResult,
                    type);
            }
            else
            {
                try
                {
                    Analyze(
                        func,
                        pnode,
                        analysis,
                        dataIn,
                        parameters,
                        invalidateGraphics,
                        errMsg,
                        processResult,
                        type);
                }
                catch (Exception err)
                {
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                }
            }
        }


        /// <summary>
        /// Runs the analysis and converts a finished activity into an annotation on the input data
        /// node. A null parameters value removes the node without running anything. An error set in
        /// ProcessInfo is reported through errMsg and also removes the node.
        /// </summary>
        private void Analyze(
            Func<IAnalysisResult> func,
            ActivityNode pnode,
            IActivity analysis,
            InternalData dataIn,
            Parameters parameters,
            Action invalidate,
            Action<string> errMsg,
            Action<IAnalysisResult> processResult,
            DataType2 type)
        {
            if (parameters == null)
            {
                pnode.cleanup();
                invalidate();
                return;
            }
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            // Failures inside func are expected to be reported through processInfo.ErrString,
            // which is checked right after the call.
            IAnalysisResult result = func();
            TimeSpan elapsed = DateTime.Now - tm;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return;
            }
            pnode.status = ActivityNodeStatus.Done;
            // The input id is read before cleanup, and the node is then looked up again by id and
            // type.
            int dataInId = dataIn.Id;
            // On success the activity node and its input edge are removed, so a finished analysis
            // leaves no activity node in the graph.
            pnode.cleanup();
            DataNode inNode = GetDataNode(dataInId, type);
            // The analysis name, image, parameters and elapsed time are stored on the data node.
            // The node may have grown, so ChangeSize re-checks the canvas before processResult
            // receives the result.
            inNode.AddAnalysis(analysis.Name, analysis.DisplayImage, parameters, elapsed);
            ChangeSize(inNode);
            processResult(result);
            invalidate();
        }


        /// <summary>
        /// Thread body for an export. It uses the same debug and abort rules as the other bodies.
        /// It is static because it only touches the node through its own cleanup delegate.
        /// </summary>
        private static void RunExport(Action action,
            ActivityNode pnode, Parameters parameters,
            Action invalidateGraphics, Action<string> errMsg)
        {
            if (BuildType.debug)
            {
                Export(
                    action,
                    pnode,
                    parameters,
                    invalidateGraphics,
                    errMsg);
            }
            else
            {
                try
                {
                    Export(
                        action,
                        pnode,
                        parameters,
                        invalidateGraphics,
                        errMsg);
                }
                catch (Exception err)
                {
                    if (err is ThreadAbortException) return;
                    errMsg(err.Message + "\t" + err.StackTrace);
                    pnode.cleanup();
                    invalidateGraphics();
                }
            }
        }


        /// <summary>
        /// Runs an export. On success the activity node stays in the graph with status Done and the
        /// elapsed time, and no data nodes are created. Null parameters, or an error set in
        /// ProcessInfo, remove the node through cleanup.
        /// </summary>
        private static void Export(
            Action action,
            ActivityNode pnode,
            Parameters parameters,
            Action invalidate,
            Action<string> errMsg)
        {
            if (parameters == null)
            {
                pnode.cleanup();
                invalidate();
                return;
            }
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            action();
            TimeSpan elapsed = DateTime.Now - tm;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return;
            }
            pnode.status = ActivityNodeStatus.Done;
            pnode.timeSpan = elapsed;
            invalidate();
        }


        /// <summary>
        /// Runs a multi-input step whose function returns the main output together with
        /// supplementary tables and documents. On success it hangs a data node for each of them
        /// under the activity node. On null parameters, outData is set to null before returning
        /// false so the out parameter is assigned on every path.
        /// </summary>
        private bool MultiProcess(Func<Tuple<InternalData, IMatrixData[], IDocumentData[]>> func,
            ActivityNode pnode, Parameters parameters, out InternalData outData,
            ref IMatrixData[] supplTables, ref IDocumentData[] documents,
            Action invalidate, Action<string> errMsg)
        {
            if (parameters == null)
            {
                outData = null;
                pnode.cleanup();
                invalidate();
                return false;
            }
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            // The tuple's items are copied into the out and ref parameters before the error check,
            // so the caller sees them even when false is returned.
            Tuple<InternalData, IMatrixData[], IDocumentData[]> result = func();
            outData = result.Item1;
            supplTables = result.Item2;
            documents = result.Item3;
            TimeSpan elapsed = DateTime.Now - tm;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return false;
            }
            pnode.status = ActivityNodeStatus.Done;
            pnode.timeSpan = elapsed;
            // The main output node starts at the activity's x, 19 units under its bottom edge, and
            // is joined to output slot 0 by an edge typed Matrix.
            DataNode outNode = outData.CreateDataNode();
            outNode.x = pnode.x;
            outNode.y = pnode.y + pnode.Height + 19;
            WorkflowEdge outEdge = new WorkflowEdge();
            outEdge.DataType = DataType2.Matrix;
            pnode.AddEdgeToOutput(outEdge, 0);
            outEdge.fromNode = pnode;
            outEdge.fromOutputIndex = 0;
            outEdge.toNode = outNode;
            outEdge.toInputIndex = 0;
            outNode.SetEdgeToInput(outEdge, 0);
            outNode.EnsureOutput(0);
            AddNode(outNode);
            edges.Add(outEdge);
            // numSuppl stays 0 without supplementary tables, which puts the first document at slot
            // 1.
            int numSuppl = 0;
            DataNode[] supplNodes = new DataNode[0];
            if (supplTables != null && supplTables.Length > 0)
            {
                numSuppl = supplTables.Length;
                supplNodes = new DataNode[numSuppl];
                for (int i = 0; i < numSuppl; i++)
                {
                    InternalData data = (InternalData)supplTables[i];
                    supplNodes[i] = data.CreateDataNode();
                    // Each table starts right of the previous one plus 10. The first starts at
                    // pnode.x, the spot already taken by the main output node, so AddNode pushes
                    // it right. The next table reads that updated x because AddNode runs inside
                    // the loop.
                    supplNodes[i].x = (i == 0 ? pnode.x : supplNodes[i - 1].x + supplNodes[i - 1].Width + 10);
                    supplNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge supplEdge = new WorkflowEdge();
                    supplEdge.DataType = DataType2.Matrix;
                    pnode.AddEdgeToOutput(supplEdge, i + 1);
                    supplEdge.fromNode = pnode;
                    supplEdge.fromOutputIndex = i + 1;
                    supplEdge.toNode = supplNodes[i];
                    supplEdge.toInputIndex = 0;
                    supplNodes[i].SetEdgeToInput(supplEdge, 0);
                    supplNodes[i].EnsureOutput(0);
                    AddNode(supplNodes[i]);
                    edges.Add(supplEdge);
                }
            }
            if (documents != null && documents.Length > 0)
            {
                DataNode[] docNodes = new DataNode[documents.Length];
                for (int i = 0; i < documents.Length; i++)
                {
                    InternalData data = (InternalData)documents[i];
                    // Documents continue the row. The first starts 10 units right of the last
                    // supplementary node, or at pnode.x when there are none. With tables at x 120
                    // and 210, each 80 wide, the first document starts at 300.
                    int x;
                    if (i > 0) x = docNodes[i - 1].x + docNodes[i - 1].Width + 10;
                    else if (supplNodes.Length > 0) x = supplNodes[supplNodes.Length - 1].x + supplNodes[supplNodes.Length - 1].Width + 10;
                    else x = pnode.x;
                    docNodes[i] = data.CreateDataNode();
                    docNodes[i].x = x;
                    docNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge docEdge = new WorkflowEdge();
                    docEdge.DataType = DataType2.Document;
                    // Document slots follow the tables. With 2 tables, document 0 uses slot 3 and
                    // document 1 uses slot 4.
                    pnode.AddEdgeToOutput(docEdge, i + 1 + numSuppl);
                    docEdge.fromNode = pnode;
                    docEdge.fromOutputIndex = i + 1 + numSuppl;
                    docEdge.toNode = docNodes[i];
                    docEdge.toInputIndex = 0;
                    docNodes[i].SetEdgeToInput(docEdge, 0);
                    docNodes[i].EnsureOutput(0);
                    AddNode(docNodes[i]);
                    edges.Add(docEdge);
                }
            }
            invalidate();
            return true;
        }


        /// <summary>
        /// Runs an upload and hangs the loaded data and any supplementary tables and documents
        /// under the load node. There is no null-parameters check here, so the run starts at once.
        /// The elapsed time is taken only after the error check has passed.
        /// </summary>
        private bool Upload(Func<Tuple<IMatrixData[], IDocumentData[]>> func,
            ActivityNode pnode, InternalData dataOut, out IMatrixData[] supplTables, out IDocumentData[] documents,
            Action invalidate, Action<string> errMsg)
        {
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            // The tuple supplies supplementary tables and documents only; the main data is
            // dataOut, prepared before the thread started.
            Tuple<IMatrixData[], IDocumentData[]> result = func();
            supplTables = result.Item1;
            documents = result.Item2;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return false;
            }
            TimeSpan elapsed = DateTime.Now - tm;
            pnode.status = ActivityNodeStatus.Done;
            pnode.timeSpan = elapsed;
            DataNode outNode = dataOut.CreateDataNode();
            outNode.x = pnode.x;
            outNode.y = pnode.y + pnode.Height + 19;
            // The main output edge comes from dataOut.CreateWorkflowEdge, so its type follows the
            // loaded data, unlike the fixed Matrix type used in Process.
            WorkflowEdge outEdge = dataOut.CreateWorkflowEdge();
            pnode.AddEdgeToOutput(outEdge, 0);
            outEdge.fromNode = pnode;
            outEdge.fromOutputIndex = 0;
            outEdge.toNode = outNode;
            outEdge.toInputIndex = 0;
            outNode.SetEdgeToInput(outEdge, 0);
            outNode.EnsureOutput(0);
            AddNode(outNode);
            edges.Add(outEdge);
            int numSuppl = 0;
            DataNode[] supplNodes = new DataNode[0];
            if (supplTables != null && supplTables.Length > 0)
            {
                numSuppl = supplTables.Length;
                supplNodes = new DataNode[numSuppl];
                for (int i = 0; i < numSuppl; i++)
                {
                    InternalData data = (InternalData)supplTables[i];
                    supplNodes[i] = data.CreateDataNode();
                    // The same row layout as in MultiProcess: the first table starts at pnode.x
                    // and is pushed by AddNode past the main output node, and each later table
                    // follows the previous one plus 10.
                    supplNodes[i].x = (i == 0 ? pnode.x : supplNodes[i - 1].x + supplNodes[i - 1].Width + 10);
                    supplNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge supplEdge = new WorkflowEdge();
                    supplEdge.DataType = DataType2.Matrix;
                    pnode.AddEdgeToOutput(supplEdge, i + 1);
                    supplEdge.fromNode = pnode;
                    supplEdge.fromOutputIndex = i + 1;
                    supplEdge.toNode = supplNodes[i];
                    supplEdge.toInputIndex = 0;
                    supplNodes[i].SetEdgeToInput(supplEdge, 0);
                    supplNodes[i].EnsureOutput(0);
                    AddNode(supplNodes[i]);
                    edges.Add(supplEdge);
                }
            }
            if (documents != null && documents.Length > 0)
            {
                DataNode[] docNodes = new DataNode[documents.Length];
                for (int i = 0; i < documents.Length; i++)
                {
                    InternalData data = (InternalData)documents[i];
                    int x;
                    // The first document starts after the last supplementary node when one exists,
                    // otherwise at pnode.x. Later documents follow the previous document plus 10.
                    if (i > 0) x = docNodes[i - 1].x + docNodes[i - 1].Width + 10;
                    else if (supplNodes.Length > 0) x = supplNodes[supplNodes.Length - 1].x + supplNodes[supplNodes.Length - 1].Width + 10;
                    else x = pnode.x;
                    docNodes[i] = data.CreateDataNode();
                    docNodes[i].x = x;
                    docNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge docEdge = new WorkflowEdge();
                    docEdge.DataType = DataType2.Document;
                    pnode.AddEdgeToOutput(docEdge, i + 1 + numSuppl);
                    docEdge.fromNode = pnode;
                    docEdge.fromOutputIndex = i + 1 + numSuppl;
                    docEdge.toNode = docNodes[i];
                    docEdge.toInputIndex = 0;
                    docNodes[i].SetEdgeToInput(docEdge, 0);
                    docNodes[i].EnsureOutput(0);
                    AddNode(docNodes[i]);
                    edges.Add(docEdge);
                }
            }
            invalidate();
            return true;
        }


        /// <summary>
        /// Runs a processing function on the prepared output object. On success it adds the main
        /// output node at slot 0, supplementary table nodes at slots 1 to numSuppl and document
        /// nodes after them. Null parameters, or an error set in ProcessInfo, remove the activity
        /// through cleanup and return false, which stops the caller from registering data.
        /// </summary>
        private bool Process(
            Func<Tuple<IMatrixData[], IDocumentData[]>> func,
            ActivityNode pnode,
            InternalData dataOut,
            Parameters parameters,
            ref IMatrixData[] supplTables,
            ref IDocumentData[] documents,
            Action invalidate,
            Action<string> errMsg)
        {
            if (parameters == null)
            {
                pnode.cleanup();
                invalidate();
                return false;
            }
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            // The function works on dataOut in place and returns only the extra tables and
            // documents.
            Tuple<IMatrixData[], IDocumentData[]> result = func();
            supplTables = result.Item1;
            documents = result.Item2;
            TimeSpan elapsed = DateTime.Now - tm;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return false;
            }
            pnode.status = ActivityNodeStatus.Done;
            pnode.timeSpan = elapsed;
            DataNode outNode = dataOut.CreateDataNode();
            outNode.x = pnode.x;
            outNode.y = pnode.y + pnode.Height + 19;
            // The main output edge is created directly with the fixed type Matrix rather than
            // through dataOut.
            WorkflowEdge outEdge = new WorkflowEdge();
            outEdge.DataType = DataType2.Matrix;
            pnode.AddEdgeToOutput(outEdge, 0);
            outEdge.fromNode = pnode;
            outEdge.fromOutputIndex = 0;
            outEdge.toNode = outNode;
            outEdge.toInputIndex = 0;
            outNode.SetEdgeToInput(outEdge, 0);
            outNode.EnsureOutput(0);
            AddNode(outNode);
            edges.Add(outEdge);
            int numSuppl = 0;
            DataNode[] supplNodes = new DataNode[0];
            if (supplTables != null && supplTables.Length > 0)
            {
                numSuppl = supplTables.Length;
                supplNodes = new DataNode[numSuppl];
                for (int i = 0; i < numSuppl; i++)
                {
                    InternalData data = (InternalData)supplTables[i];
                    supplNodes[i] = data.CreateDataNode();
                    // Tables are laid out in a row, with the same AddNode push past the main
                    // output node as in Upload.
                    supplNodes[i].x = (i == 0 ? pnode.x : supplNodes[i - 1].x + supplNodes[i - 1].Width + 10);
                    supplNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge supplEdge = new WorkflowEdge();
                    supplEdge.DataType = DataType2.Matrix;
                    pnode.AddEdgeToOutput(supplEdge, i + 1);
                    supplEdge.fromNode = pnode;
                    supplEdge.fromOutputIndex = i + 1;
                    supplEdge.toNode = supplNodes[i];
                    supplEdge.toInputIndex = 0;
                    supplNodes[i].SetEdgeToInput(supplEdge, 0);
                    supplNodes[i].EnsureOutput(0);
                    AddNode(supplNodes[i]);
                    edges.Add(supplEdge);
                }
            }
            if (documents != null && documents.Length > 0)
            {
                DataNode[] docNodes = new DataNode[documents.Length];
                for (int i = 0; i < documents.Length; i++)
                {
                    InternalData data = (InternalData)documents[i];
                    int x;
                    // The first document starts after the last supplementary node, or at pnode.x
                    // when there is none; each later document follows the previous one plus 10.
                    if (i > 0) x = docNodes[i - 1].x + docNodes[i - 1].Width + 10;
                    else if (supplNodes.Length > 0) x = supplNodes[supplNodes.Length - 1].x + supplNodes[supplNodes.Length - 1].Width + 10;
                    else x = pnode.x;
                    docNodes[i] = data.CreateDataNode();
                    docNodes[i].x = x;
                    docNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge docEdge = new WorkflowEdge();
                    docEdge.DataType = DataType2.Document;
                    pnode.AddEdgeToOutput(docEdge, i + 1 + numSuppl);
                    docEdge.fromNode = pnode;
                    docEdge.fromOutputIndex = i + 1 + numSuppl;
                    docEdge.toNode = docNodes[i];
                    docEdge.toInputIndex = 0;
                    docNodes[i].SetEdgeToInput(docEdge, 0);
                    docNodes[i].EnsureOutput(0);
                    AddNode(docNodes[i]);
                    edges.Add(docEdge);
                }
            }
            invalidate();
            return true;
        }


        /// <summary>
        /// Runs a from-matrix function whose output object was supplied by the caller. Status
        /// changes, error handling, slot numbering and layout match Process.
        /// </summary>
        private bool FromMatrix(
            Func<Tuple<IMatrixData[], IDocumentData[]>> func,
            ActivityNode pnode,
            InternalData dataOut,
            Parameters parameters,
            ref IMatrixData[] supplTables,
            ref IDocumentData[] documents,
            Action invalidate,
            Action<string> errMsg)
        {
            if (parameters == null)
            {
                pnode.cleanup();
                invalidate();
                return false;
            }
            DateTime tm = DateTime.Now;
            pnode.status = ActivityNodeStatus.Running;
            invalidate();
            // The function fills dataOut from the input matrix and returns the extra tables and
            // documents.
            Tuple<IMatrixData[], IDocumentData[]> result = func();
            supplTables = result.Item1;
            documents = result.Item2;
            TimeSpan elapsed = DateTime.Now - tm;
            if (pnode.processInfo.ErrString != null)
            {
                errMsg(pnode.processInfo.ErrString);
                pnode.cleanup();
                invalidate();
                return false;
            }
            pnode.status = ActivityNodeStatus.Done;
            pnode.timeSpan = elapsed;
            DataNode outNode = dataOut.CreateDataNode();
            outNode.x = pnode.x;
            outNode.y = pnode.y + pnode.Height + 19;
            // As in Process, the main output edge is fixed to type Matrix even though dataOut may
            // be another kind of data.
            WorkflowEdge outEdge = new WorkflowEdge();
            outEdge.DataType = DataType2.Matrix;
            pnode.AddEdgeToOutput(outEdge, 0);
            outEdge.fromNode = pnode;
            outEdge.fromOutputIndex = 0;
            outEdge.toNode = outNode;
            outEdge.toInputIndex = 0;
            outNode.SetEdgeToInput(outEdge, 0);
            outNode.EnsureOutput(0);
            AddNode(outNode);
            edges.Add(outEdge);
            int numSuppl = 0;
            DataNode[] supplNodes = new DataNode[0];
            if (supplTables != null && supplTables.Length > 0)
            {
                numSuppl = supplTables.Length;
                supplNodes = new DataNode[numSuppl];
                for (int i = 0; i < numSuppl; i++)
                {
                    InternalData data = (InternalData)supplTables[i];
                    supplNodes[i] = data.CreateDataNode();
                    // The first table starts at pnode.x, where the main output node already sits,
                    // so AddNode pushes it right; later tables follow the previous one plus 10.
                    supplNodes[i].x = (i == 0 ? pnode.x : supplNodes[i - 1].x + supplNodes[i - 1].Width + 10);
                    supplNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge supplEdge = new WorkflowEdge();
                    supplEdge.DataType = DataType2.Matrix;
                    pnode.AddEdgeToOutput(supplEdge, i + 1);
                    supplEdge.fromNode = pnode;
                    supplEdge.fromOutputIndex = i + 1;
                    supplEdge.toNode = supplNodes[i];
                    supplEdge.toInputIndex = 0;
                    supplNodes[i].SetEdgeToInput(supplEdge, 0);
                    supplNodes[i].EnsureOutput(0);
                    AddNode(supplNodes[i]);
                    edges.Add(supplEdge);
                }
            }
            if (documents != null && documents.Length > 0)
            {
                DataNode[] docNodes = new DataNode[documents.Length];
                for (int i = 0; i < documents.Length; i++)
                {
                    InternalData data = (InternalData)documents[i];
                    int x;
                    // The first document starts after the last supplementary node, or at pnode.x
                    // when there are none.
                    if (i > 0) x = docNodes[i - 1].x + docNodes[i - 1].Width + 10;
                    else if (supplNodes.Length > 0) x = supplNodes[supplNodes.Length - 1].x + supplNodes[supplNodes.Length - 1].Width + 10;
                    else x = pnode.x;
                    docNodes[i] = data.CreateDataNode();
                    docNodes[i].x = x;
                    docNodes[i].y = pnode.y + pnode.Height + 19;
                    WorkflowEdge docEdge = new WorkflowEdge();
                    docEdge.DataType = DataType2.Document;
                    pnode.AddEdgeToOutput(docEdge, i + 1 + numSuppl);
                    docEdge.fromNode = pnode;
                    docEdge.fromOutputIndex = i + 1 + numSuppl;
                    docEdge.toNode = docNodes[i];
                    docEdge.toInputIndex = 0;
                    docNodes[i].SetEdgeToInput(docEdge, 0);
                    docNodes[i].EnsureOutput(0);
                    AddNode(docNodes[i]);
                    edges.Add(docEdge);
                }
            }
            invalidate();
            return true;
        }


        /// <summary>
        /// Grows the canvas so the node's right and bottom edges keep a 100-unit margin, and never
        /// shrinks it. Example: with width 200, a node at x 250 with width 80 gives max(200, 430) =
        /// 430. SizeChanged fires at most once per call, even when both axes grow.
        /// </summary>
        private void ChangeSize(WorkflowNode node)
        {
            int newWidth = Math.Max(width, node.x + node.Width + 100);
            int newHeight = Math.Max(height, node.y + node.Height + 100);
            if (newHeight > height || newWidth > width)
            {
                height = newHeight;
                width = newWidth;
                FireSizeChange();
            }
        }


        /// <summary>
        /// Finds the data node whose type and id both match. It throws instead of returning null
        /// when none does, so the Add methods fail fast on an unknown input.
        /// </summary>
        public DataNode GetDataNode(int id, DataType2 type)
        {
            foreach (WorkflowNode node in nodes)
            {
                if (!(node is DataNode)) continue;
                DataNode dataNode = (DataNode)node;
                if (dataNode.DataType != type) continue;
                if (id == dataNode.id) return dataNode;
            }
            throw new Exception("Data node does not exist: " + id);
        }


        /// <summary>
        /// All data nodes of one type, in the set's enumeration order.
        /// </summary>
        internal DataNode[] GetDataNodes(DataType2 type)
        {
            List<DataNode> result = new List<DataNode>();
            foreach (WorkflowNode node in nodes)
            {
                if (!(node is DataNode)) continue;
                DataNode dataNode = (DataNode)node;
                if (dataNode.DataType != type) continue;
                result.Add(dataNode);
            }
            return result.ToArray();
        }


        /// <summary>
        /// Selected data nodes of one type; activity nodes and other types are skipped.
        /// </summary>
        public DataNode[] GetSelectedDataNodes(DataType2 type)
        {
            List<DataNode> result = new List<DataNode>();
            foreach (WorkflowNode node in selectedNodes)
            {
                if (!(node is DataNode)) continue;
                DataNode dataNode = (DataNode)node;
                if (dataNode.DataType != type) continue;
                result.Add(dataNode);
            }
            return result.ToArray();
        }


        /// <summary>
        /// Every selected data node regardless of type.
        /// </summary>
        public DataNode[] GetSelectedDataNodes()
        {
            List<DataNode> result = new List<DataNode>();
            foreach (WorkflowNode node in selectedNodes)
            {
                if (!(node is DataNode)) continue;
                DataNode dataNode = (DataNode)node;
                result.Add(dataNode);
            }
            return result.ToArray();
        }


        /// <summary>
        /// Iterates over a snapshot, because SelectChildren adds to the same set being walked.
        /// Returns at once when the set is as large as nodes, since there is nothing left to add.
        /// </summary>
        private void CompleteSelectionDownstream(ISet<WorkflowNode> selection)
        {
            if (selection.Count == nodes.Count) return;
            foreach (WorkflowNode node in selection.ToArray())
                SelectChildren(node, selection);
        }


        /// <summary>
        /// Same as the downstream version but walks input edges. It is internal so callers can
        /// complete a set other than the live selection.
        /// </summary>
        internal void CompleteSelectionUpstream(ISet<WorkflowNode> selection)
        {
            if (selection.Count == nodes.Count) return;
            foreach (WorkflowNode node in selection.ToArray())
                SelectParents(node, selection);
        }


        /// <summary>
        /// Adds each child and recurses without checking whether the child is already in the set,
        /// so a node reachable along several paths is visited once per path.
        /// </summary>
        private static void SelectChildren(WorkflowNode parent, ISet<WorkflowNode> selectedNodes)
        {
            foreach (List<WorkflowEdge> edges in parent.outputEdges)
                foreach (WorkflowEdge edge in edges)
                {
                    WorkflowNode child = edge.toNode;
                    selectedNodes.Add(child);
                    SelectChildren(child, selectedNodes);
                }
        }


        /// <summary>
        /// Null input slots mark unconnected inputs and are skipped; every connected parent is
        /// added and then searched in turn.
        /// </summary>
        private static void SelectParents(WorkflowNode child, ISet<WorkflowNode> selectedNodes)
        {
            foreach (WorkflowEdge edge in child.inputEdges)
            {
                if (edge == null) continue;
                WorkflowNode parent = edge.fromNode;
                selectedNodes.Add(parent);
                SelectParents(parent, selectedNodes);
            }
        }


        /// <summary>
        /// Copies the selection into a scratch set, expands that copy downstream, and reports
        /// whether it gained no nodes. An equal count means no unselected descendant exists. The
        /// live selection is left unchanged.
        /// </summary>
        private bool SelectionIsDownstreamComplete()
        {
            if (selectedNodes.Count == nodes.Count || selectedNodes.Count == 0) return true;
            ThreadSafeHashSet<WorkflowNode> completed = new ThreadSafeHashSet<WorkflowNode>();
            foreach (WorkflowNode node in selectedNodes)
                completed.Add(node);
            CompleteSelectionDownstream(completed);
            return completed.Count == selectedNodes.Count;
        }


        /// <summary>
        /// The upstream counterpart: an equal count after expanding the copy through input edges
        /// means no unselected ancestor exists.
        /// </summary>
        private bool SelectionIsUpstreamComplete()
        {
            if (selectedNodes.Count == nodes.Count || selectedNodes.Count == 0) return true;
            ThreadSafeHashSet<WorkflowNode> completed = new ThreadSafeHashSet<WorkflowNode>();
            foreach (WorkflowNode node in selectedNodes)
                completed.Add(node);
            CompleteSelectionUpstream(completed);
            return completed.Count == selectedNodes.Count;
        }
    }
}
