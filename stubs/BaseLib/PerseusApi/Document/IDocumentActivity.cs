// Stand-in for the plug-in API of the host program: only the members this project calls.
using PerseusApi.Generic;

namespace PerseusApi.Document {
    /// <summary>
    /// Marks an activity that works on document data.
    /// </summary>
    public interface IDocumentActivity : IActivity { }
}
