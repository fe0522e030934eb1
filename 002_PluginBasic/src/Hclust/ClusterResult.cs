using System;
using System.Windows;
using System.Windows.Forms.Integration;
using PerseusApi.Generic;

namespace PluginBasic.Hclust {
    /// <summary>
    /// The result of a hierarchical clustering, shown by ClusterControl. It is stored in saved
    /// sessions with the layout and the clusters the view changes.
    /// </summary>
    [Serializable]
    public class ClusterResult : ClusterData, IAnalysisResult {
        public ClusterResult(ClusterData data) : base(data) { }

        public string Heading {
            get { return "Hierarchical clustering"; }
        }

        public UIElement CreateUiElement(Action<string> updateStatusLabel, Action<IData> newMatrix) {
            return new WindowsFormsHost {Child = new ClusterControl(this, newMatrix) {UpdateStatusLabel = updateStatusLabel}};
        }
    }
}
