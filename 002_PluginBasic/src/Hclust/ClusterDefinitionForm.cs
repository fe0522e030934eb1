/*
 * A dialog that turns the user's choice into one cut distance for a tree of merges. Editing either
 * box checks its radio button, so OK uses whichever mode was edited last. In number mode the
 * distance is worked out from the count; in distance mode it is parsed from the text.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using Utils.Num.Clust;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Cuts a tree into clusters, either into a number of clusters or at a distance; OK hands the
    /// cut distance to defineClusters and closes the form.
    /// </summary>
    public class ClusterDefinitionForm : Form {
        private readonly ClusterNode[] nodes;
        private readonly Action<double> defineClusters;
        private RadioButton numberRadioButton;
        private RadioButton distanceRadioButton;
        private NumericUpDown numberBox;
        private TextBox distanceBox;
        private Button cancelButton;
        private Button okButton;
        private IContainer components = null;

        public ClusterDefinitionForm(ClusterNode[] nodes, Action<double> defineClusters) {
            this.nodes = nodes;
            this.defineClusters = defineClusters;
            InitializeComponent();
            // A tree of k merges has k + 1 items, the largest number of clusters.
            numberBox.Maximum = nodes.Length + 1;
            // Ten clusters by default, fewer for a small tree: 4 merges give 5 items, so the box
            // starts at 5.
            numberBox.Value = Math.Min(10, nodes.Length + 1);
            // An empty tree has no cut distance to compute, so 0 is shown; the invariant culture
            // matches the parsing in OkButtonClick.
            distanceBox.Text = (nodes.Length > 0 ? ClusterResult.CutDistance(nodes, (int) numberBox.Value) : 0).ToString(CultureInfo.InvariantCulture);
            // Filling the distance box fired its TextChanged handler and checked the distance
            // button, so number mode is chosen again here.
            numberRadioButton.Checked = true;
        }

        private void OkButtonClick(object sender, EventArgs e) {
            double dist;
            if (numberRadioButton.Checked) {
                dist = nodes.Length > 0 ? ClusterResult.CutDistance(nodes, (int) numberBox.Value) : 0;
            } else if (!double.TryParse(distanceBox.Text, NumberStyles.Float, CultureInfo.InvariantCulture, out dist)) {
                MessageBox.Show("The distance is not a number.");
                return;
            }
            defineClusters(dist);
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            numberRadioButton = new RadioButton {AutoSize = true, Location = new Point(12, 14), Text = "Number of clusters", TabIndex = 0};
            numberBox = new NumericUpDown {Location = new Point(160, 12), Size = new Size(100, 20), Minimum = 1, TabIndex = 1};
            distanceRadioButton = new RadioButton {AutoSize = true, Location = new Point(12, 41), Text = "Distance", TabIndex = 2};
            distanceBox = new TextBox {Location = new Point(160, 39), Size = new Size(100, 20), TabIndex = 3};
            numberBox.ValueChanged += (sender, e) => numberRadioButton.Checked = true;
            distanceBox.TextChanged += (sender, e) => distanceRadioButton.Checked = true;
            cancelButton = new Button {
                DialogResult = DialogResult.Cancel, Location = new Point(12, 72), Size = new Size(75, 23), TabIndex = 4, Text = "Cancel",
                UseVisualStyleBackColor = true
            };
            okButton = new Button {
                Location = new Point(185, 72), Size = new Size(75, 23), TabIndex = 5, Text = "OK", UseVisualStyleBackColor = true
            };
            okButton.Click += OkButtonClick;
            SuspendLayout();
            Controls.AddRange(new Control[] {numberRadioButton, numberBox, distanceRadioButton, distanceBox, cancelButton, okButton});
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(272, 107);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ClusterDefinitionForm";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
