/*
 * Loads into a given image data object, while supplementary tables and documents come back through
 * the two ref arrays.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageUpload : IUpload, IImageActivity {
        void LoadData(IImageData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
