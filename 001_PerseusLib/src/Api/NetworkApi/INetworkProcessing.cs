/*
 * Works on one network; ProcessData returns nothing, so its output goes into the given network or
 * into the supplTables and documents arrays it may replace by ref.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkProcessing : IProcessing, INetworkActivity {
        void ProcessData(INetworkData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(INetworkData data, ref string errString);
    }
}
