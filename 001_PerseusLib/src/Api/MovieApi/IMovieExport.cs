/*
 * Writes movie data out: GetParameters is given the data, and Export receives parameters, data and
 * a ProcessInfo and returns nothing.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieExport : IExport, IMovieActivity {
        void Export(Parameters param, IMovieData data, ProcessInfo processInfo);
        Parameters GetParameters(IMovieData data, ref string errString);
    }
}
