/*
 * Combines an array of networks into one returned INetworkData; the ref arrays let ProcessData
 * hand back supplementary tables and documents as well, alongside the merged network.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkMultiProcessing : IMultiProcessing, INetworkActivity {
        INetworkData ProcessData(INetworkData[] inputData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(INetworkData[] inputData, ref string errString);
    }
}
