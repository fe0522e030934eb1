using System;
using PerseusLib.Api.MovieApi;
using PerseusLib.Workflow;

namespace PerseusLib.Data.Movie
{
    [Serializable]
    public class MovieData : InternalData, IMovieData
    {
        /// <summary>
        /// Shared by every instance, so ids count up across all movie data created in the process;
        /// the first instance gets 1.
        /// </summary>
        public static int serial = 0;
        public MovieData()
        {
            Id = ++serial;
        }
        public override DataType2 DataType2 { get { return DataType2.Movie; } }
    }
}
