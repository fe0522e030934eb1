/*
 * Writes structure data out: GetParameters is given the data, and Export receives parameters, the
 * data and a ProcessInfo and returns nothing.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureExport : IExport, IStructureActivity {
        void Export(Parameters param, IStructureData data, ProcessInfo processInfo);
        Parameters GetParameters(IStructureData data, ref string errString);
    }
}
