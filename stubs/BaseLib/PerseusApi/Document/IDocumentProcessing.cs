// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentProcessing : IProcessing, IDocumentActivity {
        void ProcessData(IDocumentData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IDocumentData data, ref string errString);
    }
}
