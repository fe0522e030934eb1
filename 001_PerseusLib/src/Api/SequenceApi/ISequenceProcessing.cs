/*
 * Works on one sequence data object; ProcessData returns nothing, so its output goes into the
 * given data or into the supplTables and documents arrays it may replace by ref.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceProcessing : IProcessing, ISequenceActivity {
        void ProcessData(ISequenceData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(ISequenceData data, ref string errString);
    }
}
