/*
 * Fills a given sequence data object from a matrix; supplTables and documents are passed by ref,
 * so ProcessData can replace those arrays to hand back extra tables and documents.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceFromMatrix : IFromMatrix, ISequenceActivity {
        void ProcessData(IMatrixData inData, ISequenceData outData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IMatrixData inData, ref string errString);
    }
}
