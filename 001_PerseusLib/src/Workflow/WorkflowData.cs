/*
 * A serializable container for a workflow graph: its nodes, the edges between them, a separate set
 * of selected nodes, and a width and height.
 */
namespace PerseusLib.Workflow
{
    using PerseusApi.Generic;

    [System.Serializable]
    public class WorkflowData
    {

        public BaseLib.Data.ThreadSafeHashSet<WorkflowEdge> edges = new BaseLib.Data.ThreadSafeHashSet<WorkflowEdge>();
        public BaseLib.Data.ThreadSafeHashSet<WorkflowNode> nodes = new BaseLib.Data.ThreadSafeHashSet<WorkflowNode>();
        public BaseLib.Data.ThreadSafeHashSet<WorkflowNode> selectedNodes = new BaseLib.Data.ThreadSafeHashSet<WorkflowNode>();
        /// <summary>
        /// The width and height both start at 100.
        /// </summary>
        public int width = 100;
        public int height = 100;
    }
}
