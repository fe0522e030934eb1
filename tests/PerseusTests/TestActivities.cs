/*
 * Two minimal plugins for the workflow and session tests: AddOneProcessing, which adds one to
 * every expression value, and EmptyAnalysis, which returns no result. A test can close
 * AddOneProcessing's Gate to hold the processing inside ProcessData, so it can observe the
 * activity while it runs.
 */
using System.Drawing;
using System.Threading;
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PerseusTests {
    /// <summary>
    /// A matrix processing that adds one to every value; while Gate is closed it waits there.
    /// </summary>
    internal class AddOneProcessing : IMatrixProcessing {
        /// <summary>
        /// The gate starts open, so processing runs straight through unless a test calls Reset; Set
        /// releases a thread waiting on it.
        /// </summary>
        internal readonly ManualResetEventSlim Gate = new ManualResetEventSlim(true);
        public string Name => "Add one";
        public string Description => "";
        public bool IsActive => true;
        public bool HasButton => false;
        public float DisplayRank => 0;
        public Bitmap DisplayImage => null;
        public string Url => "";
        public string Heading => "Basic";
        public string HelpOutput => "";
        public string[] HelpSupplTables => new string[0];
        public int NumSupplTables => 0;
        public string[] HelpDocuments => new string[0];
        public int NumDocuments => 0;
        public int GetMaxThreads(Parameters parameters) => 1;
        public Parameters GetParameters(IMatrixData data, ref string errString) => new Parameters();

        public void ProcessData(IMatrixData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo) {
            // The wait comes before any change, so while the gate is closed the matrix is
            // untouched and the activity stays running.
            Gate.Wait();
            for (int i = 0; i < data.RowCount; i++) {
                for (int j = 0; j < data.ExpressionColumnCount; j++) {
                    // Only expression values change, and the matrix passed in is changed in place.
                    // The workflow test's unchanged input shows the caller hands over a copy.
                    data[i, j] += 1;
                }
            }
        }
    }

    /// <summary>
    /// A matrix analysis without a result of its own.
    /// </summary>
    internal class EmptyAnalysis : IMatrixAnalysis {
        public string Name => "Empty analysis";
        public string Description => "";
        public bool IsActive => true;
        public bool HasButton => false;
        public float DisplayRank => 0;
        public Bitmap DisplayImage => null;
        public string Url => "";
        public string Heading => null;
        public int GetMaxThreads(Parameters parameters) => 1;
        public Parameters GetParameters(IMatrixData data, ref string errString) => new Parameters();
        /// <summary>
        /// Returning null gives the workflow an analysis with no result; the workflow test checks
        /// how that is traced on the table's node.
        /// </summary>
        public IAnalysisResult AnalyzeData(IMatrixData data, Parameters param, ProcessInfo processInfo) => null;
    }
}
