/*
 * Ties the to-matrix activity kind to networks through a GetParameters overload that takes an
 * INetworkData.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    public interface INetworkToMatrix : IToMatrix, INetworkActivity {
        Parameters GetParameters(INetworkData data, ref string errString);
    }
}
