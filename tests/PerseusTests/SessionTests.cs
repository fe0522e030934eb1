/*
 * Saves a session holding an input matrix, the matrix an AddOneProcessing made from it, and the
 * workflow graph, then reads it back through SessionBinder. It checks that the data, ids and
 * parameters come back, that the rebuilt graph is linked correctly, and that a stream holding
 * another type is refused with a SerializationException.
 */
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using BaseLib.Param;
using PerseusApi.Generic;
using PerseusLib.Data;
using PerseusLib.Data.Matrix;
using PerseusLib.Workflow;
using Xunit;

namespace PerseusTests {
    public class SessionTests {
        /// <summary>
        /// A session as the main window saves it: the shown data with their results, the serial
        /// counters and the workflow, written and read with the BinaryFormatter, which reads only
        /// the types a session holds.
        /// </summary>
        [Fact]
        public void SessionSurvivesSaveAndOpen() {
            var model = new PerseusWorkflowModel();
            MatrixData input = MatrixDataTests.CreateMatrix();
            model.AddNode(input.CreateDataNode());
            // Non-default values (7, and choice index 1) let the restored parameters be told apart
            // from the defaults.
            var parameters = new Parameters(new IntParam("Number of clusters", 7), new SingleChoiceParam("Method") { Values = new[] { "a", "b" }, Value = 1 });
            MatrixData output = null;
            // output is only assigned by this callback, once the processing's thread has finished.
            ActivityNode pnode = model.AddProcessing(input, new AddOneProcessing(), parameters, (data, suppl) => output = (MatrixData)data,
                () => { }, new Settings(), s => { }, i => { }, s => { }, DataType2.Matrix);
            pnode.Start();
            // Joining guarantees the node is Done and output is set before output.Name is read
            // below.
            pnode.thread.Join();
            var session = new SessionInfo {
                MatrixSerial = MatrixData.serial,
                MatrixInfos = new[] {
                    new DataInfo { Data = input, Title = input.Name, Results = new System.Collections.Generic.List<IAnalysisResult>() },
                    new DataInfo { Data = output, Title = output.Name, Results = new System.Collections.Generic.List<IAnalysisResult>() }
                },
                WorkflowData = new WorkflowData { edges = model.edges, nodes = model.nodes, selectedNodes = model.selectedNodes, width = model.width, height = model.height }
            };
            var stream = new MemoryStream();
#pragma warning disable SYSLIB0011
            new BinaryFormatter().Serialize(stream, session);
            // The stream is rewound so the read starts at the first byte written; at the end it
            // would find nothing.
            stream.Position = 0;
            var restored = (SessionInfo)new BinaryFormatter { Binder = new SessionBinder() }.Deserialize(stream);
            // A file that holds anything else is refused, and the main window says it failed.
            stream = new MemoryStream();
            // A StringBuilder serializes without error, so the bytes are well formed and only the
            // binder's type check can reject them.
            new BinaryFormatter().Serialize(stream, new System.Text.StringBuilder("no session"));
            stream.Position = 0;
            Assert.Throws<SerializationException>(() => new BinaryFormatter { Binder = new SessionBinder() }.Deserialize(stream));
#pragma warning restore SYSLIB0011

            var restoredInput = (MatrixData)restored.MatrixInfos[0].Data;
            // The id must survive, because the rebuilt workflow finds its data nodes by id.
            Assert.Equal(input.Id, restoredInput.Id);
            Assert.Equal(input.ExpressionColumnNames, restoredInput.ExpressionColumnNames);
            Assert.Equal(new float[] { 3, 4 }, restoredInput.GetExpressionRow(1));
            Assert.Equal(new[] { "x", "y" }, restoredInput.GetCategoryColumnEntryAt(0, 2));
            Assert.Equal(input.StringColumns[0], restoredInput.StringColumns[0]);
            Assert.Equal(input.MultiNumericColumns[0][1], restoredInput.MultiNumericColumns[0][1]);
            // The output's row 1 is the input's row 1 (3, 4) with one added to each value.
            Assert.Equal(new float[] { 4, 5 }, ((MatrixData)restored.MatrixInfos[1].Data).GetExpressionRow(1));

            var model2 = new PerseusWorkflowModel();
            model2.SetData(restored.WorkflowData);
            // Three nodes (input table, processing, output table) joined by two edges.
            Assert.Equal(3, model2.nodes.Count);
            Assert.Equal(2, model2.edges.Count);
            DataNode outNode = model2.GetDataNode(output.Id, DataType2.Matrix);
            var restoredActivity = (ActivityNode)outNode.inputEdges[0].fromNode;
            Assert.Equal(ActivityNodeStatus.Done, restoredActivity.status);
            // The thread is not restored: the node reports Done without running again.
            Assert.Null(restoredActivity.thread);
            // Assert.Same shows the edge points to the very node found by id, so nodes and edges
            // are relinked into one graph, not copied.
            Assert.Same(model2.GetDataNode(input.Id, DataType2.Matrix), restoredActivity.inputEdges[0].fromNode);
            Assert.Equal(7, restoredActivity.parameters.GetIntParam("Number of clusters").Value);
            Assert.Equal("b", restoredActivity.parameters.GetSingleChoiceParam("Method").StringValue);
            Assert.NotNull(outNode.icon);
        }
    }
}
