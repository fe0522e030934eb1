/*
 * Loads into a given movie data object, while supplementary tables and documents come back through
 * the two ref arrays.
 */
using BaseLib.Param;
using PerseusApi.Matrix;
using PerseusApi.Document;
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieUpload : IUpload, IMovieActivity {
        void LoadData(IMovieData data, Parameters param, ref IMatrixData[] supplTables, ref IDocumentData[] documents, ProcessInfo processInfo);
    }
}
