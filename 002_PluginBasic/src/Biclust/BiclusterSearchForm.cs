using System;
using PluginBasic.Hclust;

namespace PluginBasic.Biclust {
    /// <summary>
    /// Finds the rows whose name contains a text (ignoring case), lists them in the bicluster
    /// table in place of the biclusters, selects them and scrolls the heat map to the first.
    /// </summary>
    public class BiclusterSearchForm : ClusterSearchForm {
        public BiclusterSearchForm(BiclusterControl clusterControl) : base(() => clusterControl.cresult.rowItemOrder,
            () => clusterControl.MatrixData.RowCount, clusterControl.GetEntry, clusterControl.ClearSelection,
            clusterControl.SetSelectedIndex, clusterControl.ScrollToRow) { }
    }
}
