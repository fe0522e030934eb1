/*
 * Ties the to-matrix activity kind to movie data through a GetParameters overload that takes movie
 * data.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieToMatrix : IToMatrix, IMovieActivity {
        Parameters GetParameters(IMovieData data, ref string errString);
    }
}
