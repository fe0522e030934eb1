/*
 * Ties the to-matrix activity kind to matrix input through a GetParameters overload that takes an
 * IMatrixData.
 */
using BaseLib.Param;
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;

namespace PerseusLib.Data.Matrix {
    public interface IMatrixToMatrix : IToMatrix, IMatrixActivity {
        Parameters GetParameters(IMatrixData data, ref string errString);
    }
}
