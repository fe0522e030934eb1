/*
 * Works on one movie data object; ProcessData returns nothing, so its output goes into the given
 * data or into the supplTables and documents arrays it may replace by ref.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieProcessing : IProcessing, IMovieActivity {
        void ProcessData(IMovieData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IMovieData data, ref string errString);
    }
}
