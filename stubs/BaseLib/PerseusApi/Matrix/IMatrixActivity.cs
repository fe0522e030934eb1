// Stand-in for the plug-in API of the host program: only the members this project calls.
using PerseusApi.Generic;

namespace PerseusApi.Matrix {
    /// <summary>
    /// Marks an activity that works on matrix data.
    /// </summary>
    public interface IMatrixActivity : IActivity { }
}
