/*
 * Combines an array of structure data objects into one returned structure data object; the ref
 * arrays let ProcessData hand back supplementary tables and documents as well.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureMultiProcessing : IMultiProcessing, IStructureActivity {
        IStructureData ProcessData(IStructureData[] inputData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IStructureData[] inputData, ref string errString);
    }
}
