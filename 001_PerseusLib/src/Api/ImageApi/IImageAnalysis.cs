/*
 * Lets an analysis plug-in work on image data: GetParameters receives the data and an error string
 * by ref, and AnalyzeData returns an IAnalysisResult.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    public interface IImageAnalysis : IAnalysis, IImageActivity {
        IAnalysisResult AnalyzeData(IImageData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(IImageData data, ref string errString);
    }
}
