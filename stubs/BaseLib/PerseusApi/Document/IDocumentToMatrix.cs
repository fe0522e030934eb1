// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentToMatrix : IToMatrix, IDocumentActivity {
        Parameters GetParameters(IDocumentData data, ref string errString);
    }
}
