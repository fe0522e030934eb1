using System.Windows.Forms;
namespace PluginBasic.Biclust {
	partial class BiclusterControl {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			// The colour, search and annealing forms are owned by this control alone.
			if (disposing) {
				colorsForm.Dispose();
				searchForm?.Dispose();
				annealingForm?.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BiclusterControl));
			this.splitContainer1 = new System.Windows.Forms.SplitContainer();
			this.clusterHeatMap = new BiclusterHeatMap();
			this.toolStrip1 = new System.Windows.Forms.ToolStrip();
			this.propertiesButton = new System.Windows.Forms.ToolStripButton();
			this.zoomInButton = new System.Windows.Forms.ToolStripButton();
			this.zoomOutButton = new System.Windows.Forms.ToolStripButton();
			this.colorButton = new System.Windows.Forms.ToolStripButton();
			this.missingColorButton = new System.Windows.Forms.ToolStripButton();
			this.rowNamesButton = new System.Windows.Forms.ToolStripButton();
			this.columnNamesButton = new System.Windows.Forms.ToolStripButton();
			this.searchButton = new System.Windows.Forms.ToolStripButton();
			this.fullZoomButton = new System.Windows.Forms.ToolStripButton();
			this.exportRowClustersButton = new System.Windows.Forms.ToolStripButton();
			this.exportColumnClustersButton = new System.Windows.Forms.ToolStripButton();
			this.saveAsButton = new System.Windows.Forms.ToolStripButton();
			this.sizeLabel = new System.Windows.Forms.ToolStripLabel();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.rowClusterTabPage = new System.Windows.Forms.TabPage();
			this.rowClusterDetailControl = new global::PluginBasic.Biclust.BiclusterDetailControl();
			this.annealingButton = new ToolStripButton();
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
			this.splitContainer1.Panel1.SuspendLayout();
			this.splitContainer1.Panel2.SuspendLayout();
			this.splitContainer1.SuspendLayout();
			this.toolStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.rowClusterTabPage.SuspendLayout();
			this.SuspendLayout();
			// 
			// splitContainer1
			// 
			this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.splitContainer1.Location = new System.Drawing.Point(0, 0);
			this.splitContainer1.Name = "splitContainer1";
			// 
			// splitContainer1.Panel1
			// 
			this.splitContainer1.Panel1.Controls.Add(this.clusterHeatMap);
			this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
			// 
			// splitContainer1.Panel2
			// 
			this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
			this.splitContainer1.Size = new System.Drawing.Size(963, 620);
			this.splitContainer1.SplitterDistance = 470;
			this.splitContainer1.TabIndex = 2;
			// 
			// clusterHeatMap
			// 
			this.clusterHeatMap.ColumnFooterHeight = 0;
			this.clusterHeatMap.ColumnHeaderHeight = 40;
			this.clusterHeatMap.ColumnNamesHeight = 40;
			this.clusterHeatMap.Dock = System.Windows.Forms.DockStyle.Fill;
			this.clusterHeatMap.InvalidColor = System.Drawing.Color.Gray;
			this.clusterHeatMap.Location = new System.Drawing.Point(0, 25);
			this.clusterHeatMap.Name = "clusterHeatMap";
			this.clusterHeatMap.RowFooterWidth = 0;
			this.clusterHeatMap.RowHeaderWidth = 40;
			this.clusterHeatMap.RowNamesWidth = 40;
			this.clusterHeatMap.Size = new System.Drawing.Size(470, 595);
			this.clusterHeatMap.TabIndex = 2;
			this.clusterHeatMap.VisibleX = 0;
			this.clusterHeatMap.VisibleY = 0;
			// 
			// toolStrip1
			// 
			this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.propertiesButton,
            this.zoomInButton,
            this.zoomOutButton,
            this.colorButton,
            this.missingColorButton,
            this.rowNamesButton,
            this.columnNamesButton,
            this.searchButton,
            this.fullZoomButton,
            this.exportRowClustersButton,
            this.exportColumnClustersButton,
            this.saveAsButton,
            this.sizeLabel,
            this.annealingButton});
			this.toolStrip1.Location = new System.Drawing.Point(0, 0);
			this.toolStrip1.Name = "toolStrip1";
			this.toolStrip1.Size = new System.Drawing.Size(470, 25);
			this.toolStrip1.TabIndex = 1;
			this.toolStrip1.Text = "toolStrip1";
			// 
			// propertiesButton
			// 
			this.propertiesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.propertiesButton.Image = ((System.Drawing.Image)(resources.GetObject("propertiesButton.Image")));
			this.propertiesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.propertiesButton.Name = "propertiesButton";
			this.propertiesButton.Size = new System.Drawing.Size(23, 22);
			this.propertiesButton.Text = "Properties";
			this.propertiesButton.Click += new System.EventHandler(this.PropertiesButtonClick);
			// 
			// zoomInButton
			// 
			this.zoomInButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomInButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomInButton.Image")));
			this.zoomInButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomInButton.Name = "zoomInButton";
			this.zoomInButton.Size = new System.Drawing.Size(23, 22);
			this.zoomInButton.Text = "Zoom In";
			this.zoomInButton.Click += new System.EventHandler(this.ZoomInButtonClick);
			// 
			// zoomOutButton
			// 
			this.zoomOutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.zoomOutButton.Image = ((System.Drawing.Image)(resources.GetObject("zoomOutButton.Image")));
			this.zoomOutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.zoomOutButton.Name = "zoomOutButton";
			this.zoomOutButton.Size = new System.Drawing.Size(23, 22);
			this.zoomOutButton.Text = "Zoom Out";
			this.zoomOutButton.Click += new System.EventHandler(this.ZoomOutButtonClick);
			// 
			// colorButton
			// 
			this.colorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.colorButton.Image = ((System.Drawing.Image)(resources.GetObject("colorButton.Image")));
			this.colorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.colorButton.Name = "colorButton";
			this.colorButton.Size = new System.Drawing.Size(23, 22);
			this.colorButton.Text = "Color gradient";
			this.colorButton.ToolTipText = "Change color gradient";
			this.colorButton.Click += new System.EventHandler(this.ColorButtonClick);
			// 
			// missingColorButton
			// 
			this.missingColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.missingColorButton.Image = ((System.Drawing.Image)(resources.GetObject("missingColorButton.Image")));
			this.missingColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.missingColorButton.Name = "missingColorButton";
			this.missingColorButton.Size = new System.Drawing.Size(23, 22);
			this.missingColorButton.Text = "Missing color";
			this.missingColorButton.ToolTipText = "Select missing color";
			this.missingColorButton.Click += new System.EventHandler(this.MissingColorButtonClick);
			// 
			// rowNamesButton
			// 
			this.rowNamesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.rowNamesButton.Image = ((System.Drawing.Image)(resources.GetObject("rowNamesButton.Image")));
			this.rowNamesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.rowNamesButton.Name = "rowNamesButton";
			this.rowNamesButton.Size = new System.Drawing.Size(23, 22);
			this.rowNamesButton.Text = "Configure row names";
			this.rowNamesButton.Click += new System.EventHandler(this.RowNamesButtonClick);
			// 
			// columnNamesButton
			// 
			this.columnNamesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.columnNamesButton.Image = ((System.Drawing.Image)(resources.GetObject("columnNamesButton.Image")));
			this.columnNamesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.columnNamesButton.Name = "columnNamesButton";
			this.columnNamesButton.Size = new System.Drawing.Size(23, 22);
			this.columnNamesButton.Text = "Configure column names";
			this.columnNamesButton.Click += new System.EventHandler(this.ColumnNamesButtonClick);
			// 
			// searchButton
			// 
			this.searchButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.searchButton.Image = ((System.Drawing.Image)(resources.GetObject("searchButton.Image")));
			this.searchButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.searchButton.Name = "searchButton";
			this.searchButton.Size = new System.Drawing.Size(23, 22);
			this.searchButton.Text = "Find";
			this.searchButton.Click += new System.EventHandler(this.SearchButtonClick);
			// 
			// fullZoomButton
			// 
			this.fullZoomButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.fullZoomButton.Image = ((System.Drawing.Image)(resources.GetObject("fullZoomButton.Image")));
			this.fullZoomButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.fullZoomButton.Name = "fullZoomButton";
			this.fullZoomButton.Size = new System.Drawing.Size(23, 22);
			this.fullZoomButton.Text = "Full zoom";
			this.fullZoomButton.Click += new System.EventHandler(this.FullZoomButtonClick);
			// 
			// exportRowClustersButton
			// 
			this.exportRowClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.exportRowClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("exportRowClustersButton.Image")));
			this.exportRowClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportRowClustersButton.Name = "exportRowClustersButton";
			this.exportRowClustersButton.Size = new System.Drawing.Size(23, 22);
			this.exportRowClustersButton.Text = "Export row clustering";
			this.exportRowClustersButton.Click += new System.EventHandler(this.ExportRowClustersButtonClick);
			// 
			// exportColumnClustersButton
			// 
			this.exportColumnClustersButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.exportColumnClustersButton.Image = ((System.Drawing.Image)(resources.GetObject("exportColumnClustersButton.Image")));
			this.exportColumnClustersButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.exportColumnClustersButton.Name = "exportColumnClustersButton";
			this.exportColumnClustersButton.Size = new System.Drawing.Size(23, 22);
			this.exportColumnClustersButton.Text = "Export column clustering";
			this.exportColumnClustersButton.Click += new System.EventHandler(this.ExportColumnClustersButtonClick);
			// 
			// saveAsButton
			// 
			this.saveAsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.saveAsButton.Image = ((System.Drawing.Image)(resources.GetObject("saveAsButton.Image")));
			this.saveAsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.saveAsButton.Name = "saveAsButton";
			this.saveAsButton.Size = new System.Drawing.Size(23, 22);
			this.saveAsButton.Text = "Export image";
			this.saveAsButton.Click += new System.EventHandler(this.SaveAsButtonClick);
			// 
			// sizeLabel
			// 
			this.sizeLabel.Name = "sizeLabel";
			this.sizeLabel.Size = new System.Drawing.Size(0, 22);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.rowClusterTabPage);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(489, 620);
			this.tabControl1.TabIndex = 0;
			// 
			// rowClusterTabPage
			// 
			this.rowClusterTabPage.Controls.Add(this.rowClusterDetailControl);
			this.rowClusterTabPage.Location = new System.Drawing.Point(4, 22);
			this.rowClusterTabPage.Name = "rowClusterTabPage";
			this.rowClusterTabPage.Padding = new System.Windows.Forms.Padding(3);
			this.rowClusterTabPage.Size = new System.Drawing.Size(481, 594);
			this.rowClusterTabPage.TabIndex = 0;
			this.rowClusterTabPage.Text = "Row clusters";
			this.rowClusterTabPage.UseVisualStyleBackColor = true;
			// 
			// rowClusterDetailControl
			// 
			this.rowClusterDetailControl.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rowClusterDetailControl.Location = new System.Drawing.Point(3, 3);
			this.rowClusterDetailControl.Name = "rowClusterDetailControl";
			this.rowClusterDetailControl.Size = new System.Drawing.Size(475, 588);
			this.rowClusterDetailControl.TabIndex = 0;
			// 
			// annealingButton
			// 
			this.annealingButton.DisplayStyle = ToolStripItemDisplayStyle.Image;
			this.annealingButton.Image = ((System.Drawing.Image)(resources.GetObject("annealingButton.Image")));
			this.annealingButton.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.annealingButton.Name = "annealingButton";
			this.annealingButton.Size = new System.Drawing.Size(23, 22);
			this.annealingButton.Text = "Annealing";
			this.annealingButton.Click += new System.EventHandler(this.AnnealingButtonClick);
			// 
			// BiclusterControl
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.splitContainer1);
			this.Name = "BiclusterControl";
			this.Size = new System.Drawing.Size(963, 620);
			this.splitContainer1.Panel1.ResumeLayout(false);
			this.splitContainer1.Panel1.PerformLayout();
			this.splitContainer1.Panel2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
			this.splitContainer1.ResumeLayout(false);
			this.toolStrip1.ResumeLayout(false);
			this.toolStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.rowClusterTabPage.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		#endregion
        private BiclusterHeatMap clusterHeatMap;
        private SplitContainer splitContainer1;
        private ToolStrip toolStrip1;
        private ToolStripButton propertiesButton;
        private ToolStripButton colorButton;
        private ToolStripButton rowNamesButton;
        private TabControl tabControl1;
        private TabPage rowClusterTabPage;
        private BiclusterDetailControl rowClusterDetailControl;
        private ToolStripButton fullZoomButton;
        private ToolStripButton exportRowClustersButton;
        private ToolStripButton missingColorButton;
        private ToolStripButton saveAsButton;
        private ToolStripButton zoomOutButton;
        private ToolStripButton zoomInButton;
        private ToolStripButton searchButton;
        private ToolStripButton columnNamesButton;
        private ToolStripButton exportColumnClustersButton;
        private ToolStripLabel sizeLabel;
        private ToolStripButton annealingButton;
	}
}
