using PerseusApi.Generic;

namespace PerseusLib.Api.ImageApi {
    /// <summary>
    /// Marks an activity that works on image data.
    /// </summary>
    public interface IImageActivity : IActivity { }
}
