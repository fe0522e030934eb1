/*
 * Builds a workflow of one input table and adds processings and analyses through the model, with
 * callbacks that record outputs, errors and removals in lists. xUnit creates a new instance for
 * each test, so every test starts from a model holding only inputNode. The tests cover running on
 * a copy, completing a selection, the rules that allow or refuse removal, and dropping an analysis
 * trace.
 */
using System.Collections.Generic;
using System.Linq;
using PerseusApi.Generic;
using PerseusLib.Data;
using PerseusLib.Data.Matrix;
using PerseusLib.Workflow;
using Xunit;

namespace PerseusTests {
    /// <summary>
    /// A graph of a table, a processing node and the table it made, built as the main window
    /// builds it: the data node is added, the processing is added and its thread run.
    /// </summary>
    public class WorkflowModelTests {
        private readonly PerseusWorkflowModel model = new PerseusWorkflowModel();
        /// <summary>
        /// Messages passed to the model's error callbacks, by both AddProcessing and Remove.
        /// </summary>
        private readonly List<string> errors = new List<string>();
        /// <summary>
        /// Data handed to the processing's output callback, in the order they arrive.
        /// </summary>
        private readonly List<InternalData> added = new List<InternalData>();
        /// <summary>
        /// One entry per removal callback, as {id, component}; the type argument is not kept.
        /// </summary>
        private readonly List<int[]> removed = new List<int[]>();
        private readonly MatrixData input = MatrixDataTests.CreateMatrix();
        private readonly DataNode inputNode;

        public WorkflowModelTests() {
            inputNode = input.CreateDataNode();
            model.AddNode(inputNode);
        }

        private ActivityNode AddProcessing(AddOneProcessing processing) {
            // Every processing goes through this helper, so its output lands in `added` and its
            // errors in `errors`.
            return model.AddProcessing(input, processing, new BaseLib.Param.Parameters(), (data, suppl) => added.Add(data), () => { },
                new Settings(), s => { }, i => { }, errors.Add, DataType2.Matrix);
        }

        private void Remove() {
            model.RemoveSelectedNodes(errors.Add, (type, id, component) => removed.Add(new[] { id, component }), s => true);
        }

        private void Select(params WorkflowNode[] nodes) {
            // Clearing first makes each call replace the selection instead of adding to it.
            model.selectedNodes.Clear();
            foreach (WorkflowNode node in nodes) {
                model.selectedNodes.Add(node);
            }
        }

        [Fact]
        public void ProcessingRunsOnACloneAndAddsItsOutputBelow() {
            ActivityNode pnode = AddProcessing(new AddOneProcessing());
            pnode.Start();
            // Joining the thread makes the status and the output final before the asserts run.
            pnode.thread.Join();
            Assert.Empty(errors);
            Assert.Equal(ActivityNodeStatus.Done, pnode.status);
            MatrixData output = (MatrixData)Assert.Single(added);
            Assert.Equal(2, output[0, 0]);
            // The output reads 2 while the input still reads 1, so the processing changed a copy.
            Assert.Equal(1, input[0, 0]);
            DataNode outNode = model.GetDataNode(output.Id, DataType2.Matrix);
            Assert.Same(pnode, outNode.inputEdges[0].fromNode);
            Assert.True(outNode.y > pnode.y);
        }

        [Fact]
        public void SelectionIsCompletedDownstreamAndUpstream() {
            ActivityNode pnode = AddProcessing(new AddOneProcessing());
            pnode.Start();
            pnode.thread.Join();
            DataNode outNode = model.GetDataNode(added[0].Id, DataType2.Matrix);
            Select(inputNode);
            // Going downstream from the input takes in the processing and its output table.
            model.CompleteSelectionDownstream();
            Assert.Equal(new WorkflowNode[] { inputNode, pnode, outNode }.ToHashSet(), model.selectedNodes.ToHashSet());
            Select(outNode);
            model.CompleteSelectionUpstream();
            // Going upstream from the output reaches the same three nodes.
            Assert.Equal(3, model.selectedNodes.Count);
        }

        [Fact]
        public void RemovalNeedsASelectionClosedDownstreamOrUpstream() {
            ActivityNode pnode = AddProcessing(new AddOneProcessing());
            pnode.Start();
            pnode.thread.Join();
            Select(pnode);
            Remove();
            // The processing alone is refused, and all three nodes stay.
            Assert.StartsWith("Cannot delete selected nodes. There are unselected nodes upstream", Assert.Single(errors));
            Assert.Equal(3, model.nodes.Count);
            // The processing with the table below it is closed downstream.
            DataNode outNode = model.GetDataNode(added[0].Id, DataType2.Matrix);
            Select(pnode, outNode);
            Remove();
            Assert.Single(model.nodes);
            // The input keeps its first list of output edges, now empty.
            Assert.Empty(inputNode.outputEdges[0]);
            // Only the output table is reported, with component 0.
            Assert.Equal(new[] { added[0].Id, 0 }, Assert.Single(removed));
        }

        [Fact]
        public void RemovalIsRefusedWhileTheActivityRuns() {
            AddOneProcessing processing = new AddOneProcessing();
            // Closing the gate makes ProcessData block, which holds the status at Running.
            processing.Gate.Reset();
            ActivityNode pnode = AddProcessing(processing);
            pnode.Start();
            // Start does not wait for the thread, so this loop polls until the thread reports
            // Running.
            while (pnode.status != ActivityNodeStatus.Running) {
                System.Threading.Thread.Sleep(1);
            }
            Select(pnode);
            Remove();
            // The gate is opened only after the refused removal, and the join leaves no thread
            // running after the test.
            processing.Gate.Set();
            pnode.thread.Join();
            Assert.Equal("Cannot delete selected nodes. At least one activity is running.", Assert.Single(errors));
            Assert.Contains(pnode, model.nodes);
        }

        [Fact]
        public void RemovalOfOneAnalysisTraceKeepsTheTable() {
            // EmptyAnalysis returns no result, and the node then folds into a trace on the table's
            // node.
            ActivityNode anode = model.AddAnalysis(input, new EmptyAnalysis(), new BaseLib.Param.Parameters(), r => { }, () => { },
                new Settings(), s => { }, i => { }, errors.Add, DataType2.Matrix);
            anode.Start();
            anode.thread.Join();
            // The analysis node is gone and its trace is on the table's node.
            Assert.Single(model.nodes);
            Assert.Equal(1, inputNode.AnalysisCount);
            // A click on the lower half, right of the table's own slot, selects the trace.
            Assert.True(inputNode.Hits(inputNode.x + inputNode.Width - 1, inputNode.y + inputNode.Height - 1));
            Select(inputNode);
            Remove();
            Assert.Empty(errors);
            Assert.Equal(0, inputNode.AnalysisCount);
            Assert.Single(model.nodes);
            // The trace is reported as component 1 of the input's id, while the table itself
            // stays.
            Assert.Equal(new[] { input.Id, 1 }, Assert.Single(removed));
        }
    }
}
