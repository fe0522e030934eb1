/*
 * Writes sequence data out: GetParameters is given the data, and Export receives parameters, the
 * data and a ProcessInfo and returns nothing.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceExport : IExport, ISequenceActivity {
        void Export(Parameters param, ISequenceData data, ProcessInfo processInfo);
        Parameters GetParameters(ISequenceData data, ref string errString);
    }
}
