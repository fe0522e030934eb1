/*
 * Loads into a given network, while supplementary tables and documents come back through the two
 * ref arrays.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkUpload : IUpload, INetworkActivity {
        void LoadData(INetworkData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
