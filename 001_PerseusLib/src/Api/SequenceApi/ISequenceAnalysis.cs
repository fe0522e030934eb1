/*
 * Lets an analysis plug-in work on sequence data: GetParameters receives the data and an error
 * string by ref, and AnalyzeData returns an IAnalysisResult.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceAnalysis : IAnalysis, ISequenceActivity {
        IAnalysisResult AnalyzeData(ISequenceData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(ISequenceData data, ref string errString);
    }
}
