// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusApi.Matrix {
    public interface IMatrixUpload : IUpload, IMatrixActivity {
        void LoadData(IMatrixData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
