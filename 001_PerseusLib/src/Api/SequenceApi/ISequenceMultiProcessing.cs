/*
 * Combines an array of sequence data objects into one returned sequence data object; the ref
 * arrays let ProcessData hand back supplementary tables and documents as well.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceMultiProcessing : IMultiProcessing, ISequenceActivity {
        ISequenceData ProcessData(ISequenceData[] inputData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(ISequenceData[] inputData, ref string errString);
    }
}
