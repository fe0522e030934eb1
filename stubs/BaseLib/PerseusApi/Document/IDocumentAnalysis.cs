// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentAnalysis : IAnalysis, IDocumentActivity {
        IAnalysisResult AnalyzeData(IDocumentData data, Parameters param, ProcessInfo processInfo);
        Parameters GetParameters(IDocumentData data, ref string errString);
    }
}
