// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentUpload : IUpload, IDocumentActivity {
        void LoadData(IDocumentData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
