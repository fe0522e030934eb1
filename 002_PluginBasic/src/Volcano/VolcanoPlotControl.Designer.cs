namespace PluginBasic.Volcano {
    partial class VolcanoPlotControl {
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
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VolcanoPlotControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.scatterPlot1 = new BaseLib.Forms.Scatter.ScatterPlot();
            this.scatterPlot2 = new BaseLib.Forms.Scatter.ScatterPlot();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.refreshButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.fdrTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabel2 = new System.Windows.Forms.ToolStripLabel();
            this.s0TextBox = new System.Windows.Forms.ToolStripTextBox();
            this.exportSignificantButton = new System.Windows.Forms.ToolStripButton();
            this.exportCurvesButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.pointsTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.colorPointsButton = new System.Windows.Forms.ToolStripButton();
            this.typePointsButton = new System.Windows.Forms.ToolStripButton();
            this.sizePointsButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.categoriesTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.colorCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.typeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.sizeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip3.SuspendLayout();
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
            this.splitContainer1.Panel1.Controls.Add(this.splitContainer2);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip1);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(965, 796);
            this.splitContainer1.SplitterDistance = 547;
            this.splitContainer1.TabIndex = 0;
            // 
            // splitContainer2
            // 
            this.splitContainer2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer2.Location = new System.Drawing.Point(0, 25);
            this.splitContainer2.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer2.Name = "splitContainer2";
            this.splitContainer2.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.scatterPlot1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.scatterPlot2);
            this.splitContainer2.Size = new System.Drawing.Size(547, 771);
            this.splitContainer2.SplitterDistance = 369;
            this.splitContainer2.TabIndex = 1;
            // 
            // scatterPlot1
            // 
            this.scatterPlot1.ColorLabel = null;
            this.scatterPlot1.ColorMax = double.NaN;
            this.scatterPlot1.ColorMin = double.NaN;
            this.scatterPlot1.ColorValues = null;
            this.scatterPlot1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scatterPlot1.HasSelectButton = true;
            this.scatterPlot1.Labels = null;
            this.scatterPlot1.Location = new System.Drawing.Point(0, 0);
            this.scatterPlot1.MenuStripVisible = true;
            this.scatterPlot1.Name = "scatterPlot1";
            this.scatterPlot1.Selection = new int[0];
            this.scatterPlot1.SelectionColor = System.Drawing.Color.Red;
            this.scatterPlot1.Size = new System.Drawing.Size(547, 369);
            this.scatterPlot1.TabIndex = 0;
            this.scatterPlot1.XLabel = "m/z";
            this.scatterPlot1.XValues = null;
            this.scatterPlot1.YLabel = "Time";
            this.scatterPlot1.YValues = null;
            // 
            // scatterPlot2
            // 
            this.scatterPlot2.ColorLabel = null;
            this.scatterPlot2.ColorMax = double.NaN;
            this.scatterPlot2.ColorMin = double.NaN;
            this.scatterPlot2.ColorValues = null;
            this.scatterPlot2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.scatterPlot2.HasSelectButton = true;
            this.scatterPlot2.Labels = null;
            this.scatterPlot2.Location = new System.Drawing.Point(0, 0);
            this.scatterPlot2.MenuStripVisible = false;
            this.scatterPlot2.Name = "scatterPlot2";
            this.scatterPlot2.Selection = new int[0];
            this.scatterPlot2.SelectionColor = System.Drawing.Color.Red;
            this.scatterPlot2.Size = new System.Drawing.Size(547, 398);
            this.scatterPlot2.TabIndex = 0;
            this.scatterPlot2.XLabel = "";
            this.scatterPlot2.XValues = null;
            this.scatterPlot2.YLabel = "";
            this.scatterPlot2.YValues = null;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshButton,
            this.toolStripLabel1,
            this.fdrTextBox,
            this.toolStripLabel2,
            this.s0TextBox,
            this.exportSignificantButton,
            this.exportCurvesButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(547, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // refreshButton
            // 
            this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(23, 22);
            this.refreshButton.Text = "Refresh";
            this.refreshButton.Click += new System.EventHandler(this.RefreshButtonClick);
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            this.toolStripLabel1.Size = new System.Drawing.Size(31, 22);
            this.toolStripLabel1.Text = "FDR:";
            // 
            // fdrTextBox
            // 
            this.fdrTextBox.Name = "fdrTextBox";
            this.fdrTextBox.Size = new System.Drawing.Size(50, 25);
            this.fdrTextBox.ToolTipText = "FDR";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            this.toolStripLabel2.Size = new System.Drawing.Size(21, 22);
            this.toolStripLabel2.Text = "s0:";
            // 
            // s0TextBox
            // 
            this.s0TextBox.Name = "s0TextBox";
            this.s0TextBox.Size = new System.Drawing.Size(50, 25);
            this.s0TextBox.ToolTipText = "s0";
            // 
            // exportSignificantButton
            // 
            this.exportSignificantButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSignificantButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSignificantButton.Image")));
            this.exportSignificantButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSignificantButton.Name = "exportSignificantButton";
            this.exportSignificantButton.Size = new System.Drawing.Size(23, 22);
            this.exportSignificantButton.Text = "Export significant";
            this.exportSignificantButton.Click += new System.EventHandler(this.ExportSignificantButtonClick);
            // 
            // exportCurvesButton
            // 
            this.exportCurvesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportCurvesButton.Image = ((System.Drawing.Image)(resources.GetObject("exportCurvesButton.Image")));
            this.exportCurvesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportCurvesButton.Name = "exportCurvesButton";
            this.exportCurvesButton.Size = new System.Drawing.Size(23, 22);
            this.exportCurvesButton.Text = "Export curves";
            this.exportCurvesButton.Click += new System.EventHandler(this.ExportCurvesButtonClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(414, 796);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.pointsTableView);
            this.tabPage1.Controls.Add(this.toolStrip2);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(406, 770);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Points";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // pointsTableView
            // 
            this.pointsTableView.ColumnFooterHeight = 0;
            this.pointsTableView.ColumnHeaderHeight = 47;
            this.pointsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pointsTableView.HasHelp = true;
            this.pointsTableView.HasShowInPerseus = false;
            this.pointsTableView.Location = new System.Drawing.Point(0, 25);
            this.pointsTableView.MultiSelect = true;
            this.pointsTableView.Name = "pointsTableView";
            this.pointsTableView.RowFooterWidth = 0;
            this.pointsTableView.RowHeaderWidth = 70;
            this.pointsTableView.Size = new System.Drawing.Size(406, 745);
            this.pointsTableView.Sortable = true;
            this.pointsTableView.TabIndex = 1;
            this.pointsTableView.TableModel = null;
            this.pointsTableView.VisibleX = 0;
            this.pointsTableView.VisibleY = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.colorPointsButton,
            this.typePointsButton,
            this.sizePointsButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(406, 25);
            this.toolStrip2.TabIndex = 0;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // colorPointsButton
            // 
            this.colorPointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorPointsButton.Image = ((System.Drawing.Image)(resources.GetObject("colorPointsButton.Image")));
            this.colorPointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.colorPointsButton.Name = "colorPointsButton";
            this.colorPointsButton.Size = new System.Drawing.Size(23, 22);
            this.colorPointsButton.Text = "Symbol color";
            this.colorPointsButton.Click += new System.EventHandler(this.ColorPointsButtonClick);
            // 
            // typePointsButton
            // 
            this.typePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.typePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("typePointsButton.Image")));
            this.typePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.typePointsButton.Name = "typePointsButton";
            this.typePointsButton.Size = new System.Drawing.Size(23, 22);
            this.typePointsButton.Text = "Symbol type";
            this.typePointsButton.Click += new System.EventHandler(this.TypePointsButtonClick);
            // 
            // sizePointsButton
            // 
            this.sizePointsButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sizePointsButton.Image = ((System.Drawing.Image)(resources.GetObject("sizePointsButton.Image")));
            this.sizePointsButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sizePointsButton.Name = "sizePointsButton";
            this.sizePointsButton.Size = new System.Drawing.Size(23, 22);
            this.sizePointsButton.Text = "Symbol size";
            this.sizePointsButton.Click += new System.EventHandler(this.SizePointsButtonClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.categoriesTableView);
            this.tabPage2.Controls.Add(this.toolStrip3);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(406, 770);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Categories";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // categoriesTableView
            // 
            this.categoriesTableView.ColumnFooterHeight = 0;
            this.categoriesTableView.ColumnHeaderHeight = 47;
            this.categoriesTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesTableView.HasHelp = true;
            this.categoriesTableView.HasShowInPerseus = false;
            this.categoriesTableView.Location = new System.Drawing.Point(0, 0);
            this.categoriesTableView.MultiSelect = true;
            this.categoriesTableView.Name = "categoriesTableView";
            this.categoriesTableView.RowFooterWidth = 0;
            this.categoriesTableView.RowHeaderWidth = 70;
            this.categoriesTableView.Size = new System.Drawing.Size(406, 770);
            this.categoriesTableView.Sortable = true;
            this.categoriesTableView.TabIndex = 1;
            this.categoriesTableView.TableModel = null;
            this.categoriesTableView.VisibleX = 0;
            this.categoriesTableView.VisibleY = 0;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.colorCategoriesButton,
            this.typeCategoriesButton,
            this.sizeCategoriesButton});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(406, 25);
            this.toolStrip3.TabIndex = 0;
            this.toolStrip3.Text = "toolStrip3";
            this.toolStrip3.Visible = false;
            // 
            // colorCategoriesButton
            // 
            this.colorCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.colorCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("colorCategoriesButton.Image")));
            this.colorCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.colorCategoriesButton.Name = "colorCategoriesButton";
            this.colorCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.colorCategoriesButton.Text = "Symbol color";
            this.colorCategoriesButton.Click += new System.EventHandler(this.ColorCategoriesButtonClick);
            // 
            // typeCategoriesButton
            // 
            this.typeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.typeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("typeCategoriesButton.Image")));
            this.typeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.typeCategoriesButton.Name = "typeCategoriesButton";
            this.typeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.typeCategoriesButton.Text = "Symbol type";
            this.typeCategoriesButton.Click += new System.EventHandler(this.TypeCategoriesButtonClick);
            // 
            // sizeCategoriesButton
            // 
            this.sizeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sizeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("sizeCategoriesButton.Image")));
            this.sizeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.sizeCategoriesButton.Name = "sizeCategoriesButton";
            this.sizeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.sizeCategoriesButton.Text = "Symbol size";
            this.sizeCategoriesButton.Click += new System.EventHandler(this.SizeCategoriesButtonClick);
            // 
            // VolcanoPlotControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Name = "TwoGroupsTestControl";
            this.Size = new System.Drawing.Size(965, 796);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private BaseLib.Forms.Table.TableView pointsTableView;
        private System.Windows.Forms.ToolStrip toolStrip2;
        private BaseLib.Forms.Table.TableView categoriesTableView;
        private System.Windows.Forms.ToolStrip toolStrip3;
        private BaseLib.Forms.Scatter.ScatterPlot scatterPlot1;
        private BaseLib.Forms.Scatter.ScatterPlot scatterPlot2;
        private System.Windows.Forms.ToolStripButton colorPointsButton;
        private System.Windows.Forms.ToolStripButton typePointsButton;
        private System.Windows.Forms.ToolStripButton sizePointsButton;
        private System.Windows.Forms.ToolStripButton colorCategoriesButton;
        private System.Windows.Forms.ToolStripButton typeCategoriesButton;
        private System.Windows.Forms.ToolStripButton sizeCategoriesButton;
        private System.Windows.Forms.ToolStripButton refreshButton;
        private System.Windows.Forms.ToolStripTextBox fdrTextBox;
        private System.Windows.Forms.ToolStripTextBox s0TextBox;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel2;
        private System.Windows.Forms.ToolStripButton exportSignificantButton;
        private System.Windows.Forms.ToolStripButton exportCurvesButton;
    }
}
