/*
 * Loads into a given structure data object, while supplementary tables and documents come back
 * through the two ref arrays.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureUpload : IUpload, IStructureActivity {
        void LoadData(IStructureData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
