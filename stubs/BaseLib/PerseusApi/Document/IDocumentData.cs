// Stand-in for the plug-in API of the host program: only the members this project calls.
using PerseusApi.Generic;

namespace PerseusApi.Document {
    public interface IDocumentData : IData {
        void AddTextBlock(string text);
        void AddTextBlock(string text, string header);
        void AddTextBlock(string text, string header, DocumentType type);
    }
}
