/*
 * The three run states a workflow activity node can be in.
 */
namespace PerseusLib.Workflow {
    public enum ActivityNodeStatus {
        NotStarted,
        Running,
        Done
    }
}
