/*
 * Movie data as an IData, with no members of its own.
 */
using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    public interface IMovieData : IData { }
}
