/*
 * A modal dialog that fills its editors from the values passed to the constructor and gives the
 * edited values back through read-only properties. Each property reads its editor at the moment it
 * is called. Clicking the colour button opens a colour dialog, and Cancel there keeps the old
 * colour. Numbers are written and read with a decimal point, and NaN is shown as an empty box.
 */
using System.Drawing;
using System.Windows.Forms;
using BaseLib.Symbol;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// Edits an equation in x and how it is drawn: line colour, width, dash style (an index in
    /// DashStyles), the x range (empty or NaN for no limit) and, where offered, whether it is drawn
    /// inverted as x = f(y).
    /// </summary>
    public class EquationPropertiesForm : Form
    {
        private readonly TextBox equationBox = new TextBox {Width = 220};
        private readonly Button colorButton = new Button {Width = 60};
        private readonly NumericUpDown widthBox = new NumericUpDown {Minimum = 0, Maximum = 50};
        private readonly ComboBox styleBox = new ComboBox {DropDownStyle = ComboBoxStyle.DropDownList, Width = 120};
        private readonly TextBox minXBox = new TextBox {Width = 100};
        private readonly TextBox maxXBox = new TextBox {Width = 100};
        private readonly CheckBox inverseBox = new CheckBox {Text = "Inverse (x = f(y))", AutoSize = true};

        public EquationPropertiesForm(string equation, Color lineColor, int lineWidth, int lineStyle, double minX, double maxX,
            bool inverse, bool showInverse)
        {
            Text = "Equation properties";
            equationBox.Text = equation;
            colorButton.BackColor = lineColor;
            colorButton.Click += (sender, e) => colorButton.BackColor = PropertiesFormUtil.AskColor(colorButton.BackColor);
            widthBox.Value = PropertiesFormUtil.Clamp(lineWidth, widthBox);
            styleBox.Items.AddRange(DashStyles.allNames);
            // An index outside DashStyles.allNames falls back to entry 0, so -1 or too large an
            // index selects the first dash style.
            styleBox.SelectedIndex = lineStyle >= 0 && lineStyle < DashStyles.allNames.Length ? lineStyle : 0;
            minXBox.Text = PropertiesFormUtil.Format(minX);
            maxXBox.Text = PropertiesFormUtil.Format(maxX);
            inverseBox.Checked = inverse;
            PropertiesFormUtil.Layout(this, new[] {"Equation (in x)", "Line color", "Line width", "Line style", "Min. x", "Max. x", ""},
                new Control[] {equationBox, colorButton, widthBox, styleBox, minXBox, maxXBox, inverseBox});
            // This runs after Layout, so the check box keeps its row with an empty label and is
            // only hidden. Inverse still returns the value passed in.
            inverseBox.Visible = showInverse;
        }

        public string Equation
        {
            // Trimmed, so leading and trailing blanks never reach the caller.
            get { return equationBox.Text.Trim(); }
        }

        public Color LineColor
        {
            get { return colorButton.BackColor; }
        }

        public int LineWidth
        {
            get { return (int)widthBox.Value; }
        }

        public int LineStyle
        {
            get { return styleBox.SelectedIndex; }
        }

        public double MinX
        {
            // An emptied box or text that is not a number reads as NaN, which means no lower
            // limit. MaxX works the same way for the upper limit.
            get { return PropertiesFormUtil.Parse(minXBox.Text); }
        }

        public double MaxX
        {
            get { return PropertiesFormUtil.Parse(maxXBox.Text); }
        }

        public bool Inverse
        {
            get { return inverseBox.Checked; }
        }
    }
}
