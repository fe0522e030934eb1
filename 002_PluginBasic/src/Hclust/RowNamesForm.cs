/*
 * Shows a dialog of drop-down lists laid out by small helper factories. The constructor puts
 * "<None>" first in each name list and then selects the caller's indices shifted up by one. The
 * properties shift the selections back down by one and read the cut choice from the second item.
 * The constructor must call InitializeComponent first, because the boxes it fills do not exist
 * until then.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace PluginBasic.Hclust {
    /// <summary>
    /// Chooses the columns that name the rows of a heat map: a name, a second name and a
    /// description, each complete or cut at the first ';', and the category column of the row
    /// colour bar. Like ColumnNamesForm, every list starts with "&lt;None&gt;", so caller indices
    /// are shifted by one and -1 selects "&lt;None&gt;".
    /// </summary>
    public class RowNamesForm : Form {
        private ComboBox namesComboBox;
        private ComboBox names2ComboBox;
        private ComboBox descComboBox;
        private ComboBox colorBarComboBox;
        private ComboBox namesCompleteComboBox;
        private ComboBox names2CompleteComboBox;
        private ComboBox descCompleteComboBox;
        private Label namesLabel;
        private Label names2Label;
        private Label descLabel;
        private Label colorBarLabel;
        private Button cancelButton;
        private Button okButton;
        private IContainer components = null;

        public RowNamesForm(string[] names, int selectedIndexNames, int selectedIndexNames2, int selectedIndexDesc,
            IEnumerable<string> categoryNames, int selectedIndexCategory, bool cutNames, bool cutNames2, bool cutDesc) {
            InitializeComponent();
            // All three name boxes get the same list, so one index means the same column in each.
            foreach (ComboBox box in new[] {namesComboBox, names2ComboBox, descComboBox}) {
                box.Items.Add("<None>");
                box.Items.AddRange(names);
            }
            // A caller index of -1 lands on "<None>" at item 0, and index 2 lands on names[2] at
            // item 3. Any index outside -1 to names.Length - 1 is rejected by SelectedIndex.
            namesComboBox.SelectedIndex = selectedIndexNames + 1;
            names2ComboBox.SelectedIndex = selectedIndexNames2 + 1;
            descComboBox.SelectedIndex = selectedIndexDesc + 1;
            colorBarComboBox.Items.Add("<None>");
            // categoryNames is enumerated once, here.
            colorBarComboBox.Items.AddRange(categoryNames.ToArray());
            colorBarComboBox.SelectedIndex = selectedIndexCategory + 1;
            // Item 1 is "Up to first ';'", as added by CompleteComboBox, so true selects cutting.
            namesCompleteComboBox.SelectedIndex = cutNames ? 1 : 0;
            names2CompleteComboBox.SelectedIndex = cutNames2 ? 1 : 0;
            descCompleteComboBox.SelectedIndex = cutDesc ? 1 : 0;
        }

        public bool CutNames => namesCompleteComboBox.SelectedIndex == 1;

        public bool CutNames2 => names2CompleteComboBox.SelectedIndex == 1;

        public bool CutDescriptions => descCompleteComboBox.SelectedIndex == 1;

        /// <summary>
        /// "&lt;None&gt;" at item 0 reads back as -1.
        /// </summary>
        public int SelectedIndexName => namesComboBox.SelectedIndex - 1;

        public int SelectedIndexName2 => names2ComboBox.SelectedIndex - 1;

        public int SelectedIndexDesc => descComboBox.SelectedIndex - 1;

        public int SelectedIndexCategory => colorBarComboBox.SelectedIndex - 1;

        /// <summary>
        /// Ok stays false unless the OK button was clicked, so Cancel, Escape or closing the window
        /// all read as not confirmed.
        /// </summary>
        public bool Ok { get; private set; }

        private void OkButtonClick(object sender, EventArgs e) {
            // Ok is set before Close, so a caller reading it after ShowDialog sees true.
            Ok = true;
            Close();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && components != null) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// DropDownList limits the choice to the listed items, so SelectedIndex always points into
        /// the list.
        /// </summary>
        private static ComboBox NameComboBox(string name, int y, int tabIndex) {
            return new ComboBox {
                Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right, FormattingEnabled = true, Location = new Point(123, y),
                Name = name, Size = new Size(177, 21), TabIndex = tabIndex, DropDownStyle = ComboBoxStyle.DropDownList
            };
        }

        /// <summary>
        /// The order of the two items defines the Cut properties: index 1 means cut at the first
        /// ';'.
        /// </summary>
        private static ComboBox CompleteComboBox(string name, int y, int tabIndex) {
            ComboBox box = new ComboBox {
                Anchor = AnchorStyles.Top | AnchorStyles.Right, FormattingEnabled = true, Location = new Point(306, y), Name = name,
                Size = new Size(136, 21), TabIndex = tabIndex, DropDownStyle = ComboBoxStyle.DropDownList
            };
            box.Items.AddRange(new object[] {"Complete", "Up to first ';'"});
            return box;
        }

        /// <summary>
        /// The +3 offset lines the label text up with a box placed at the same y.
        /// </summary>
        private static Label NameLabel(string name, string text, int y) {
            return new Label {AutoSize = true, Location = new Point(12, y + 3), Name = name, Text = text};
        }

        /// <summary>
        /// Rows sit 27 pixels apart, at y 12, 39, 66 and 93. Tab order runs across each row and
        /// then down, ending with Cancel and OK.
        /// </summary>
        private void InitializeComponent() {
            namesComboBox = NameComboBox("namesComboBox", 12, 0);
            namesCompleteComboBox = CompleteComboBox("namesCompleteComboBox", 12, 1);
            names2ComboBox = NameComboBox("names2ComboBox", 39, 2);
            names2CompleteComboBox = CompleteComboBox("names2CompleteComboBox", 39, 3);
            descComboBox = NameComboBox("descComboBox", 66, 4);
            descCompleteComboBox = CompleteComboBox("descCompleteComboBox", 66, 5);
            colorBarComboBox = NameComboBox("colorBarComboBox", 93, 6);
            namesLabel = NameLabel("namesLabel", "Row names", 12);
            names2Label = NameLabel("names2Label", "Addtl. row names", 39);
            descLabel = NameLabel("descLabel", "Descriptions", 66);
            colorBarLabel = NameLabel("colorBarLabel", "Row color bar", 93);
            cancelButton = new Button();
            okButton = new Button();
            SuspendLayout();
            // 
            // cancelButton
            // 
            cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            cancelButton.DialogResult = DialogResult.Cancel;
            cancelButton.Location = new Point(12, 124);
            cancelButton.Name = "cancelButton";
            cancelButton.Size = new Size(75, 23);
            cancelButton.TabIndex = 7;
            cancelButton.Text = "Cancel";
            cancelButton.UseVisualStyleBackColor = true;
            // 
            // okButton
            // 
            okButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            okButton.Location = new Point(367, 124);
            okButton.Name = "okButton";
            okButton.Size = new Size(75, 23);
            okButton.TabIndex = 8;
            okButton.Text = "OK";
            okButton.UseVisualStyleBackColor = true;
            okButton.Click += OkButtonClick;
            // 
            // RowNamesForm
            // 
            AcceptButton = okButton;
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            CancelButton = cancelButton;
            ClientSize = new Size(453, 156);
            Controls.AddRange(new Control[] {
                namesComboBox, namesCompleteComboBox, names2ComboBox, names2CompleteComboBox, descComboBox, descCompleteComboBox,
                colorBarComboBox, namesLabel, names2Label, descLabel, colorBarLabel, okButton, cancelButton
            });
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "RowNamesForm";
            Text = "Row names";
            ResumeLayout(false);
            PerformLayout();
        }
    }
}
