/*
 * A modal dialog for one polygon point. Its six numbers go into text boxes in a fixed order,
 * written with a decimal point and with NaN shown as empty. Each property parses its box again
 * when it is read, so a box that is emptied or holds text that is not a number reads as NaN.
 */
using System.Windows.Forms;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// Edits one point of a polygon: its coordinates, its errors up and down in x and y (empty
    /// or NaN for none) and its label.
    /// </summary>
    public class PolygonPointPropertiesForm : Form
    {
        /// <summary>
        /// Index i holds values[i] from the constructor and the i-th label passed to Layout (x, y,
        /// x err up, x err down, y err up, y err down), and each getter below reads the box at that
        /// same index.
        /// </summary>
        private readonly TextBox[] numberBoxes = new TextBox[6];
        private readonly TextBox labelBox = new TextBox {Width = 160};

        public PolygonPointPropertiesForm(double x, double y, double xErrUp, double xErrDown, double yErrUp, double yErrDown, string label)
        {
            Text = "Point properties";
            double[] values = {x, y, xErrUp, xErrDown, yErrUp, yErrDown};
            for (int i = 0; i < numberBoxes.Length; i++)
            {
                numberBoxes[i] = new TextBox {Width = 120, Text = PropertiesFormUtil.Format(values[i])};
            }
            labelBox.Text = label;
            PropertiesFormUtil.Layout(this, new[] {"x", "y", "x error up", "x error down", "y error up", "y error down", "Label"},
                new Control[] {numberBoxes[0], numberBoxes[1], numberBoxes[2], numberBoxes[3], numberBoxes[4], numberBoxes[5], labelBox});
        }

        public double X
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[0].Text); }
        }

        public double Y
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[1].Text); }
        }

        public double XErrUp
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[2].Text); }
        }

        public double XErrDown
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[3].Text); }
        }

        public double YErrUp
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[4].Text); }
        }

        public double YErrDown
        {
            get { return PropertiesFormUtil.Parse(numberBoxes[5].Text); }
        }

        public string Label
        {
            // Returned as typed, without trimming.
            get { return labelBox.Text; }
        }
    }
}
