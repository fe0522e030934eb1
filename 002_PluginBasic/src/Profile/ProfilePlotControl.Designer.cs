using System.ComponentModel;
using System.Resources;
using System.Windows.Forms;
using BaseLib.Forms.Table;

namespace PluginBasic.Profile
{
    partial class ProfilePlotControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(ProfilePlotControl));
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.profilePlotView = new ProfilePlotView();
            this.toolStrip3 = new System.Windows.Forms.ToolStrip();
            this.selectionColorButton = new System.Windows.Forms.ToolStripButton();
            this.showBoxesButton = new System.Windows.Forms.ToolStripButton();
            this.boxLineWidthButton = new System.Windows.Forms.ToolStripButton();
            this.columnHeaderHeightButton = new System.Windows.Forms.ToolStripButton();
            this.fontSizeButton = new System.Windows.Forms.ToolStripButton();
            this.exportSelectionFullMatrixButton = new System.Windows.Forms.ToolStripButton();
            this.exportSelectionReducedMatrixButton = new System.Windows.Forms.ToolStripButton();
            this.exportImageButton = new System.Windows.Forms.ToolStripButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.profilesTableView = new TableView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.lineColorButton = new System.Windows.Forms.ToolStripButton();
            this.lineWidthButton = new System.Windows.Forms.ToolStripButton();
            this.symbolColorButton = new System.Windows.Forms.ToolStripButton();
            this.symbolTypeButton = new System.Windows.Forms.ToolStripButton();
            this.symbolSizeButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.categoriesTableView = new TableView();
            this.toolStrip2 = new System.Windows.Forms.ToolStrip();
            this.lineColorCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.lineWidthCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.symbolColorCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.symbolTypeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.symbolSizeCategoriesButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.profileDefinitionView = new ProfileDefinitionView();
            this.toolStrip5 = new System.Windows.Forms.ToolStrip();
            this.refreshButton = new System.Windows.Forms.ToolStripButton();
            this.howManyTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.distanceComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.fdrButton = new System.Windows.Forms.ToolStripButton();
            this.fromSingleSelectionButton = new System.Windows.Forms.ToolStripButton();
            this.fromMultiSelectionButton = new System.Windows.Forms.ToolStripButton();
            this.fromMultiSelectionZscoreButton = new System.Windows.Forms.ToolStripButton();
            this.tabPage4 = new System.Windows.Forms.TabPage();
            this.columnsTableView = new TableView();
            this.toolStrip4 = new System.Windows.Forms.ToolStrip();
            this.columnColorButton = new System.Windows.Forms.ToolStripButton();
            this.profileButton = new System.Windows.Forms.ToolStripButton();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.toolStrip3.SuspendLayout();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.toolStrip2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.toolStrip5.SuspendLayout();
            this.tabPage4.SuspendLayout();
            this.toolStrip4.SuspendLayout();
            this.SuspendLayout();
            // 
            // splitContainer1
            // 
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 0);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            this.splitContainer1.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.profilePlotView);
            this.splitContainer1.Panel1.Controls.Add(this.toolStrip3);
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.tabControl1);
            this.splitContainer1.Size = new System.Drawing.Size(898, 716);
            this.splitContainer1.SplitterDistance = 338;
            this.splitContainer1.TabIndex = 0;
            // 
            // profilePlotView
            // 
            this.profilePlotView.ColumnHeaderHeight = 60;
            this.profilePlotView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilePlotView.Location = new System.Drawing.Point(0, 25);
            this.profilePlotView.Name = "profilePlotView";
            this.profilePlotView.RowHeaderWidth = 40;
            this.profilePlotView.Selection = new int[0];
            this.profilePlotView.Size = new System.Drawing.Size(898, 313);
            this.profilePlotView.TabIndex = 1;
            // 
            // toolStrip3
            // 
            this.toolStrip3.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.selectionColorButton,
            this.showBoxesButton,
            this.boxLineWidthButton,
            this.columnHeaderHeightButton,
            this.fontSizeButton,
            this.exportSelectionFullMatrixButton,
            this.exportSelectionReducedMatrixButton,
            this.exportImageButton});
            this.toolStrip3.Location = new System.Drawing.Point(0, 0);
            this.toolStrip3.Name = "toolStrip3";
            this.toolStrip3.Size = new System.Drawing.Size(898, 25);
            this.toolStrip3.TabIndex = 0;
            this.toolStrip3.Text = "toolStrip3";
            // 
            // selectionColorButton
            // 
            this.selectionColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.selectionColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.selectionColorButton.Name = "selectionColorButton";
            this.selectionColorButton.Size = new System.Drawing.Size(23, 22);
            this.selectionColorButton.Text = "Selection color";
            this.selectionColorButton.Click += new System.EventHandler(this.SelectionColorButtonClick);
            // 
            // showBoxesButton
            // 
            this.showBoxesButton.CheckOnClick = true;
            this.showBoxesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showBoxesButton.Image = ((System.Drawing.Image)(resources.GetObject("showBoxesButton.Image")));
            this.showBoxesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showBoxesButton.Name = "showBoxesButton";
            this.showBoxesButton.Size = new System.Drawing.Size(23, 22);
            this.showBoxesButton.Text = "Show box plots";
            this.showBoxesButton.Click += new System.EventHandler(this.ShowBoxesButtonClick);
            // 
            // boxLineWidthButton
            // 
            this.boxLineWidthButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.boxLineWidthButton.Image = ((System.Drawing.Image)(resources.GetObject("boxLineWidthButton.Image")));
            this.boxLineWidthButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.boxLineWidthButton.Name = "boxLineWidthButton";
            this.boxLineWidthButton.Size = new System.Drawing.Size(23, 22);
            this.boxLineWidthButton.Text = "Box plot line width";
            this.boxLineWidthButton.Click += new System.EventHandler(this.BoxLineWidthButtonClick);
            // 
            // columnHeaderHeightButton
            // 
            this.columnHeaderHeightButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.columnHeaderHeightButton.Image = ((System.Drawing.Image)(resources.GetObject("columnHeaderHeightButton.Image")));
            this.columnHeaderHeightButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.columnHeaderHeightButton.Name = "columnHeaderHeightButton";
            this.columnHeaderHeightButton.Size = new System.Drawing.Size(23, 22);
            this.columnHeaderHeightButton.Text = "Header height";
            this.columnHeaderHeightButton.Click += new System.EventHandler(this.ColumnHeaderHeightButtonClick);
            // 
            // fontSizeButton
            // 
            this.fontSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fontSizeButton.Image = ((System.Drawing.Image)(resources.GetObject("fontSizeButton.Image")));
            this.fontSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fontSizeButton.Name = "fontSizeButton";
            this.fontSizeButton.Size = new System.Drawing.Size(23, 22);
            this.fontSizeButton.Text = "Font size";
            this.fontSizeButton.Click += new System.EventHandler(this.FontSizeButtonClick);
            // 
            // exportSelectionFullMatrixButton
            // 
            this.exportSelectionFullMatrixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSelectionFullMatrixButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSelectionFullMatrixButton.Image")));
            this.exportSelectionFullMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSelectionFullMatrixButton.Name = "exportSelectionFullMatrixButton";
            this.exportSelectionFullMatrixButton.Size = new System.Drawing.Size(23, 22);
            this.exportSelectionFullMatrixButton.Text = "Export selection (indicate in full matrix)";
            this.exportSelectionFullMatrixButton.Click += new System.EventHandler(this.ExportSelectionButtonClick);
            // 
            // exportSelectionReducedMatrixButton
            // 
            this.exportSelectionReducedMatrixButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportSelectionReducedMatrixButton.Image = ((System.Drawing.Image)(resources.GetObject("exportSelectionReducedMatrixButton.Image")));
            this.exportSelectionReducedMatrixButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportSelectionReducedMatrixButton.Name = "exportSelectionReducedMatrixButton";
            this.exportSelectionReducedMatrixButton.Size = new System.Drawing.Size(23, 22);
            this.exportSelectionReducedMatrixButton.Text = "toolStripButton1";
            this.exportSelectionReducedMatrixButton.ToolTipText = "Export selection (reduce matrix)";
            this.exportSelectionReducedMatrixButton.Click += new System.EventHandler(this.ExportSelectionReducedMatrixButtonClick);
            // 
            // exportImageButton
            // 
            this.exportImageButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportImageButton.Image = ((System.Drawing.Image)(resources.GetObject("exportImageButton.Image")));
            this.exportImageButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportImageButton.Name = "exportImageButton";
            this.exportImageButton.Size = new System.Drawing.Size(23, 22);
            this.exportImageButton.Text = "Export image";
            this.exportImageButton.Click += new System.EventHandler(this.ExportImageButtonClick);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Controls.Add(this.tabPage4);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Margin = new System.Windows.Forms.Padding(0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.Padding = new System.Drawing.Point(0, 0);
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(898, 374);
            this.tabControl1.TabIndex = 0;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.profilesTableView);
            this.tabPage1.Controls.Add(this.toolStrip1);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(890, 348);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Profiles";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // profilesTableView
            // 
            this.profilesTableView.ColumnFooterHeight = 0;
            this.profilesTableView.ColumnHeaderHeight = 40;
            this.profilesTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profilesTableView.HasHelp = true;
            this.profilesTableView.HasShowInPerseus = false;
            this.profilesTableView.Location = new System.Drawing.Point(0, 25);
            this.profilesTableView.Margin = new System.Windows.Forms.Padding(0);
            this.profilesTableView.MultiSelect = true;
            this.profilesTableView.Name = "profilesTableView";
            this.profilesTableView.RowFooterWidth = 0;
            this.profilesTableView.RowHeaderWidth = 70;
            this.profilesTableView.Size = new System.Drawing.Size(890, 323);
            this.profilesTableView.Sortable = true;
            this.profilesTableView.TabIndex = 0;
            this.profilesTableView.TableModel = null;
            this.profilesTableView.VisibleX = 0;
            this.profilesTableView.VisibleY = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineColorButton,
            this.lineWidthButton,
            this.symbolColorButton,
            this.symbolTypeButton,
            this.symbolSizeButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(890, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // lineColorButton
            // 
            this.lineColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lineColorButton.Image = ((System.Drawing.Image)(resources.GetObject("lineColorButton.Image")));
            this.lineColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineColorButton.Name = "lineColorButton";
            this.lineColorButton.Size = new System.Drawing.Size(23, 22);
            this.lineColorButton.Text = "Line color";
            this.lineColorButton.Click += new System.EventHandler(this.LineColorButtonClick);
            // 
            // lineWidthButton
            // 
            this.lineWidthButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lineWidthButton.Image = ((System.Drawing.Image)(resources.GetObject("lineWidthButton.Image")));
            this.lineWidthButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineWidthButton.Name = "lineWidthButton";
            this.lineWidthButton.Size = new System.Drawing.Size(23, 22);
            this.lineWidthButton.Text = "Line width";
            this.lineWidthButton.Click += new System.EventHandler(this.LineWidthButtonClick);
            // 
            // symbolColorButton
            // 
            this.symbolColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolColorButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolColorButton.Image")));
            this.symbolColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolColorButton.Name = "symbolColorButton";
            this.symbolColorButton.Size = new System.Drawing.Size(23, 22);
            this.symbolColorButton.Text = "Symbol color";
            this.symbolColorButton.Click += new System.EventHandler(this.SymbolColorButtonClick);
            // 
            // symbolTypeButton
            // 
            this.symbolTypeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolTypeButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolTypeButton.Image")));
            this.symbolTypeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolTypeButton.Name = "symbolTypeButton";
            this.symbolTypeButton.Size = new System.Drawing.Size(23, 22);
            this.symbolTypeButton.Text = "Symbol type";
            this.symbolTypeButton.Click += new System.EventHandler(this.SymbolTypeButtonClick);
            // 
            // symbolSizeButton
            // 
            this.symbolSizeButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolSizeButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolSizeButton.Image")));
            this.symbolSizeButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolSizeButton.Name = "symbolSizeButton";
            this.symbolSizeButton.Size = new System.Drawing.Size(23, 22);
            this.symbolSizeButton.Text = "Symbol size";
            this.symbolSizeButton.Click += new System.EventHandler(this.SymbolSizeButtonClick);
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.categoriesTableView);
            this.tabPage2.Controls.Add(this.toolStrip2);
            this.tabPage2.Location = new System.Drawing.Point(4, 22);
            this.tabPage2.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(890, 348);
            this.tabPage2.TabIndex = 1;
            this.tabPage2.Text = "Categories";
            this.tabPage2.UseVisualStyleBackColor = true;
            // 
            // categoriesTableView
            // 
            this.categoriesTableView.ColumnFooterHeight = 0;
            this.categoriesTableView.ColumnHeaderHeight = 40;
            this.categoriesTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.categoriesTableView.HasHelp = true;
            this.categoriesTableView.HasShowInPerseus = false;
            this.categoriesTableView.Location = new System.Drawing.Point(0, 25);
            this.categoriesTableView.MultiSelect = true;
            this.categoriesTableView.Name = "categoriesTableView";
            this.categoriesTableView.RowFooterWidth = 0;
            this.categoriesTableView.RowHeaderWidth = 70;
            this.categoriesTableView.Size = new System.Drawing.Size(890, 323);
            this.categoriesTableView.Sortable = true;
            this.categoriesTableView.TabIndex = 0;
            this.categoriesTableView.TableModel = null;
            this.categoriesTableView.VisibleX = 0;
            this.categoriesTableView.VisibleY = 0;
            // 
            // toolStrip2
            // 
            this.toolStrip2.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lineColorCategoriesButton,
            this.lineWidthCategoriesButton,
            this.symbolColorCategoriesButton,
            this.symbolTypeCategoriesButton,
            this.symbolSizeCategoriesButton});
            this.toolStrip2.Location = new System.Drawing.Point(0, 0);
            this.toolStrip2.Name = "toolStrip2";
            this.toolStrip2.Size = new System.Drawing.Size(890, 25);
            this.toolStrip2.TabIndex = 1;
            this.toolStrip2.Text = "toolStrip2";
            // 
            // lineColorCategoriesButton
            // 
            this.lineColorCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lineColorCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("lineColorCategoriesButton.Image")));
            this.lineColorCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineColorCategoriesButton.Name = "lineColorCategoriesButton";
            this.lineColorCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.lineColorCategoriesButton.Text = "Line color";
            this.lineColorCategoriesButton.Click += new System.EventHandler(this.LineColorCategoriesButtonClick);
            // 
            // lineWidthCategoriesButton
            // 
            this.lineWidthCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.lineWidthCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("lineWidthCategoriesButton.Image")));
            this.lineWidthCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.lineWidthCategoriesButton.Name = "lineWidthCategoriesButton";
            this.lineWidthCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.lineWidthCategoriesButton.Text = "Line width";
            this.lineWidthCategoriesButton.Click += new System.EventHandler(this.LineWidthCategoriesButtonClick);
            // 
            // symbolColorCategoriesButton
            // 
            this.symbolColorCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolColorCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolColorCategoriesButton.Image")));
            this.symbolColorCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolColorCategoriesButton.Name = "symbolColorCategoriesButton";
            this.symbolColorCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.symbolColorCategoriesButton.Text = "Symbol color";
            this.symbolColorCategoriesButton.Click += new System.EventHandler(this.SymbolColorCategoriesButtonClick);
            // 
            // symbolTypeCategoriesButton
            // 
            this.symbolTypeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolTypeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolTypeCategoriesButton.Image")));
            this.symbolTypeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolTypeCategoriesButton.Name = "symbolTypeCategoriesButton";
            this.symbolTypeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.symbolTypeCategoriesButton.Text = "Symbol type";
            this.symbolTypeCategoriesButton.Click += new System.EventHandler(this.SymbolTypeCategoriesButtonClick);
            // 
            // symbolSizeCategoriesButton
            // 
            this.symbolSizeCategoriesButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.symbolSizeCategoriesButton.Image = ((System.Drawing.Image)(resources.GetObject("symbolSizeCategoriesButton.Image")));
            this.symbolSizeCategoriesButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.symbolSizeCategoriesButton.Name = "symbolSizeCategoriesButton";
            this.symbolSizeCategoriesButton.Size = new System.Drawing.Size(23, 22);
            this.symbolSizeCategoriesButton.Text = "Symbol size";
            this.symbolSizeCategoriesButton.Click += new System.EventHandler(this.SymbolSizeCategoriesButtonClick);
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.profileDefinitionView);
            this.tabPage3.Controls.Add(this.toolStrip5);
            this.tabPage3.Location = new System.Drawing.Point(4, 22);
            this.tabPage3.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(890, 348);
            this.tabPage3.TabIndex = 2;
            this.tabPage3.Text = "Reference profile";
            this.tabPage3.UseVisualStyleBackColor = true;
            // 
            // profileDefinitionView
            // 
            this.profileDefinitionView.ColumnHeaderHeight = 60;
            this.profileDefinitionView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.profileDefinitionView.Location = new System.Drawing.Point(0, 25);
            this.profileDefinitionView.Margin = new System.Windows.Forms.Padding(0);
            this.profileDefinitionView.Name = "profileDefinitionView";
            this.profileDefinitionView.RowHeaderWidth = 40;
            this.profileDefinitionView.Size = new System.Drawing.Size(890, 323);
            this.profileDefinitionView.TabIndex = 1;
            this.profileDefinitionView.VisibleX = 0;
            this.profileDefinitionView.VisibleY = 0;
            // 
            // toolStrip5
            // 
            this.toolStrip5.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.refreshButton,
            this.howManyTextBox,
            this.distanceComboBox,
            this.fdrButton,
            this.fromSingleSelectionButton,
            this.fromMultiSelectionButton,
            this.fromMultiSelectionZscoreButton});
            this.toolStrip5.Location = new System.Drawing.Point(0, 0);
            this.toolStrip5.Name = "toolStrip5";
            this.toolStrip5.Padding = new System.Windows.Forms.Padding(0);
            this.toolStrip5.Size = new System.Drawing.Size(890, 25);
            this.toolStrip5.TabIndex = 0;
            this.toolStrip5.Text = "toolStrip5";
            // 
            // refreshButton
            // 
            this.refreshButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.refreshButton.Image = ((System.Drawing.Image)(resources.GetObject("refreshButton.Image")));
            this.refreshButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.refreshButton.Name = "refreshButton";
            this.refreshButton.Size = new System.Drawing.Size(23, 22);
            this.refreshButton.Text = "Select neighbours";
            this.refreshButton.Click += new System.EventHandler(this.RefreshButtonClick);
            // 
            // howManyTextBox
            // 
            this.howManyTextBox.Name = "howManyTextBox";
            this.howManyTextBox.Size = new System.Drawing.Size(40, 25);
            this.howManyTextBox.Text = "10";
            this.howManyTextBox.ToolTipText = "How many";
            // 
            // distanceComboBox
            // 
            this.distanceComboBox.Items.AddRange(new object[] {
            "Correlation",
            "Euclidean"});
            this.distanceComboBox.Name = "distanceComboBox";
            this.distanceComboBox.Size = new System.Drawing.Size(90, 25);
            this.distanceComboBox.ToolTipText = "Distance";
            // 
            // fdrButton
            // 
            this.fdrButton.CheckOnClick = true;
            this.fdrButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fdrButton.Image = ((System.Drawing.Image)(resources.GetObject("fdrButton.Image")));
            this.fdrButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fdrButton.Name = "fdrButton";
            this.fdrButton.Size = new System.Drawing.Size(23, 22);
            this.fdrButton.Text = "Calculate q-values";
            // 
            // fromSingleSelectionButton
            // 
            this.fromSingleSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fromSingleSelectionButton.Image = ((System.Drawing.Image)(resources.GetObject("fromSingleSelectionButton.Image")));
            this.fromSingleSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fromSingleSelectionButton.Name = "fromSingleSelectionButton";
            this.fromSingleSelectionButton.Size = new System.Drawing.Size(23, 22);
            this.fromSingleSelectionButton.Text = "From selected profile";
            this.fromSingleSelectionButton.Click += new System.EventHandler(this.FromSingleSelectionButtonClick);
            // 
            // fromMultiSelectionButton
            // 
            this.fromMultiSelectionButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fromMultiSelectionButton.Image = ((System.Drawing.Image)(resources.GetObject("fromMultiSelectionButton.Image")));
            this.fromMultiSelectionButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fromMultiSelectionButton.Name = "fromMultiSelectionButton";
            this.fromMultiSelectionButton.Size = new System.Drawing.Size(23, 22);
            this.fromMultiSelectionButton.Text = "Average selected profiles";
            this.fromMultiSelectionButton.Click += new System.EventHandler(this.FromMultiSelectionButtonClick);
            // 
            // fromMultiSelectionZscoreButton
            // 
            this.fromMultiSelectionZscoreButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.fromMultiSelectionZscoreButton.Image = ((System.Drawing.Image)(resources.GetObject("fromMultiSelectionZscoreButton.Image")));
            this.fromMultiSelectionZscoreButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.fromMultiSelectionZscoreButton.Name = "fromMultiSelectionZscoreButton";
            this.fromMultiSelectionZscoreButton.Size = new System.Drawing.Size(23, 22);
            this.fromMultiSelectionZscoreButton.Text = "Z-score and average selected profiles";
            this.fromMultiSelectionZscoreButton.Click += new System.EventHandler(this.FromMultiSelectionZscoreButtonClick);
            // 
            // tabPage4
            // 
            this.tabPage4.Controls.Add(this.columnsTableView);
            this.tabPage4.Controls.Add(this.toolStrip4);
            this.tabPage4.Location = new System.Drawing.Point(4, 22);
            this.tabPage4.Margin = new System.Windows.Forms.Padding(0);
            this.tabPage4.Name = "tabPage4";
            this.tabPage4.Size = new System.Drawing.Size(890, 348);
            this.tabPage4.TabIndex = 3;
            this.tabPage4.Text = "Columns";
            this.tabPage4.UseVisualStyleBackColor = true;
            // 
            // columnsTableView
            // 
            this.columnsTableView.ColumnFooterHeight = 0;
            this.columnsTableView.ColumnHeaderHeight = 40;
            this.columnsTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.columnsTableView.HasHelp = true;
            this.columnsTableView.HasShowInPerseus = false;
            this.columnsTableView.Location = new System.Drawing.Point(0, 25);
            this.columnsTableView.Margin = new System.Windows.Forms.Padding(0);
            this.columnsTableView.MultiSelect = true;
            this.columnsTableView.Name = "columnsTableView";
            this.columnsTableView.RowFooterWidth = 0;
            this.columnsTableView.RowHeaderWidth = 70;
            this.columnsTableView.Size = new System.Drawing.Size(890, 323);
            this.columnsTableView.Sortable = true;
            this.columnsTableView.TabIndex = 1;
            this.columnsTableView.TableModel = null;
            this.columnsTableView.VisibleX = 0;
            this.columnsTableView.VisibleY = 0;
            // 
            // toolStrip4
            // 
            this.toolStrip4.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.columnColorButton,
            this.profileButton});
            this.toolStrip4.Location = new System.Drawing.Point(0, 0);
            this.toolStrip4.Name = "toolStrip4";
            this.toolStrip4.Size = new System.Drawing.Size(890, 25);
            this.toolStrip4.TabIndex = 0;
            this.toolStrip4.Text = "toolStrip4";
            // 
            // columnColorButton
            // 
            this.columnColorButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.columnColorButton.Image = ((System.Drawing.Image)(resources.GetObject("columnColorButton.Image")));
            this.columnColorButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.columnColorButton.Name = "columnColorButton";
            this.columnColorButton.Size = new System.Drawing.Size(23, 22);
            this.columnColorButton.Text = "Color";
            this.columnColorButton.Click += new System.EventHandler(this.ColumnColorButtonClick);
            // 
            // profileButton
            // 
            this.profileButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.profileButton.Image = ((System.Drawing.Image)(resources.GetObject("profileButton.Image")));
            this.profileButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.profileButton.Name = "profileButton";
            this.profileButton.Size = new System.Drawing.Size(23, 22);
            this.profileButton.Text = "Profile";
            this.profileButton.Click += new System.EventHandler(this.ProfileButtonClick);
            // 
            // ProfilePlotControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer1);
            this.Margin = new System.Windows.Forms.Padding(0);
            this.Name = "ProfilePlotControl";
            this.Size = new System.Drawing.Size(898, 716);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel1.PerformLayout();
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.toolStrip3.ResumeLayout(false);
            this.toolStrip3.PerformLayout();
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.tabPage2.ResumeLayout(false);
            this.tabPage2.PerformLayout();
            this.toolStrip2.ResumeLayout(false);
            this.toolStrip2.PerformLayout();
            this.tabPage3.ResumeLayout(false);
            this.tabPage3.PerformLayout();
            this.toolStrip5.ResumeLayout(false);
            this.toolStrip5.PerformLayout();
            this.tabPage4.ResumeLayout(false);
            this.tabPage4.PerformLayout();
            this.toolStrip4.ResumeLayout(false);
            this.toolStrip4.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
