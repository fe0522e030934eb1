/*
 * Loads into a given sequence data object, while supplementary tables and documents come back
 * through the two ref arrays.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceUpload : IUpload, ISequenceActivity {
        void LoadData(ISequenceData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
