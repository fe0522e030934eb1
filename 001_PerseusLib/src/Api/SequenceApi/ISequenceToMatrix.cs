/*
 * Ties the to-matrix activity kind to sequence data through a GetParameters overload that takes
 * sequence data.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    public interface ISequenceToMatrix : IToMatrix, ISequenceActivity {
        Parameters GetParameters(ISequenceData data, ref string errString);
    }
}
