using PerseusApi.Generic;

namespace PerseusLib.Api.StructureApi {
    /// <summary>
    /// Marks an activity that works on structure data.
    /// </summary>
    public interface IStructureActivity : IActivity { }
}
