// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentExport : IExport, IDocumentActivity {
        void Export(Parameters param, IDocumentData data, ProcessInfo processInfo);
        Parameters GetParameters(IDocumentData data, ref string errString);
    }
}
