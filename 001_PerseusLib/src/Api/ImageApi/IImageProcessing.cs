/*
 * Works on one image data object; ProcessData returns nothing, so its output goes into the given
 * data or into the supplTables and documents arrays it may replace by ref.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageProcessing : IProcessing, IImageActivity {
        void ProcessData(IImageData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IImageData data, ref string errString);
    }
}
