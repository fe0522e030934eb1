using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.Forms.Table;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Lists the row clusters with their sizes, shows the profiles of the selected ones and the
    /// enrichment of categories in a single selected cluster. Selection has no effect until
    /// SetHeatMap has run.
    /// </summary>
    public class ClusterDetailControl : UserControl {
        private DataTable2 clusterTable;
        private ClusterHeatMap heatMap;
        private ClusterControl clusterControl;
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private EnrichmentPlot enrichmentPlot;
        private TableView clusterDataGridView;
        private ClusterProfileControl clusterProfileControl;

        public ClusterDetailControl() {
            InitializeComponent();
            InitTable();
            clusterDataGridView.SelectionChanged += ClusterDataGridViewSelectionChanged;
            // Overrides the header height of 47 set in InitializeComponent.
            clusterDataGridView.ColumnHeaderHeight = 22;
            // The plot's toolbar calls ClearEnrichment, SaveEnrichmentFile and SetProfileSelection
            // here; it must be set before SetHeatMap calls Init.
            enrichmentPlot.ClusterDetailControl = this;
        }

        /// <summary>
        /// The "Cluster" column holds -1 - id of each cluster: the merge index for a merge of the
        /// tree, a negative number for a single row.
        /// </summary>
        private void InitTable() {
            clusterTable = NewTable();
            clusterDataGridView.TableModel = clusterTable;
        }

        private static DataTable2 NewTable() {
            DataTable2 table = new DataTable2("ClusterTable", "");
            table.AddColumn("Cluster", 70, ColumnType.Integer, "");
            table.AddColumn("Size", 70, ColumnType.Integer, "");
            return table;
        }

        private void AddRow(int cluster, int size) {
            DataRow2 row = clusterTable.NewRow();
            row["Cluster"] = -1 - cluster;
            row["Size"] = size;
            clusterTable.AddRow(row);
        }

        public void SetHeatMap(ClusterHeatMap heatMap, ClusterControl clusterControl, IList<string> stringColNames) {
            this.heatMap = heatMap;
            this.clusterControl = clusterControl;
            enrichmentPlot.Init(stringColNames);
        }

        /// <summary>
        /// Lists the clusters anew and selects the one at selectedIndex (-1 for none).
        /// </summary>
        internal void FillClusters(int[] clusters, int[] sizes, int selectedIndex) {
            // The rows are added before the view gets the table, so it shows them at once.
            clusterTable = NewTable();
            for (int i = 0; i < clusters.Length; i++) {
                AddRow(clusters[i], sizes[i]);
            }
            clusterDataGridView.TableModel = clusterTable;
            if (selectedIndex >= 0) {
                clusterDataGridView.SetSetectedIndex(selectedIndex);
            } else {
                ClusterDataGridViewSelectionChanged(null, null);
            }
        }

        /// <summary>
        /// This is -1 when "&lt;None&gt;" is chosen in the plot's combo box.
        /// </summary>
        public int NameIndex {
            get { return enrichmentPlot.NameIndex; }
        }

        /// <summary>
        /// The ids of the selected clusters: merges negative, single rows 0 or more.
        /// </summary>
        public int[] GetSelectedClusters() {
            List<int> res = new List<int>();
            ITableModel tmodel = clusterDataGridView.TableModel;
            int clusterCol = tmodel.GetColumnIndex("Cluster");
            foreach (int row in clusterDataGridView.GetSelectedRows()) {
                res.Add(-1 - (int) tmodel.GetEntry(row, clusterCol));
            }
            return res.ToArray();
        }

        public void ClearClusterSelection() {
            // Replacing the model empties the table as well as the selection.
            InitTable();
        }

        internal void ClusterDataGridViewSelectionChanged(object sender, EventArgs e) {
            // Selection events that arrive before SetHeatMap are ignored.
            if (clusterControl == null) {
                return;
            }
            int[] clusters = GetSelectedClusters();
            // Enrichment is computed only for one selected merge and while the plot's show button
            // is checked. Otherwise an empty result clears the plot.
            if (clusters.Length == 1 && clusters[0] < 0 && clusterControl.ShowEnrichment) {
                EnrichmentResult r = clusterControl.CalcRowEnrichment(clusters[0]);
                enrichmentPlot.SetResult(r, clusterControl.MatrixData);
            } else {
                enrichmentPlot.SetResult(new EnrichmentResult(null), null);
            }
            heatMap.UpdateRowClusterProfiles();
            heatMap.Invalidate(true);
        }

        public void SetData(string[] names, Color[] columnColors, float[][] profiles, Color[] colors, float[] dist) {
            clusterProfileControl.SetData(names, columnColors, profiles, colors, dist);
        }

        public void SetMinMax(float min, float max) {
            clusterProfileControl.SetMinMax(min, max);
        }

        public bool ShowEnrichment {
            get { return enrichmentPlot.ShowEnrichment; }
        }

        public void SaveEnrichmentFile(string fileName) {
            clusterControl.SaveEnrichmentFile(fileName);
        }

        /// <summary>
        /// Throws FormatException when the FDR box holds text that isn't a number.
        /// </summary>
        public double Fdr {
            get { return enrichmentPlot.Fdr; }
        }

        public void SetProfileSelection(int[] sel) {
            clusterProfileControl.SetSelection(sel);
        }

        /// <summary>
        /// Returns the table position of the row whose Cluster value equals cind, or -1 if there is
        /// none.
        /// </summary>
        private int ClusterIndex(int cind) {
            int indIndex = clusterTable.GetColumnIndex("Cluster");
            for (int i = 0; i < clusterTable.RowCount; i++) {
                if ((int) clusterTable.GetEntry(i, indIndex) == cind) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// Selects the row with that index. A row that is not listed as a cluster of its own is
        /// added as one, and all listed rows are selected, so that the rows a search adds one by
        /// one end up selected together.
        /// </summary>
        public void SetSelectedIndex(int ind) {
            int m = ClusterIndex(-1 - ind);
            if (m >= 0) {
                clusterDataGridView.SetSetectedIndex(m);
            } else {
                AddRow(ind, 1);
                // The view takes up the new row when it is invalidated.
                clusterDataGridView.Invalidate();
                clusterDataGridView.SetectAll();
            }
        }

        public void ResizeMe(EventArgs eventArgs) {
            PerformLayout();
            // Moving the splitter by one pixel and back makes the split container lay out its
            // panels again.
            splitContainer2.SplitterDistance += 1;
            splitContainer2.SplitterDistance -= 1;
        }

        public void ClearEnrichment() {
            clusterControl.ClearEnrichment();
            enrichmentPlot.ClearEnrichment();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        // Required method for Designer support - do not modify
        // the contents of this method with the code editor.
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.clusterDataGridView = new BaseLib.Forms.Table.TableView();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.clusterProfileControl = new ClusterProfileControl();
            this.enrichmentPlot = new EnrichmentPlot();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.clusterDataGridView);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.splitContainer2);
            this.splitContainer1.Size = new System.Drawing.Size(606, 483);
            this.splitContainer1.SplitterDistance = 143;
            this.splitContainer1.TabIndex = 0;
            // 
            // clusterDataGridView
            // 
            this.clusterDataGridView.ColumnHeaderHeight = 47;
            this.clusterDataGridView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clusterDataGridView.HasHelp = true;
            this.clusterDataGridView.Location = new System.Drawing.Point(0, 0);
            this.clusterDataGridView.Margin = new System.Windows.Forms.Padding(0);
            this.clusterDataGridView.MultiSelect = true;
            this.clusterDataGridView.Name = "clusterDataGridView";
            this.clusterDataGridView.RowHeaderWidth = 40;
            this.clusterDataGridView.Size = new System.Drawing.Size(606, 143);
            this.clusterDataGridView.Sortable = true;
            this.clusterDataGridView.TabIndex = 0;
            this.clusterDataGridView.TableModel = null;
            this.clusterDataGridView.VisibleX = 0;
            this.clusterDataGridView.VisibleY = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.clusterProfileControl);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.enrichmentPlot);
            this.splitContainer2.Size = new System.Drawing.Size(606, 336);
            this.splitContainer2.SplitterDistance = 153;
            this.splitContainer2.TabIndex = 0;
            // 
            // clusterProfileControl
            // 
            this.clusterProfileControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.clusterProfileControl.Location = new System.Drawing.Point(0, 0);
            this.clusterProfileControl.Name = "clusterProfileControl";
            this.clusterProfileControl.Size = new System.Drawing.Size(606, 153);
            this.clusterProfileControl.TabIndex = 0;
            // 
            // enrichmentPlot
            // 
            this.enrichmentPlot.Dock = System.Windows.Forms.DockStyle.Fill;
            this.enrichmentPlot.Location = new System.Drawing.Point(0, 0);
            this.enrichmentPlot.Name = "enrichmentPlot";
            this.enrichmentPlot.Size = new System.Drawing.Size(606, 179);
            this.enrichmentPlot.TabIndex = 0;
            // 
            // ClusterDetailControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "ClusterDetailControl";
            this.Size = new System.Drawing.Size(606, 483);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
