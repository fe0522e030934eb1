/*
 * Lets an analysis plug-in work on structure data: GetParameters receives the data and an error
 * string by ref, and AnalyzeData returns an IAnalysisResult.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureAnalysis : IAnalysis, IStructureActivity {
        IAnalysisResult AnalyzeData(IStructureData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(IStructureData data, ref string errString);
    }
}
