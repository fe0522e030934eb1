/*
 * Shows one cluster's enrichment terms and its member rows in two tabbed tables, under a toolbar
 * for switching enrichment on, choosing a relative-enrichment column, exporting, and entering an
 * FDR. SetResult rebuilds both tables from an EnrichmentResult and the matrix data. It writes one
 * row per term and one row per index in RowInds, holding the string columns and, for each category
 * type, only the values that appear in the result, joined with ';'. Selecting terms selects the
 * members whose joined cell holds the term's name, and selecting members passes their positions to
 * the owner's profile view. Editing the FDR or changing the combo clears the shown enrichment
 * through the owner, so ClusterDetailControl must be set first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using BaseLib.Forms.Scroll;
using BaseLib.Forms.Table;
using BaseLib.Num;
using BaseLib.Util;
using PerseusApi.Matrix;
using PluginBasic.Hclust;

namespace PluginBasic.Biclust {
    public class BiclusterEnrichmentPlot : UserControl {
        /// <summary>
        /// Replaced by each InitEnrichmentTable call rather than cleared.
        /// </summary>
        private DataTable2 enrichmentTable;
        /// <summary>
        /// Built by InitMemberTable: string columns first, then one column per enrichment type.
        /// </summary>
        private DataTable2 memberTable;
        private IContainer components = null;
        private TableView enrichTableView;
        private TabControl tabControl1;
        private TabPage enrichmentTabPage;
        private TabPage membersTabPage;
        private TableView membersTableView;
        private ToolStrip toolStrip1;
        private ToolStripButton showRowEnrichmentButton;
        private ToolStripComboBox relativeEnrichmentComboBox;
        private ToolStripButton exportRowEnrichmentButton;
        private BiclusterDetailControl clusterDetailControl;
        private ToolStripTextBox fdrTextBox;
        /// <summary>
        /// Set by BiclusterDetailControl's constructor. Every handler except term selection
        /// dereferences it.
        /// </summary>
        public BiclusterDetailControl ClusterDetailControl {
            private get{
                return clusterDetailControl;
            }
            set {
                clusterDetailControl = value;
            }
        }

        /// <summary>
        /// InitializeComponent sets the FDR text before TextChanged is subscribed here, so building
        /// the control does not call ClearEnrichment while ClusterDetailControl is still null.
        /// </summary>
        public BiclusterEnrichmentPlot() {
            InitializeComponent();
            InitEnrichmentTable();
            enrichTableView.ColumnHeaderHeight = 22;
            membersTableView.SelectionChanged += MembersTableViewSelectionChanged;
            enrichTableView.SelectionChanged += EnrichTableViewSelectionChanged;
            relativeEnrichmentComboBox.SelectedIndexChanged += RelativeEnrichmentComboBoxSelectedIndexChanged;
            fdrTextBox.TextChanged += FdrTextBoxTextChanged;
        }

        /// <summary>
        /// Fires on every keystroke, so each edit drops the shown enrichment until the next cluster
        /// selection or a click on the show button.
        /// </summary>
        private void FdrTextBoxTextChanged(object sender, EventArgs e) {
            ClusterDetailControl.ClearEnrichment();
        }

        /// <summary>
        /// Also fires for the first item that Init selects, so Init needs the owner link and its
        /// cluster control in place.
        /// </summary>
        private void RelativeEnrichmentComboBoxSelectedIndexChanged(object sender, EventArgs e) {
            ClusterDetailControl.ClearEnrichment();
        }

        /// <summary>
        /// Builds one flag per member row. A member is flagged when, for any selected term, its
        /// cell in the column named by that term's Type holds the term's Name. For example, a term
        /// with Type "T" and Name "a" flags a member whose T cell is "a;b" but not one whose cell
        /// is "ab".
        /// </summary>
        private void EnrichTableViewSelectionChanged(object sender, EventArgs e) {
            int[] sel = enrichTableView.GetSelectedRows();
            bool[] isSelected = new bool[membersTableView.RowCount];
            foreach(int i in sel) {
                DataRow2 drow = enrichmentTable.GetRow(i);
                string type = (string)drow["Type"];
                string name = (string)drow["Name"];
                for (int j = 0; j < isSelected.Length; j++) {
                    // Depends on SetResult having created a member column named after each type
                    // from GetAllTypes.
                    string val = (string)memberTable.GetRow(j)[type];
                    // The ';'-joined cell is split, so a term matches only a member value equal to
                    // its name.
                    if (Array.IndexOf(val.Split(';'), name) >= 0) {
                        isSelected[j] = true;
                    }
                }
            }
            // With no term selected, every flag is false.
            membersTableView.SetSetection(isSelected);
        }

        private void MembersTableViewSelectionChanged(object sender, EventArgs e) {
            int[] sel = membersTableView.GetSelectedRows();
            // Positions are passed on unchanged to the profile view through the owner.
            ClusterDetailControl.SetProfileSelection(sel);
        }

        public void Init(IList<string> stringColumnNames) {
            // "<None>" goes first, so combo position p stands for string column p - 1, which
            // NameIndex reports. Items are appended, not replaced.
            string[] lines = ArrayUtils.Concat(new[]{"<None>"}, stringColumnNames);
            relativeEnrichmentComboBox.Items.AddRange(lines);
            if (lines.Length > 0) {
                relativeEnrichmentComboBox.SelectedIndex = 0;
            }
        }

        /// <summary>
        /// Nine columns whose names are the keys that SetResult writes and the term-selection
        /// handler reads.
        /// </summary>
        private void InitEnrichmentTable() {
            enrichmentTable = new DataTable2("EnrichmentTable", "");
            enrichmentTable.AddColumn("Cluster ID", 70, ColumnType.Number, "");
            enrichmentTable.AddColumn("Type", 90, ColumnType.Text, "");
            enrichmentTable.AddColumn("Name", 250, ColumnType.Text, "");
            enrichmentTable.AddColumn("P value", 80, ColumnType.Numeric, "");
            enrichmentTable.AddColumn("Enrichment", 80, ColumnType.Enrichment, "");
            enrichmentTable.AddColumn("Total", 70, ColumnType.Number, "");
            enrichmentTable.AddColumn("In cluster", 70, ColumnType.Number, "");
            enrichmentTable.AddColumn("Cluster size", 80, ColumnType.Number, "");
            enrichmentTable.AddColumn("Ben. Ho. FDR", 90, ColumnType.Enrichment, "");
            enrichTableView.TableModel = enrichmentTable;
        }

        /// <summary>
        /// With null data the table has no columns and allTypes is not read, which lets
        /// ClearEnrichment pass two nulls.
        /// </summary>
        private void InitMemberTable(IMatrixData data, IEnumerable<string> allTypes) {
            memberTable = new DataTable2("MemberTable", "");
            if (data != null) {
                foreach (string s in data.StringColumnNames) {
                    memberTable.AddColumn(s, 90, ColumnType.Text, "");
                }
                foreach (string s in allTypes) {
                    memberTable.AddColumn(s, 90, ColumnType.Text, "");
                }
            }
            membersTableView.TableModel = memberTable;
        }

        /// <summary>
        /// -1 for "&lt;None&gt;" and 0 or more for a string column. It is -2 when nothing is
        /// selected, since SelectedIndex is then -1.
        /// </summary>
        public int NameIndex {
            get {
                return relativeEnrichmentComboBox.SelectedIndex - 1;
            }
        }

        /// <summary>
        /// Rebuilds from scratch: both tables are replaced and both views scroll back to the
        /// top-left, so nothing from the previous result remains.
        /// </summary>
        public void SetResult(EnrichmentResult r, IMatrixData data) {
            string[] allTypes = r.GetAllTypes();
            InitEnrichmentTable();
            InitMemberTable(data, allTypes);
            enrichTableView.VisibleX = 0;
            enrichTableView.VisibleY = 0;
            membersTableView.VisibleX = 0;
            membersTableView.VisibleY = 0;
            for (int i = 0; i < r.Count; i++) {
                DataRow2 row = enrichmentTable.NewRow();
                row["Cluster ID"] = r.GetClusterIdAt(i);
                row["Type"] = r.GetTypeAt(i);
                row["Name"] = r.GetNameAt(i);
                // Rounded to five significant digits, so for example 0.000123456789 is shown as
                // 0.00012346.
                row["P value"] = NumUtils.RoundSignificantDigits(r.GetPvalueAt(i), 5);
                row["Enrichment"] = NumUtils.RoundSignificantDigits(r.GetEnrichmentFactorAt(i), 5);
                row["Total"] = r.GetTotalCountAt(i);
                row["In cluster"] = r.GetInClusterCountAt(i);
                row["Cluster size"] = r.GetClusterSizeAt(i);
                row["Ben. Ho. FDR"] = NumUtils.RoundSignificantDigits(r.GetBhAt(i), 5);
                enrichmentTable.AddRow(row);
            }
            if (data != null) {
                List<string> names = data.StringColumnNames;
                // Each i is a row index into data, and member rows follow RowInds order.
                foreach (int i in r.RowInds) {
                    DataRow2 row = memberTable.NewRow();
                    for (int ci = 0; ci < names.Count; ci++) {
                        row[names[ci]] = data.StringColumns[ci][i];
                    }
                    foreach (string type in allTypes) {
                        string[] allValues = r.GetAllValues(type);
                        // The category column is found by the type's name in CategoryColumnNames.
                        string[] values = data.GetCategoryColumnEntryAt(data.CategoryColumnNames.IndexOf(type), i);
                        List<string> vals = new List<string>();
                        foreach (string v in values) {
                            // Keeps only values listed in the result for this type.
                            // Array.BinarySearch needs allValues sorted by the default string
                            // comparer, or present values can be missed.
                            if (Array.BinarySearch(allValues, v) >= 0) {
                                vals.Add(v);
                            }
                        }
                        // Joined with ';', the separator that EnrichTableViewSelectionChanged
                        // splits on.
                        row[type] = StringUtils.Concat(";", vals.ToArray());
                    }
                    memberTable.AddRow(row);
                }
            }
            Invalidate(true);
        }

        public bool ShowEnrichment {
            get {
                return showRowEnrichmentButton.Checked;
            }
        }

        /// <summary>
        /// CheckOnClick has already toggled Checked when Click fires, so this runs only when the
        /// button has just been turned on. Turning it off leaves the shown result in place until
        /// the next selection change.
        /// </summary>
        private void ShowRowEnrichmentButtonClick(object sender, EventArgs e) {
            if (!showRowEnrichmentButton.Checked) {
                return;
            }
            // Reruns the owner's selection handler so the current single selection gets its
            // enrichment computed.
            ClusterDetailControl.ClusterDataGridViewSelectionChanged(null, null);
        }

        /// <summary>
        /// The chosen path goes to the owner, which forwards it to the cluster control; cancelling
        /// the dialog writes nothing.
        /// </summary>
        private void ExportRowEnrichmentButtonClick(object sender, EventArgs e) {
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = "Tab separated file (*.txt)|*.txt";
            if (dialog.ShowDialog() == DialogResult.OK) {
                ClusterDetailControl.SaveEnrichmentFile(dialog.FileName);
            }
            dialog.Dispose();
        }

        public double Fdr {
            get {
                // Parsed with the invariant culture on every read, as the box's default 0.04 is
                // written. Throws FormatException for text that isn't a number, such as an empty
                // box.
                return double.Parse(fdrTextBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture);
            }
        }

        /// <summary>
        /// Empties both tables but leaves the toolbar settings as they are.
        /// </summary>
        public void ClearEnrichment() {
            InitEnrichmentTable();
            InitMemberTable(null, null);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(EnrichmentPlot));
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
