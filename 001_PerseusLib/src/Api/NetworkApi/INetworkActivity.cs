using PerseusApi.Generic;

namespace PerseusLib.Api.NetworkApi {
    /// <summary>
    /// Marks an activity that works on network data.
    /// </summary>
    public interface INetworkActivity : IActivity { }
}
