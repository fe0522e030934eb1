/*
 * A dialog for editing the pixel sizes of a heat map's parts and the colour of its cell borders.
 * The constructor builds the controls and then loads the starting values into them. The chosen
 * colour is kept only as the back colour of its button. The OK button sets Ok and closes the form.
 * Cancel closes it through its DialogResult and leaves Ok false.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Edits the sizes of the parts of a heat map, in pixels, and the colour of the cell borders.
    /// The values are read back through the properties once Ok is true.
    /// </summary>
    public class ClusterPropertiesForm : Form {
        private NumericUpDown rowHeaderWidthBox;
        private NumericUpDown rowNamesWidthBox;
        private NumericUpDown rowColorBarWidthBox;
        private NumericUpDown rowTreeLineWidthBox;
        private NumericUpDown columnHeaderHeightBox;
        private NumericUpDown columnNamesHeightBox;
        private NumericUpDown columnColorBarHeightBox;
        private NumericUpDown columnTreeLineWidthBox;
        private NumericUpDown cellBorderLineWidthBox;
        private Button cellBorderColorButton;
        private Button cancelButton;
        private Button okButton;
        /// <summary>
        /// Nothing is ever added to components, so it stays null and Dispose skips it.
        /// </summary>
        private IContainer components = null;

        public ClusterPropertiesForm(int rowHeaderWidth, int rowNamesWidth, int rowColorBarWidth, int rowTreeLineWidth,
            int columnHeaderHeight, int columnNamesHeight, int columnColorBarHeight, int columnTreeLineWidth, int cellBorderLineWidth,
            Color cellBorderColor) {
            // This must run before the SetValue calls, which need the boxes to exist and their
            // Maximum to be set for clamping.
            InitializeComponent();
            SetValue(rowHeaderWidthBox, rowHeaderWidth);
            SetValue(rowNamesWidthBox, rowNamesWidth);
            SetValue(rowColorBarWidthBox, rowColorBarWidth);
            SetValue(rowTreeLineWidthBox, rowTreeLineWidth);
            SetValue(columnHeaderHeightBox, columnHeaderHeight);
            SetValue(columnNamesHeightBox, columnNamesHeight);
            SetValue(columnColorBarHeightBox, columnColorBarHeight);
            SetValue(columnTreeLineWidthBox, columnTreeLineWidth);
            SetValue(cellBorderLineWidthBox, cellBorderLineWidth);
            // CellBorderColor reads this back, so the button's back colour is the only store of
            // the colour.
            cellBorderColorButton.BackColor = cellBorderColor;
        }

        /// <summary>
        /// Values past the range of the box are set to its nearest end.
        /// </summary>
        private static void SetValue(NumericUpDown box, int value) {
            // A NumericUpDown throws if Value is set outside its range, so the value is clamped
            // first. For example, 6000 in a box with maximum 5000 becomes 5000, and -3 becomes 0.
            box.Value = Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        public int RowHeaderWidth => (int) rowHeaderWidthBox.Value;
        public int RowNamesWidth => (int) rowNamesWidthBox.Value;
        public int RowColorBarWidth => (int) rowColorBarWidthBox.Value;
        public int RowTreeLineWidth => (int) rowTreeLineWidthBox.Value;
        public int ColumnHeaderHeight => (int) columnHeaderHeightBox.Value;
        public int ColumnNamesHeight => (int) columnNamesHeightBox.Value;
        public int ColumnColorBarHeight => (int) columnColorBarHeightBox.Value;
        public int ColumnTreeLineWidth => (int) columnTreeLineWidthBox.Value;
        public int CellBorderLineWidth => (int) cellBorderLineWidthBox.Value;
        public Color CellBorderColor => cellBorderColorButton.BackColor;

        /// <summary>
        /// Callers should check this before trusting the values, because the properties still
        /// return the start values after a cancel.
        /// </summary>
        public bool Ok { get; private set; }

        private void OkButtonClick(object sender, EventArgs e) {
            // Ok is set before Close, so it is already true when a modal ShowDialog returns to the
            // caller.
            Ok = true;
            Close();
        }

        private void CellBorderColorButtonClick(object sender, EventArgs e) {
            // The dialog opens on the current colour, and cancelling it leaves the button
            // unchanged.
            ColorDialog dialog = new ColorDialog {Color = cellBorderColorButton.BackColor};
            if (dialog.ShowDialog() == DialogResult.OK) {
                cellBorderColorButton.BackColor = dialog.Color;
            }
            dialog.Dispose();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// A label and a number box on the given line of the form.
        /// </summary>
        private NumericUpDown AddLine(string text, int line, int max) {
            Controls.Add(new Label {AutoSize = true, Location = new Point(12, 15 + 27 * line), Text = text});
            NumericUpDown box = new NumericUpDown {
                Location = new Point(180, 12 + 27 * line), Size = new Size(80, 20), Minimum = 0, Maximum = max, TabIndex = line
            };
            Controls.Add(box);
            return box;
        }

        private void InitializeComponent() {
            SuspendLayout();
            rowHeaderWidthBox = AddLine("Row header width", 0, 5000);
            rowNamesWidthBox = AddLine("Row names width", 1, 5000);
            rowColorBarWidthBox = AddLine("Row color bar width", 2, 1000);
            rowTreeLineWidthBox = AddLine("Row tree line width", 3, 50);
            columnHeaderHeightBox = AddLine("Column header height", 4, 5000);
            columnNamesHeightBox = AddLine("Column names height", 5, 5000);
            columnColorBarHeightBox = AddLine("Column color bar height", 6, 1000);
            columnTreeLineWidthBox = AddLine("Column tree line width", 7, 50);
            cellBorderLineWidthBox = AddLine("Cell border line width", 8, 50);
            Controls.Add(new Label {AutoSize = true, Location = new Point(12, 15 + 27 * 9), Text = "Cell border color"});
            cellBorderColorButton = new Button {Location = new Point(180, 12 + 27 * 9), Size = new Size(80, 21), TabIndex = 9};
            cellBorderColorButton.Click += CellBorderColorButtonClick;
            cancelButton = new Button {
                DialogResult = DialogResult.Cancel, Location = new Point(12, 12 + 27 * 10), Size = new Size(75, 23), TabIndex = 10,
                Text = "Cancel", UseVisualStyleBackColor = true
            };
            okButton = new Button {
                Location = new Point(185, 12 + 27 * 10), Size = new Size(75, 23), TabIndex = 11, Text = "OK", UseVisualStyleBackColor = true
            };
            okButton.Click += OkButtonClick;
            Controls.AddRange(new Control[] {cellBorderColorButton, cancelButton, okButton});
            AcceptButton = okButton;
            CancelButton = cancelButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(272, 47 + 27 * 10);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "ClusterPropertiesForm";
            Text = "Properties";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
