/*
 * Lets an analysis plug-in work on a network: GetParameters receives the network and an error
 * string by ref, and AnalyzeData returns an IAnalysisResult.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkAnalysis : IAnalysis, INetworkActivity {
        IAnalysisResult AnalyzeData(INetworkData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(INetworkData data, ref string errString);
    }
}
