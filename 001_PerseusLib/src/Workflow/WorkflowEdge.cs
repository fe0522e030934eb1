/*
 * A serializable link from an output slot of one workflow node to an input slot of another, with
 * the data type it carries.
 */
namespace PerseusLib.Workflow
{
    using PerseusApi.Generic;

    [System.Serializable]
    public class WorkflowEdge
    {
        public WorkflowNode fromNode;
        public int fromOutputIndex;
        public WorkflowNode toNode;
        public int toInputIndex;

        private PerseusApi.Generic.DataType2 dataType;

        public PerseusApi.Generic.DataType2 DataType { get => dataType; set => dataType = value; }
    }
}
