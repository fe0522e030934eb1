/*
 * Combines an array of movie data objects into one returned movie data object; the ref arrays let
 * ProcessData hand back supplementary tables and documents as well.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieMultiProcessing : IMultiProcessing, IMovieActivity {
        IMovieData ProcessData(IMovieData[] inputData, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
        Parameters GetParameters(IMovieData[] inputData, ref string errString);
    }
}
