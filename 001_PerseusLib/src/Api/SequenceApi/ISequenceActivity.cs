using PerseusApi.Generic;

namespace PerseusLib.Api.SequenceApi {
    /// <summary>
    /// Marks an activity that works on sequence data.
    /// </summary>
    public interface ISequenceActivity : IActivity { }
}
