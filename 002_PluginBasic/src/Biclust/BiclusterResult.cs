using System;
using System.Windows;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;

namespace PluginBasic.Biclust {
    /// <summary>
    /// The result of a biclustering, shown by BiclusterControl. It is stored in saved sessions
    /// with the biclusters, the temperature and the layout the view changes.
    /// </summary>
    [Serializable]
    public class BiclusterResult : BiclusterData, IAnalysisResult {
        public BiclusterResult(BiclusterData data) : base(data) { }

        public string Heading {
            get { return "Biclustering"; }
        }

        /// <summary>
        /// The status label also shows how a run started from the view goes.
        /// </summary>
        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            status = updateStatusLabel;
            return new WindowsFormsHost {Child = new BiclusterControl(this, newMatrix) {UpdateStatusLabel = updateStatusLabel}};
        }
    }
}
