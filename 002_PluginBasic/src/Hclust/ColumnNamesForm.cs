/*
 * Dialog for choosing which string column names the matrix columns, an optional second name
 * column, a category column for a colour bar, and whether each name is cut at its first ';'. Every
 * choice list gets a leading "<None>" entry, so the caller's index -1 maps to entry 0 and the
 * Selected* properties subtract 1 again. After the dialog closes, the caller reads Ok and the
 * properties.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using PluginBasic.Properties;

namespace PluginBasic.Hclust {
    public class ColumnNamesForm : Form {
        private ComboBox namesComboBox;
        private Button cancelButton;
        private Button okButton;
        private Label namesLabel;
        private ComboBox colorBarComboBox;
        private Label colorBarLabel;
        private ComboBox namesCompleteComboBox;
        private Button legendButton;
        private ComboBox names2CompleteComboBox;
        private Label names2Label;
        private ComboBox names2ComboBox;
        private IContainer components = null;

        /// <summary>
        /// Each selected index must lie between -1 and the number of entries minus 1, or setting
        /// SelectedIndex throws.
        /// </summary>
        public ColumnNamesForm(string[] names, int selectedIndexNames, int selectedIndexNames2, IEnumerable<string> categoryNames, int selectedIndexCategory, bool cutNames, bool cutNames2) {
            InitializeComponent();
            namesComboBox.Items.Add("<None>");
            namesComboBox.Items.AddRange(names);
            namesComboBox.SelectedIndex = selectedIndexNames + 1;
            names2ComboBox.Items.Add("<None>");
            names2ComboBox.Items.AddRange(names);
            names2ComboBox.SelectedIndex = selectedIndexNames2 + 1;
            colorBarComboBox.Items.Add("<None>");
            colorBarComboBox.Items.AddRange(categoryNames.ToArray());
            colorBarComboBox.SelectedIndex = selectedIndexCategory + 1;
            namesCompleteComboBox.SelectedIndex = cutNames ? 1 : 0;
            names2CompleteComboBox.SelectedIndex = cutNames2 ? 1 : 0;
            legendButton.Visible = false;
        }

        /// <summary>
        /// Entry 1 of this list is "Up to first ';'"; entry 0 keeps the complete name.
        /// </summary>
        public bool CutNames => namesCompleteComboBox.SelectedIndex == 1;

        public bool CutNames2 => names2CompleteComboBox.SelectedIndex == 1;

        public int SelectedIndexName => namesComboBox.SelectedIndex - 1;

        /// <summary>
        /// Set only by the OK button, so closing any other way leaves it false.
        /// </summary>
        public bool Ok { get; private set; }

        public int SelectedIndexCategory => colorBarComboBox.SelectedIndex - 1;

        private void OkButtonClick(object sender, EventArgs e) {
            Ok = true;
            Close();
        }

        public int SelectedIndexName2 => names2ComboBox.SelectedIndex - 1;

        private void LegendButtonClick(object sender, EventArgs e) {
        }

        /// <summary>
        /// Releases the designer's component container along with the form.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds and places the controls. AcceptButton and CancelButton tie Enter to OK and Escape
        /// to Cancel, and the cut-name lists get their two fixed entries here.
        /// </summary>
        private void InitializeComponent() {
            namesComboBox = new ComboBox();
            cancelButton = new Button();
            okButton = new Button();
            namesLabel = new Label();
            colorBarComboBox = new ComboBox();
            colorBarLabel = new Label();
            namesCompleteComboBox = new ComboBox();
            legendButton = new Button();
            names2CompleteComboBox = new ComboBox();
            names2Label = new Label();
            names2ComboBox = new ComboBox();
            SuspendLayout();
            // 
            // namesComboBox
            // 
            namesComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            namesComboBox.FormattingEnabled = true;
            namesComboBox.Location = new Point(123, 12);
            namesComboBox.Name = "namesComboBox";
            namesComboBox.Size = new Size(177, 21);
            namesComboBox.TabIndex = 0;
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(12, 94);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 1;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(367, 94);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 2;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButtonClick;
            // 
            // namesLabel
            // 
            namesLabel.AutoSize = true;
            namesLabel.Location = new Point(12, 15);
            namesLabel.Name = "namesLabel";
            namesLabel.Size = new Size(76, 13);
            namesLabel.TabIndex = 4;
            namesLabel.Text = "Column names";
            // 
            // colorBarComboBox
            // 
            colorBarComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            colorBarComboBox.FormattingEnabled = true;
            colorBarComboBox.Location = new Point(123, 66);
            colorBarComboBox.Name = "colorBarComboBox";
            colorBarComboBox.Size = new Size(177, 21);
            colorBarComboBox.TabIndex = 6;
            // 
            // colorBarLabel
            // 
            colorBarLabel.AutoSize = true;
            colorBarLabel.Location = new Point(12, 69);
            colorBarLabel.Name = "colorBarLabel";
            colorBarLabel.Size = new Size(86, 13);
            colorBarLabel.TabIndex = 7;
            colorBarLabel.Text = "Column color bar";
            // 
            // namesCompleteComboBox
            // 
            namesCompleteComboBox.FormattingEnabled = true;
            namesCompleteComboBox.Items.AddRange(new object[] { "Complete", "Up to first ';'" });
            namesCompleteComboBox.Location = new Point(306, 12);
            namesCompleteComboBox.Name = "namesCompleteComboBox";
            namesCompleteComboBox.Size = new Size(136, 21);
            namesCompleteComboBox.TabIndex = 10;
            // 
            // legendButton
            // 
            legendButton.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            legendButton.DialogResult = DialogResult.Cancel;
            legendButton.Location = new Point(305, 65);
            legendButton.Name = "legendButton";
            legendButton.Size = new Size(136, 21);
            legendButton.TabIndex = 13;
            legendButton.Text = "Legend";
            legendButton.UseVisualStyleBackColor = true;
            legendButton.Click += LegendButtonClick;
            // 
            // names2CompleteComboBox
            // 
            names2CompleteComboBox.FormattingEnabled = true;
            names2CompleteComboBox.Items.AddRange(new object[] { "Complete", "Up to first ';'" });
            names2CompleteComboBox.Location = new Point(306, 39);
            names2CompleteComboBox.Name = "names2CompleteComboBox";
            names2CompleteComboBox.Size = new Size(136, 21);
            names2CompleteComboBox.TabIndex = 16;
            // 
            // names2Label
            // 
            names2Label.AutoSize = true;
            names2Label.Location = new Point(12, 42);
            names2Label.Name = "names2Label";
            names2Label.Size = new Size(105, 13);
            names2Label.TabIndex = 15;
            names2Label.Text = "Addtl. column names";
            // 
            // names2ComboBox
            // 
            names2ComboBox.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            names2ComboBox.FormattingEnabled = true;
            names2ComboBox.Location = new Point(123, 39);
            names2ComboBox.Name = "names2ComboBox";
            names2ComboBox.Size = new Size(177, 21);
            names2ComboBox.TabIndex = 14;
            // 
            // ColumnNamesForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(453, 126);
            Controls.Add(names2CompleteComboBox);
            Controls.Add(names2Label);
            Controls.Add(names2ComboBox);
            Controls.Add(legendButton);
            Controls.Add(namesCompleteComboBox);
            Controls.Add(colorBarLabel);
            Controls.Add(colorBarComboBox);
            Controls.Add(namesLabel);
            Controls.Add(okButton);
            Controls.Add(cancelButton);
            Controls.Add(namesComboBox);
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ColumnNamesForm";
            Text = "Column names";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
