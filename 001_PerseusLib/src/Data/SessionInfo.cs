/*
 * Serializable snapshot of a session that keeps, for each of seven data kinds (matrix, network,
 * sequence, structure, image, document, movie), an integer serial counter and an array of DataInfo
 * entries, together with the session's WorkflowData.
 */
namespace PerseusLib.Data {
    using System;
    using PerseusLib.Workflow;

    [Serializable]
    public class SessionInfo {
        public int MatrixSerial { get; set; }
        public int NetworkSerial { get; set; }
        public int SequenceSerial { get; set; }
        public int StructureSerial { get; set; }
        public int ImageSerial { get; set; }
        public int DocumentSerial { get; set; }
        public int MovieSerial { get; set; }
        public DataInfo[] MatrixInfos { get; set; }
        public DataInfo[] NetworkInfos { get; set; }
        public DataInfo[] SequenceInfos { get; set; }
        public DataInfo[] StructureInfos { get; set; }
        public DataInfo[] ImageInfos { get; set; }
        public DataInfo[] DocumentInfos { get; set; }
        public DataInfo[] MovieInfos { get; set; }
        /// <summary>
        /// Held in the same serializable object, so the workflow graph is saved and restored along
        /// with the data entries.
        /// </summary>
        public WorkflowData WorkflowData { get; set; }
    }
}
