/*
 * Writes image data out: GetParameters is given the data, and Export receives parameters, data and
 * a ProcessInfo and returns nothing.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageExport : IExport, IImageActivity {
        void Export(Parameters param, IImageData data, ProcessInfo processInfo);
        Parameters GetParameters(IImageData data, ref string errString);
    }
}
