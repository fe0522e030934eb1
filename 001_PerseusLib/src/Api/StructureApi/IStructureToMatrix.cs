/*
 * Ties the to-matrix activity kind to structure data through a GetParameters overload that takes
 * structure data.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    public interface IStructureToMatrix : IToMatrix, IStructureActivity {
        Parameters GetParameters(IStructureData data, ref string errString);
    }
}
