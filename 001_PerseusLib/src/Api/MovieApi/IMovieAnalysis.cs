/*
 * Lets an analysis plug-in work on movie data: GetParameters receives the data and an error string
 * by ref, and AnalyzeData returns an IAnalysisResult.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieAnalysis : IAnalysis, IMovieActivity {
        IAnalysisResult AnalyzeData(IMovieData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(IMovieData data, ref string errString);
    }
}
