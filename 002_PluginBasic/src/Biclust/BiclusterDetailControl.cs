/*
 * Shows a list of biclusters above a profile view and an enrichment plot, and passes selections
 * and settings between them. FillClusters rebuilds the list with one row per cluster index,
 * storing the index itself. Selection code turns each stored value v into the id -1 - v, which
 * GetSelectedClusters returns and CalcRowEnrichment receives, and SetSelectedIndex turns such an
 * id back. When one row is selected and enrichment is switched on, the cluster control computes
 * that cluster's row enrichment and hands it to the plot, and each handled selection change
 * redraws the heat map. SetHeatMap must run before selections or enrichment calls, as both use the
 * objects it stores.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using BaseLib.Forms.Table;
using PluginBasic.Hclust;

namespace PluginBasic.Biclust {
    public class BiclusterDetailControl : UserControl {
        /// <summary>
        /// InitTable replaces this with a new empty table each time, so FillClusters and
        /// ClearClusterSelection drop every earlier row.
        /// </summary>
        private DataTable2 clusterTable;
        private BiclusterHeatMap heatMap;
        /// <summary>
        /// Set only by SetHeatMap; while null, selection changes are ignored.
        /// </summary>
        private BiclusterControl clusterControl;
        private IContainer components = null;
        private SplitContainer splitContainer1;
        private SplitContainer splitContainer2;
        private BiclusterEnrichmentPlot enrichmentPlot;
        private TableView clusterDataGridView;
        private ClusterProfileControl clusterProfileControl;

        /// <summary>
        /// InitializeComponent must run first, because InitTable hands its model to the view
        /// created there.
        /// </summary>
        public BiclusterDetailControl() {
            InitializeComponent();
            InitTable();
            clusterDataGridView.SelectionChanged += ClusterDataGridViewSelectionChanged;
            // Replaces the designer's header height of 47.
            clusterDataGridView.ColumnHeaderHeight = 22;
            // Gives the plot the link that its toolbar and member-selection handlers call back
            // through.
            enrichmentPlot.ClusterDetailControl = this;
        }

        private void InitTable() {
            clusterTable = new DataTable2("FileTable", "");
            clusterTable.AddColumn("Cluster", 70, ColumnType.Number, "");
            clusterTable.AddColumn("Number of rows", 70, ColumnType.Number, "");
            clusterTable.AddColumn("Number of columns", 70, ColumnType.Number, "");
            clusterDataGridView.TableModel = clusterTable;
        }

        private void AddRow(int cluster, int rowSize, int colSize) {
            DataRow2 row = clusterTable.NewRow();
            row["Cluster"] = cluster;
            row["Number of rows"] = rowSize;
            row["Number of columns"] = colSize;
            clusterTable.AddRow(row);
        }

        private void UpdateRow(int cluster, int rowSize, int colSize) {
            // Rows are looked up by their cluster, as a search lists its rows in place of the
            // clusters; a cluster that is not listed is left out.
            int m = ClusterIndex(cluster);
            if (m < 0) {
                return;
            }
            DataRow2 row = clusterTable.GetRow(m);
            row["Number of rows"] = rowSize;
            row["Number of columns"] = colSize;
        }

        /// <summary>
        /// clusterControl must be assigned before enrichmentPlot.Init, because Init selects the
        /// combo's first item and that change handler reaches ClearEnrichment here, which
        /// dereferences clusterControl.
        /// </summary>
        public void SetHeatMap(BiclusterHeatMap heatMap, BiclusterControl clusterControl, IList<string> stringColNames) {
            this.heatMap = heatMap;
            this.clusterControl = clusterControl;
            enrichmentPlot.Init(stringColNames);
        }

        /// <summary>
        /// Only updates counts and never adds rows. rows and columns must have the same length.
        /// </summary>
        internal void UpdateClusters(int[][] rows, int[][] columns) {
            // Index i of the arrays is matched to the listed row whose Cluster value is i,
            // wherever sorting has moved it.
            for (int i = 0; i < rows.Length; i++) {
                UpdateRow(i, rows[i].Length, columns[i].Length);
            }
        }

        /// <summary>
        /// After the reset the list holds exactly rows.Length entries, and entry i shows cluster
        /// value i. columns needs at least that many entries, or indexing throws.
        /// </summary>
        internal void FillClusters(int[][] rows, int[][] columns) {
            InitTable();
            for (int i = 0; i < rows.Length; i++) {
                AddRow(i, rows[i].Length, columns[i].Length);
            }
        }

        /// <summary>
        /// -1 when the plot's combo shows "&lt;None&gt;"; otherwise the position in the string
        /// column names passed to SetHeatMap.
        /// </summary>
        public int NameIndex {
            get {
                return enrichmentPlot.NameIndex;
            }
        }

        // returns selected cluster list of -1 - cluster id
        public int[] GetSelectedClusters() {
            List<int> res = new List<int>();
            ITableModel tmodel = clusterDataGridView.TableModel;
            int clusterCol = tmodel.GetColumnIndex("Cluster");
            foreach(int row in clusterDataGridView.GetSelectedRows()) {
                // A stored value of 2 yields -3, so the values 0, 1, 2 written by FillClusters
                // come out as -1, -2, -3.
                int cluster = -1 - (int)tmodel.GetEntry(row, clusterCol);
                res.Add(cluster);
            }
            return res.ToArray();
        }

        /// <summary>
        /// Replacing the model removes the listed clusters together with the selection.
        /// </summary>
        public void ClearClusterSelection() {
            InitTable();
        }

        /// <summary>
        /// Internal so that the plot's show-enrichment button can rerun it; the sender and event
        /// arguments are never read.
        /// </summary>
        internal void ClusterDataGridViewSelectionChanged(object sender, EventArgs e) {
            if (clusterControl == null) {
                return;
            }
            int[] rows = clusterDataGridView.GetSelectedRows();
            if (rows.Length == 1) {
                int row = rows[0];
                ITableModel tmodel = clusterDataGridView.TableModel;
                int cluster = -1 - (int)tmodel.GetEntry(row, tmodel.GetColumnIndex("Cluster"));
                // Any stored value of 0 or more gives a negative cluster. A row that
                // SetSelectedIndex(0) added stores -1, which maps to 0 and so gets an empty
                // result.
                if (cluster < 0 && clusterControl.ShowEnrichment) {
                    EnrichmentResult r = clusterControl.CalcRowEnrichment(cluster);
                    enrichmentPlot.SetResult(r, clusterControl.MatrixData);
                } else {
                    // With null data the plot's member table gets neither columns nor rows.
                    enrichmentPlot.SetResult(new EnrichmentResult(null), null);
                }
            } else {
                enrichmentPlot.SetResult(new EnrichmentResult(null), null);
            }
            // Runs after every branch, so the heat map follows the new selection even when no
            // enrichment is shown.
            heatMap.UpdateRowClusterProfiles();
            heatMap.InvalidateBackgroundImages();
            heatMap.Invalidate(true);
        }

        public void SetData(string[] names, Color[] columnColors, float[][] profiles, Color[] colors, float[] dist) {
            clusterProfileControl.SetData(names, columnColors, profiles, colors, dist);
        }

        public void SetMinMax(float min, float max) {
            clusterProfileControl.SetMinMax(min, max);
        }

        public bool ShowEnrichment {
            get {
                return enrichmentPlot.ShowEnrichment;
            }
        }

        public void SaveEnrichmentFile(string fileName) {
            clusterControl.SaveEnrichmentFile(fileName);
        }

        public double Fdr {
            get {
                return enrichmentPlot.Fdr;

            }
        }

        public void SetProfileSelection(int[] sel) {
            clusterProfileControl.SetSelection(sel);
        }

        /// <summary>
        /// Scans the current table in row order and returns the first row whose Cluster value
        /// equals cind, or -1 if none does. UpdateRow and SetSelectedIndex both rely on it.
        /// </summary>
        private int ClusterIndex(int cind) {
            int indIndex = clusterTable.GetColumnIndex("Cluster");
            for (int i = 0; i < clusterTable.RowCount; i++) {
                int cluster = (int)clusterTable.GetEntry(i, indIndex);
                if (cluster == cind) {
                    return i;
                }
            }
            return -1;
        }

        /// <summary>
        /// ind is a negative id like those from GetSelectedClusters; for example, -3 becomes the
        /// stored value 2.
        /// </summary>
        public void SetSelectedIndex(int ind) {
            int cind = -1 - ind;
            int m = ClusterIndex(cind);
            if (m >= 0) {
                clusterDataGridView.SetSetectedIndex(m);
            } else {
                // A cluster that is not listed is appended with a row count of 1 and no column
                // count. Then every row is selected, not only the new one.
                DataRow2 row = clusterTable.NewRow();
                row["Cluster"] = cind;
                row["Number of rows"] = 1;
                clusterTable.AddRow(row);
                // The view takes up the new row when it is invalidated itself.
                clusterDataGridView.Invalidate();
                clusterDataGridView.SetectAll();
            }
        }

        public void ResizeMe(EventArgs eventArgs) {
            PerformLayout();
            // Widening the upper pane by one pixel and back makes the split container lay out its
            // panels again.
            splitContainer2.SplitterDistance += 1; // hack
            splitContainer2.SplitterDistance -= 1;
        }

        /// <summary>
        /// Needs the clusterControl stored by SetHeatMap. The plot's FDR box and combo reach this
        /// method on each change.
        /// </summary>
        public void ClearEnrichment() {
            clusterControl.ClearEnrichment();
            enrichmentPlot.ClearEnrichment();
        }

        /// <summary>
        /// Follows the designer pattern: the component container is released only on an explicit
        /// Dispose, not from a finalizer.
        /// </summary>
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
            this.clusterProfileControl = new PluginBasic.Hclust.ClusterProfileControl();
            this.enrichmentPlot = new PluginBasic.Biclust.BiclusterEnrichmentPlot();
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
