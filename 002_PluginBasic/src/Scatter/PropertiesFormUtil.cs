using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// What the property forms of the scatter plot share: a table of labelled editors over OK and
    /// Cancel, colour buttons and numbers written with a decimal point.
    /// </summary>
    internal static class PropertiesFormUtil
    {
        internal static void Layout(Form form, string[] labels, Control[] editors)
        {
            var table = new TableLayoutPanel {ColumnCount = 2, AutoSize = true, Padding = new Padding(8)};
            for (int i = 0; i < labels.Length; i++)
            {
                table.Controls.Add(new Label {Text = labels[i], AutoSize = true, Anchor = AnchorStyles.Left}, 0, i);
                table.Controls.Add(editors[i], 1, i);
            }
            var ok = new Button {Text = "OK", DialogResult = DialogResult.OK};
            var cancel = new Button {Text = "Cancel", DialogResult = DialogResult.Cancel};
            var buttons = new FlowLayoutPanel {FlowDirection = FlowDirection.RightToLeft, AutoSize = true, Dock = DockStyle.Fill};
            buttons.Controls.Add(cancel);
            buttons.Controls.Add(ok);
            table.Controls.Add(buttons, 1, labels.Length);
            form.Controls.Add(table);
            form.AcceptButton = ok;
            form.CancelButton = cancel;
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = false;
            form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterParent;
            form.AutoSize = true;
            form.AutoSizeMode = AutoSizeMode.GrowAndShrink;
        }

        /// <summary>
        /// The colour the user picks, or the old one on Cancel.
        /// </summary>
        internal static Color AskColor(Color old)
        {
            using (var dialog = new ColorDialog {Color = old})
            {
                return dialog.ShowDialog() == DialogResult.OK ? dialog.Color : old;
            }
        }

        internal static decimal Clamp(int value, NumericUpDown box)
        {
            return Math.Max(box.Minimum, Math.Min(box.Maximum, value));
        }

        internal static string Format(double value)
        {
            return double.IsNaN(value) ? "" : value.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The number in the text; NaN for an empty text or one that is not a number.
        /// </summary>
        internal static double Parse(string text)
        {
            double value;
            return double.TryParse(text.Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out value) ? value : double.NaN;
        }
    }
}
