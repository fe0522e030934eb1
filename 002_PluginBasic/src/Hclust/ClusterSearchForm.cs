using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Finds the rows whose name contains a text (ignoring case), lists them in the cluster table
    /// in place of the clusters, selects them and scrolls the heat map to the first. The
    /// biclustering view finds its rows the same way, through BiclusterSearchForm.
    /// </summary>
    public class ClusterSearchForm : Form {
        private readonly Func<int[]> getRowItemOrder;
        private readonly Func<int> getRowCount;
        private readonly Func<int, string> getEntry;
        private readonly Action clearSelection;
        private readonly Action<int> setSelectedIndex;
        private readonly Action<int> scrollToRow;
        private TextBox searchBox;
        private Button findButton;
        private Label resultLabel;
        private IContainer components = null;

        public ClusterSearchForm(ClusterControl clusterControl) : this(() => clusterControl.clusterResult.rowItemOrder,
            () => clusterControl.MatrixData.RowCount, clusterControl.GetEntry, clusterControl.ClearSelection,
            clusterControl.SetSelectedIndex, clusterControl.ScrollToRow) { }

        /// <summary>
        /// The view's rows in display order, their count and names, and how the view clears, adds
        /// to and scrolls to its selection.
        /// </summary>
        protected ClusterSearchForm(Func<int[]> getRowItemOrder, Func<int> getRowCount, Func<int, string> getEntry,
            Action clearSelection, Action<int> setSelectedIndex, Action<int> scrollToRow) {
            this.getRowItemOrder = getRowItemOrder;
            this.getRowCount = getRowCount;
            this.getEntry = getEntry;
            this.clearSelection = clearSelection;
            this.setSelectedIndex = setSelectedIndex;
            this.scrollToRow = scrollToRow;
            InitializeComponent();
            // Closing only hides the form, so that it keeps its text and can be shown again.
            FormClosing += (sender, e) => {
                if (e.CloseReason == CloseReason.UserClosing) {
                    e.Cancel = true;
                    Hide();
                }
            };
        }

        private void FindButtonClick(object sender, EventArgs e) {
            string text = searchBox.Text.Trim();
            if (text.Length == 0) {
                return;
            }
            int[] itemOrder = getRowItemOrder();
            clearSelection();
            int count = 0;
            int first = -1;
            for (int row = 0; row < getRowCount(); row++) {
                if (getEntry(row).IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0) {
                    continue;
                }
                // The control takes display positions, which the row order gives.
                int position = itemOrder != null ? itemOrder[row] : row;
                setSelectedIndex(position);
                if (first < 0) {
                    first = position;
                }
                count++;
            }
            if (first >= 0) {
                scrollToRow(first);
            }
            resultLabel.Text = count + (count == 1 ? " row found." : " rows found.");
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            searchBox = new TextBox {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, Location = new Point(12, 12), Size = new Size(200, 20),
                TabIndex = 0
            };
            findButton = new Button {
                Anchor = AnchorStyles.Top | AnchorStyles.Right, Location = new Point(218, 10), Size = new Size(75, 23), TabIndex = 1,
                Text = "Find", UseVisualStyleBackColor = true
            };
            findButton.Click += FindButtonClick;
            resultLabel = new Label {AutoSize = true, Location = new Point(12, 40)};
            SuspendLayout();
            Controls.AddRange(new Control[] {searchBox, findButton, resultLabel});
            AcceptButton = findButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(305, 62);
            FormBorderStyle = FormBorderStyle.SizableToolWindow;
            Name = "ClusterSearchForm";
            Text = "Find rows";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
