/*
 * Fills a given image data object from a matrix; supplTables and documents are passed by ref, so
 * ProcessData can replace those arrays to hand back extra tables and documents.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageFromMatrix : IFromMatrix, IImageActivity {
        void ProcessData(IMatrixData inData, IImageData outData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IMatrixData inData, ref string errString);
    }
}
