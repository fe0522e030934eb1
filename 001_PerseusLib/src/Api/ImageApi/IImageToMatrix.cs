/*
 * Ties the to-matrix activity kind to image data through a GetParameters overload that takes image
 * data.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageToMatrix : IToMatrix, IImageActivity {
        Parameters GetParameters(IImageData data, ref string errString);
    }
}
