/*
 * Base model for the nodes of a workflow diagram: position, icon, name, colors and the edges that
 * link nodes together. Inputs hold at most one edge per slot, while each output slot holds a list,
 * so one output can feed several edges. Slot positions along the top and bottom borders are
 * derived from Width and Height, which subclasses supply. ActivityNode fixes the size at 100 by 19
 * and adds parameters, status and run-time handles (thread, cleanup, ProcessInfo) that are left
 * out of serialization. The concrete activity nodes differ in type name, in their constructors,
 * and in how they map a slot index to a DataType2.
 */
namespace PerseusLib.Workflow {
    using System;
    using System.Collections.Generic;
    using System.Drawing;
    using System.Threading;
    using BaseLib.Param;
    using PerseusApi.Generic;

    [Serializable]
    public abstract class WorkflowNode {
        public int x;
        public int y;
        public Bitmap icon;
        public string name;
        /// <summary>
        /// One entry per input slot; SetEdgeToInput pads skipped slots with null, so an entry can
        /// be null for an unconnected slot.
        /// </summary>
        public List<WorkflowEdge> inputEdges = new List<WorkflowEdge>();
        /// <summary>
        /// One list per output slot, grown on demand by EnsureOutput.
        /// </summary>
        public List<List<WorkflowEdge>> outputEdges = new List<List<WorkflowEdge>>();
        private Color fillColor;
        private Color lineColor;

        internal Color FillColor { get => this.fillColor; set => this.fillColor = value; }

        internal Color LineColor { get => this.lineColor; set => this.lineColor = value; }

        public int InputCount {
            get { return this.inputEdges.Count; }
        }

        public int OutputCount {
            get { return this.outputEdges.Count; }
        }

        private DataType2 dataType;
        public DataType2 DataType { get => this.dataType; set => this.dataType = value; }

        internal abstract int Width { get; }
        internal abstract int Height { get; }
        internal abstract DataType2 GetInputDataType(int index);
        internal abstract DataType2 GetOutputDataType(int index);

        internal int GetInputPosX(int index) {
            // Slots divide the width evenly and each slot's centre is used; with Width 100 and 4
            // inputs, slotWidth is 25 and index 1 lands at x + 37.5, which Math.Round makes x +
            // 38.
            var slotWidth = (double) this.Width/this.InputCount;
            return (int) Math.Round(this.x + (index + 0.5)*slotWidth);
        }

        internal int GetInputPosY(int index) {
            // Inputs sit on the top border; outputs sit on the bottom border at y + Height.
            return this.y;
        }

        internal int GetOutputPosX(int index) {
            var slotWidth = (double) this.Width/this.OutputCount;
            return (int) Math.Round(this.x + (index + 0.5)*slotWidth);
        }

        internal int GetOutputPosY(int index) {
            return this.y + this.Height;
        }

        internal void AddEdgeToOutput(WorkflowEdge edge, int outputIndex) {
            // The slot list must exist before the edge is added, or the indexer would throw.
            this.EnsureOutput(outputIndex);
            this.outputEdges[outputIndex].Add(edge);
        }

        internal void EnsureOutput(int outputIndex) {
            // d is the number of missing slots: with 1 slot and outputIndex 3, d is 3 and slots 1
            // to 3 are added; a zero or negative d adds nothing.
            var d = outputIndex - this.outputEdges.Count + 1;
            if (d > 0) {
                for (var i = 0; i < d; i++) {
                    this.outputEdges.Add(new List<WorkflowEdge>());
                }
            }
        }

        internal void SetEdgeToInput(WorkflowEdge edge, int inputIndex) {
            // Padding with null leaves the slots in between unconnected; the assignment below then
            // replaces any edge already in that slot.
            var d = inputIndex - this.inputEdges.Count + 1;
            if (d > 0) {
                for (var i = 0; i < d; i++) {
                    this.inputEdges.Add(null);
                }
            }
            this.inputEdges[inputIndex] = edge;
        }

        /// <summary>
        /// All the bounds are inclusive, so a point on the border counts as a hit; subclasses may
        /// override this test.
        /// </summary>
        internal virtual bool Hits(int x1, int y1) {
            return x1 >= this.x && x1 <= this.x + this.Width && y1 >= this.y && y1 <= this.y + this.Height;
        }

        internal bool Intersects(int x1, int y1, int width1, int height1) {
            // Rectangle overlap test: a rectangle touching this node's left or top border counts
            // as overlapping, but one touching its right or bottom border does not.
            return x1 < (this.x + this.Width) && (x1 + width1) >= this.x && y1 < (this.y + this.Height) && (y1 + height1) >= this.y;
        }

        internal bool Intersects(WorkflowNode node) {
            return this.Intersects(node.x, node.y, node.Width, node.Height);
        }
    }

    [Serializable]
    public abstract class ActivityNode : WorkflowNode {
        public Parameters parameters;
        public TimeSpan timeSpan;
        public ActivityNodeStatus status;
        /// <summary>
        /// These run-time handles are not serialized and come back null after deserialization,
        /// which is why Start and Abort check them for null.
        /// </summary>
        [NonSerialized] public Thread thread;
        [NonSerialized] public Action cleanup;
        [NonSerialized] public ProcessInfo processInfo;

        internal abstract string TypeName { get; }

        internal override sealed int Width {
            get { return 100; }
        }

        internal override sealed int Height {
            get { return 19; }
        }

        /// <summary>
        /// Does nothing until a thread has been assigned; a Thread can be started only once.
        /// </summary>
        public void Start() {
            if (this.thread != null) {
                this.thread.Start();
            }
        }

        /// <summary>
        /// Runs the cleanup delegate first, then aborts the thread, then aborts the ProcessInfo,
        /// skipping any of them that is null.
        /// </summary>
        public void Abort() {
            if (this.cleanup != null) {
                this.cleanup();
            }
            if (this.thread != null) {
                this.thread.Abort();
            }
            if (this.processInfo != null) {
                this.processInfo.Abort();
            }
        }
    }

    [Serializable]
    internal class AnalysisNode : ActivityNode {
        internal override string TypeName {
            get { return "Analysis"; }
        }

        /// <summary>
        /// Analysis and Export nodes use the node's DataType for every input and output slot.
        /// </summary>
        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            return this.DataType;
        }
    }

    [Serializable]
    internal class ToMatrixNode : ActivityNode {
        private readonly int nSupplTables;

        internal ToMatrixNode(int nSupplTables) {
            this.nSupplTables = nSupplTables;
        }

        internal override string TypeName {
            get { return "To matrix"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            // Slot 0 is included in the Matrix range; with nSupplTables = 1, indices 0 and 1 give
            // Matrix and index 2 gives Document.
            return index <= this.nSupplTables ? DataType2.Matrix : DataType2.Document;
        }
    }

    [Serializable]
    internal class LoadNode : ActivityNode {
        private readonly int nSupplTables;

        internal LoadNode(int nSupplTables) {
            this.nSupplTables = nSupplTables;
        }

        internal override string TypeName {
            get { return "Load"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            // Load and Processing nodes use the same scheme as the multi-processing node: slot 0
            // keeps DataType, supplementary slots are matrices, and the rest are documents.
            if (index == 0) {
                return this.DataType;
            }
            return index <= this.nSupplTables ? DataType2.Matrix : DataType2.Document;
        }
    }

    [Serializable]
    internal class ExportNode : ActivityNode {
        internal override string TypeName {
            get { return "Export"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            return this.DataType;
        }
    }

    [Serializable]
    internal class ProcessingNode : ActivityNode {
        private readonly int nSupplTables;

        internal ProcessingNode(int nSupplTables) {
            this.nSupplTables = nSupplTables;
        }

        internal override string TypeName {
            get { return "Processing"; }
        }

        internal override DataType2 GetInputDataType(int index) {
            return this.DataType;
        }

        internal override DataType2 GetOutputDataType(int index) {
            if (index == 0) {
                return this.DataType;
            }
            return index <= this.nSupplTables ? DataType2.Matrix : DataType2.Document;
        }
    }
}
