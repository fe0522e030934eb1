/*
 * Writes a network out: GetParameters is given the network, and Export receives parameters, the
 * network and a ProcessInfo and returns nothing.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkExport : IExport, INetworkActivity {
        void Export(Parameters param, INetworkData data, ProcessInfo processInfo);
        Parameters GetParameters(INetworkData data, ref string errString);
    }
}
