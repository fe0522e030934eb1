/*
 * Combines an array of image data objects into one returned image data object; the ref arrays let
 * ProcessData hand back supplementary tables and documents as well.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageMultiProcessing : IMultiProcessing, IImageActivity {
        IImageData ProcessData(IImageData[] inputData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IImageData[] inputData, ref string errString);
    }
}
