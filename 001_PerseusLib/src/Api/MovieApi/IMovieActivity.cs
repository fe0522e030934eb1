using PerseusApi.Generic;

namespace PerseusLib.Api.MovieApi {
    /// <summary>
    /// Marks an activity that works on movie data.
    /// </summary>
    public interface IMovieActivity : IActivity { }
}
