/*
 * Shows a cluster enrichment result in two sortable tables on tabs. The first has one row per
 * enriched category term; the second has one row per cluster member, with its string columns and
 * its matching category values. SetResult fills both tables from an EnrichmentResult and the
 * matrix, and ClearEnrichment empties them. Selecting terms selects the members whose category
 * cell contains that term, and the member selection is passed to ClusterDetailControl as a profile
 * selection. Most handlers call ClusterDetailControl with no null check, so it must be assigned
 * before the user interacts with the control.
 */
namespace PluginBasic.Hclust
{
    using BaseLib.Forms.Scroll;
    using BaseLib.Forms.Table;
    using BaseLib.Num;
    using BaseLib.Util;
    using PerseusApi.Matrix;
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Globalization;
    using System.Windows.Forms;

    public class EnrichmentPlot : UserControl
    {
        private DataTable2 enrichmentTable;
        private DataTable2 memberTable;
        private TableView enrichTableView;
        private TabControl tabControl1;
        private TabPage enrichmentTabPage;
        private TabPage membersTabPage;
        private TableView membersTableView;
        private ToolStrip toolStrip1;
        private ToolStripButton showRowEnrichmentButton;
        private ToolStripComboBox relativeEnrichmentComboBox;
        private ToolStripButton exportRowEnrichmentButton;
        private ToolStripTextBox fdrTextBox;

        /// <summary>
        /// Assigned from outside through the property, whose getter is private, so callers can set
        /// this link but not read it.
        /// </summary>
        private ClusterDetailControl clusterDetailControl;
        public ClusterDetailControl ClusterDetailControl
        {
            private get { return clusterDetailControl; }
            set { clusterDetailControl = value; }
        }
        private IContainer components = null;

        public EnrichmentPlot()
        {
            InitializeComponent();
            InitEnrichmentTable();
            // Replaces the header height of 47 that the designer code sets for the enrichment
            // table.
            enrichTableView.ColumnHeaderHeight = 22;
            // Handlers are attached only after InitializeComponent, so designer assignments such
            // as the FDR text 0.04 don't raise them while ClusterDetailControl is still unset.
            membersTableView.SelectionChanged += MembersTableViewSelectionChanged;
            enrichTableView.SelectionChanged += EnrichTableViewSelectionChanged;
            relativeEnrichmentComboBox.SelectedIndexChanged += RelativeEnrichmentComboBoxSelectedIndexChanged;
            fdrTextBox.TextChanged += FdrTextBoxTextChanged;
        }

        /// <summary>
        /// Any edit, even partial or unparsable text, only discards the current enrichment; the
        /// number itself is parsed later through Fdr.
        /// </summary>
        private void FdrTextBoxTextChanged(object sender, EventArgs e)
        {
            ClusterDetailControl.ClearEnrichment();
        }

        private void RelativeEnrichmentComboBoxSelectedIndexChanged(object sender, EventArgs e)
        {
            ClusterDetailControl.ClearEnrichment();
        }

        /// <summary>
        /// Selects every member row whose cell in the category's column holds the category name
        /// among its ';'-joined values.
        /// </summary>
        private void EnrichTableViewSelectionChanged(object sender, EventArgs e)
		{
            var selRows = enrichTableView.GetSelectedRows();
            var rowSel = new bool[membersTableView.RowCount];
            foreach (var i in selRows)
            {
                DataRow2 row = enrichmentTable.GetRow(i);
                string type = (string) row["Type"];
                string name = (string) row["Name"];
                for (int j = 0; j < rowSel.Length; j++)
                {
                    // Type names a column that InitMemberTable added for that category. Each cell
                    // holds the member's kept values joined by ';', so a cell "a;b" is selected
                    // for Name "b" but not for "ab".
                    string s = (string) memberTable.GetRow(j)[type];
                    if (Array.IndexOf(s.Split(';'), name) >= 0)
                    {
                        rowSel[j] = true;
                    }
                }
            }
            membersTableView.SetSetection(rowSel);
        }

        private void MembersTableViewSelectionChanged(object sender, EventArgs e)
        {
            // These indices come from membersTableView and address memberTable rows, which follow
            // the order of r.RowInds in SetResult.
            var selRows = membersTableView.GetSelectedRows();
            ClusterDetailControl.SetProfileSelection(selRows);
        }

        /// <summary>
        /// Puts "&lt;None&gt;" before the given names, so index 0 means no column and NameIndex
        /// maps index k to stringColumnNames[k-1]. Items are appended, so a second call adds a
        /// second set. items.Length is at least 1, so SelectedIndex is set, which raises the change
        /// handler; ClusterDetailControl must therefore be assigned before Init.
        /// </summary>
        public void Init(IList<string> stringColumnNames)
        {
            var items = ArrayUtils.Concat<string>(new[]{"<None>"}, stringColumnNames);
            relativeEnrichmentComboBox.Items.AddRange(items);
            if (items.Length > 0)
            {
                relativeEnrichmentComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Replaces the model with an empty one of nine named columns. SetResult and
        /// EnrichTableViewSelectionChanged address cells by these names, so a rename here must be
        /// matched there.
        /// </summary>
        private void InitEnrichmentTable()
        {
            enrichmentTable = new DataTable2("EnrichmentTable", "");
            enrichmentTable.AddColumn("Cluster ID", 70, ColumnType.Integer, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Type", 90, ColumnType.Text, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Name", 250, ColumnType.Text, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("P value", 80, ColumnType.Expression, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Enrichment", 80, ColumnType.Numeric, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Total", 70, ColumnType.Integer, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("In cluster", 70, ColumnType.Integer, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Cluster size", 80, ColumnType.Integer, "", System.Windows.Visibility.Visible);
            enrichmentTable.AddColumn("Ben. Ho. FDR", 90, ColumnType.Numeric, "", System.Windows.Visibility.Visible);
            enrichTableView.TableModel = enrichmentTable;
        }

        /// <summary>
        /// Columns are the matrix's string columns followed by one text column per category type.
        /// With null data the table gets no columns and allTypes is never read, which is how
        /// ClearEnrichment passes null for both.
        /// </summary>
        private void InitMemberTable(IMatrixData data, IEnumerable<string> allTypes)
        {
            memberTable = new DataTable2("MemberTable", "");
            if (data != null)
            {
                foreach (string column in data.StringColumnNames)
                {
                    memberTable.AddColumn(column, 90, ColumnType.Text, "", System.Windows.Visibility.Visible);
                }
                foreach (string type in allTypes)
                {
                    memberTable.AddColumn(type, 90, ColumnType.Text, "", System.Windows.Visibility.Visible);
                }
            }
            membersTableView.TableModel = memberTable;
        }

        public int NameIndex
        {
            get
            {
                // Gives -1 when "<None>" is chosen and -2 when nothing is selected. For example,
                // index 3 gives 2, the third name passed to Init.
                return relativeEnrichmentComboBox.SelectedIndex - 1;
            }
        }

        public void SetResult(EnrichmentResult r, IMatrixData data)
        {
            // Both models are rebuilt from scratch and both views scrolled back to the top-left
            // before rows are added.
            var allTypes = r.GetAllTypes();
            InitEnrichmentTable();
            InitMemberTable(data, allTypes);
            enrichTableView.VisibleX = 0;
            enrichTableView.VisibleY = 0;
            membersTableView.VisibleX = 0;
            membersTableView.VisibleY = 0;
            for (int i = 0; i < r.Count; i++)
            {
                DataRow2 row = enrichmentTable.NewRow();
                row["Cluster ID"] = r.GetClusterIdAt(i);
                row["Type"] = r.GetTypeAt(i);
                row["Name"] = r.GetNameAt(i);
                // P value, enrichment and FDR are rounded to 5 significant digits for display
                // only.
                row["P value"] = NumUtils.RoundSignificantDigits(r.GetPvalueAt(i), 5);
                row["Enrichment"] = NumUtils.RoundSignificantDigits(r.GetEnrichmentFactorAt(i), 5);
                row["Total"] = r.GetTotalCountAt(i);
                row["In cluster"] = r.GetInClusterCountAt(i);
                row["Cluster size"] = r.GetClusterSizeAt(i);
                row["Ben. Ho. FDR"] = NumUtils.RoundSignificantDigits(r.GetBhAt(i), 5);
                enrichmentTable.AddRow(row);
            }

            // Member rows are built only when data is given, one per matrix row index in
            // r.RowInds.
            if (data != null)
            {
                List<string> stringColumnNames = data.StringColumnNames;

                foreach (var i in r.RowInds)
                {
                    DataRow2 row = memberTable.NewRow();

                    for (int j = 0; j < stringColumnNames.Count; j++)
                    {
                        // Relies on StringColumns having the same order as StringColumnNames,
                        // which also fixed the column order in InitMemberTable.
                        row[stringColumnNames[j]] = data.StringColumns[j][i];
                    }

                    foreach (var catName in allTypes)
                    {
                        // Array.BinarySearch below finds values correctly only if GetAllValues
                        // returns them sorted by the default string comparer.
                        string[] catValues = r.GetAllValues(catName);
                        // IndexOf gives -1 when catName is not one of the matrix's category
                        // columns.
                        string[] entryValues = data.GetCategoryColumnEntryAt(data.CategoryColumnNames.IndexOf(catName), i);
                        var s = new List<string>();
                        foreach (var v in entryValues)
                            if (Array.BinarySearch(catValues, v) >= 0)
                                s.Add(v);
                        // Only the row's values that the result lists for this category are kept,
                        // joined with ';' in the format EnrichTableViewSelectionChanged splits.
                        row[catName] = StringUtils.Concat(";", s.ToArray());
                    }
                    memberTable.AddRow(row);
                }
            }
            // Passing true repaints child controls too, so both table views show the new models.
            Invalidate(true);
        }

        public bool ShowEnrichment
        {
            get { return showRowEnrichmentButton.Checked; }
        }

        /// <summary>
        /// Only switching the toggle on triggers an update: it calls ClusterDetailControl's
        /// selection handler with null arguments so it recomputes for its current cluster
        /// selection. Switching it off does nothing here.
        /// </summary>
        private void ShowRowEnrichmentButtonClick(object sender, EventArgs e)
		{
			if (showRowEnrichmentButton.Checked)
			{
				ClusterDetailControl.ClusterDataGridViewSelectionChanged(null, null);
			}
		}

		private void ExportRowEnrichmentButtonClick(object sender, EventArgs e)
		{
            SaveFileDialog saveFileDialog = new SaveFileDialog
            {
                Filter = "Tab separated file (*.txt)|*.txt"
            };
            // The file is written by ClusterDetailControl.SaveEnrichmentFile, and only when the
            // user confirms with OK.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
			{
				ClusterDetailControl.SaveEnrichmentFile(saveFileDialog.FileName);
			}
			saveFileDialog.Dispose();
		}

        public double Fdr
        {
            // Parsed with the invariant culture, as the box's default 0.04 is written; empty or
            // non-numeric text throws FormatException.
            get { return Double.Parse(fdrTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture); }
        }

        public void ClearEnrichment()
        {
            // The enrichment model is replaced and the member model rebuilt with no columns,
            // because data is null.
            InitEnrichmentTable();
            InitMemberTable(null, null);
        }

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// components holds only designer-created components; base.Dispose disposes the child
			// controls in Controls.
			if( disposing && (components != null) )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

        #region Component Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            var resources = new System.ComponentModel.ComponentResourceManager(typeof(EnrichmentPlot));
            this.enrichTableView = new BaseLib.Forms.Table.TableView();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.enrichmentTabPage = new System.Windows.Forms.TabPage();
            this.membersTabPage = new System.Windows.Forms.TabPage();
            this.membersTableView = new BaseLib.Forms.Table.TableView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.showRowEnrichmentButton = new System.Windows.Forms.ToolStripButton();
            this.relativeEnrichmentComboBox = new System.Windows.Forms.ToolStripComboBox();
            this.exportRowEnrichmentButton = new System.Windows.Forms.ToolStripButton();
            this.fdrTextBox = new System.Windows.Forms.ToolStripTextBox();
            this.tabControl1.SuspendLayout();
            this.enrichmentTabPage.SuspendLayout();
            this.membersTabPage.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // enrichTableView
            // 
            this.enrichTableView.ColumnHeaderHeight = 47;
            this.enrichTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.enrichTableView.HasHelp = true;
            this.enrichTableView.Location = new System.Drawing.Point(3, 3);
            this.enrichTableView.Margin = new System.Windows.Forms.Padding(0);
            this.enrichTableView.MultiSelect = true;
            this.enrichTableView.Name = "enrichTableView";
            this.enrichTableView.RowHeaderWidth = 70;
            this.enrichTableView.Size = new System.Drawing.Size(597, 372);
            this.enrichTableView.Sortable = true;
            this.enrichTableView.TabIndex = 0;
            this.enrichTableView.TableModel = null;
            this.enrichTableView.VisibleX = 0;
            this.enrichTableView.VisibleY = 0;
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.enrichmentTabPage);
            this.tabControl1.Controls.Add(this.membersTabPage);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 25);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(611, 404);
            this.tabControl1.TabIndex = 1;
            // 
            // enrichmentTabPage
            // 
            this.enrichmentTabPage.Controls.Add(this.enrichTableView);
            this.enrichmentTabPage.Location = new System.Drawing.Point(4, 22);
            this.enrichmentTabPage.Name = "enrichmentTabPage";
            this.enrichmentTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.enrichmentTabPage.Size = new System.Drawing.Size(603, 378);
            this.enrichmentTabPage.TabIndex = 0;
            this.enrichmentTabPage.Text = "Enrichment";
            this.enrichmentTabPage.UseVisualStyleBackColor = true;
            // 
            // membersTabPage
            // 
            this.membersTabPage.Controls.Add(this.membersTableView);
            this.membersTabPage.Location = new System.Drawing.Point(4, 22);
            this.membersTabPage.Name = "membersTabPage";
            this.membersTabPage.Padding = new System.Windows.Forms.Padding(3);
            this.membersTabPage.Size = new System.Drawing.Size(603, 378);
            this.membersTabPage.TabIndex = 1;
            this.membersTabPage.Text = "Members";
            this.membersTabPage.UseVisualStyleBackColor = true;
            // 
            // membersTableView
            // 
            this.membersTableView.ColumnHeaderHeight = 26;
            this.membersTableView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.membersTableView.HasHelp = true;
            this.membersTableView.Location = new System.Drawing.Point(3, 3);
            this.membersTableView.MultiSelect = true;
            this.membersTableView.Name = "membersTableView";
            this.membersTableView.RowHeaderWidth = 70;
            this.membersTableView.Size = new System.Drawing.Size(597, 372);
            this.membersTableView.Sortable = true;
            this.membersTableView.TabIndex = 0;
            this.membersTableView.TableModel = null;
            this.membersTableView.VisibleX = 0;
            this.membersTableView.VisibleY = 0;
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.showRowEnrichmentButton,
            this.relativeEnrichmentComboBox,
            this.exportRowEnrichmentButton,
            this.fdrTextBox});
            this.toolStrip1.Location = new System.Drawing.Point(0, 0);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(611, 25);
            this.toolStrip1.TabIndex = 2;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // showRowEnrichmentButton
            // 
            this.showRowEnrichmentButton.CheckOnClick = true;
            this.showRowEnrichmentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.showRowEnrichmentButton.Image = ((System.Drawing.Image)(resources.GetObject("showRowEnrichmentButton.Image")));
            this.showRowEnrichmentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.showRowEnrichmentButton.Name = "showRowEnrichmentButton";
            this.showRowEnrichmentButton.Size = new System.Drawing.Size(23, 22);
            this.showRowEnrichmentButton.Text = "Show enrichment";
            this.showRowEnrichmentButton.Click += new System.EventHandler(this.ShowRowEnrichmentButtonClick);
            // 
            // relativeEnrichmentComboBox
            // 
            this.relativeEnrichmentComboBox.Name = "relativeEnrichmentComboBox";
            this.relativeEnrichmentComboBox.Size = new System.Drawing.Size(121, 25);
            this.relativeEnrichmentComboBox.ToolTipText = "Relative enrichment";
            // 
            // exportRowEnrichmentButton
            // 
            this.exportRowEnrichmentButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.exportRowEnrichmentButton.Image = ((System.Drawing.Image)(resources.GetObject("exportRowEnrichmentButton.Image")));
            this.exportRowEnrichmentButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.exportRowEnrichmentButton.Name = "exportRowEnrichmentButton";
            this.exportRowEnrichmentButton.Size = new System.Drawing.Size(23, 22);
            this.exportRowEnrichmentButton.Text = "Export enrichment";
            this.exportRowEnrichmentButton.Click += new System.EventHandler(this.ExportRowEnrichmentButtonClick);
            // 
            // fdrTextBox
            // 
            this.fdrTextBox.Name = "fdrTextBox";
            this.fdrTextBox.Size = new System.Drawing.Size(50, 25);
            this.fdrTextBox.Text = "0.04";
            this.fdrTextBox.ToolTipText = "FDR";
            // 
            // EnrichmentPlot
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.toolStrip1);
            this.Name = "EnrichmentPlot";
            this.Size = new System.Drawing.Size(611, 429);
            this.tabControl1.ResumeLayout(false);
            this.enrichmentTabPage.ResumeLayout(false);
            this.membersTabPage.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
    }
}
