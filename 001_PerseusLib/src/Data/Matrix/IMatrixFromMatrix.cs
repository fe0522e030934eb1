/*
 * Fills a given output matrix from an input matrix; supplTables and documents are passed by ref,
 * so ProcessData can replace them, and GetParameters reads only the input matrix.
 */
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PerseusLib.Data.Matrix {
    public interface IMatrixFromMatrix : IFromMatrix, IMatrixActivity {
        void ProcessData(IMatrixData inData, IMatrixData outData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IMatrixData inData, ref string errString);
    }
}
