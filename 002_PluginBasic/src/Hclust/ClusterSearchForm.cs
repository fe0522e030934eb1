using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Finds the rows whose name contains a text (ignoring case), lists them in the cluster table
    /// in place of the clusters, selects them and scrolls the heat map to the first.
    /// </summary>
    public class ClusterSearchForm : Form {
        private readonly ClusterControl clusterControl;
        private TextBox searchBox;
        private Button findButton;
        private Label resultLabel;
        private IContainer components = null;

        public ClusterSearchForm(ClusterControl clusterControl) {
            this.clusterControl = clusterControl;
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
            int[] itemOrder = clusterControl.clusterResult.rowItemOrder;
            clusterControl.ClearSelection();
            int count = 0;
            int first = -1;
            for (int row = 0; row < clusterControl.MatrixData.RowCount; row++) {
                if (clusterControl.GetEntry(row).IndexOf(text, StringComparison.OrdinalIgnoreCase) < 0) {
                    continue;
                }
                // The control takes display positions, which the tree order gives.
                int position = itemOrder != null ? itemOrder[row] : row;
                clusterControl.SetSelectedIndex(position);
                if (first < 0) {
                    first = position;
                }
                count++;
            }
            if (first >= 0) {
                clusterControl.ScrollToRow(first);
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
