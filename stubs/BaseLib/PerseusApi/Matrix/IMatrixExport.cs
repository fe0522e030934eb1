// Stand-in for the plug-in API of the host program: only the members this project calls.
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusApi.Matrix {
    public interface IMatrixExport : IExport, IMatrixActivity {
        void Export(Parameters param, IMatrixData data, ProcessInfo processInfo);
        Parameters GetParameters(IMatrixData data, ref string errString);
    }
}
