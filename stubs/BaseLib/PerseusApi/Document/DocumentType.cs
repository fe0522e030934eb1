// Stand-in for the plug-in API of the host program: only the members this project calls.
namespace PerseusApi.Document {
    /// <summary>
    /// The kind of a text block in a document.
    /// </summary>
    public enum DocumentType {
        Default
    }
}
