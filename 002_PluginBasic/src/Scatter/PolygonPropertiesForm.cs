/*
 * A modal dialog for one polygon's look. The constructor clamps or checks every incoming value
 * against the range of its editor and lays the editors out in rows, one per label. The properties
 * read the editors back when they are called. The symbol type list has an extra first entry for no
 * symbol, so the index is shifted by one on the way in and on the way out.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BaseLib.Symbol;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// Edits how a polygon is drawn: its name, the line through its points (colour, width, dash
    /// style as an index in DashStyles), the symbols at its points (colour, type as an index in
    /// SymbolType.allSymbols or -1 for none, size) and its horizontal and vertical error bars
    /// (whether shown, line width, and the size of the caps at their ends).
    /// </summary>
    public class PolygonPropertiesForm : Form
    {
        private readonly TextBox nameBox = new TextBox {Width = 160};
        private readonly Button lineColorButton = new Button {Width = 60};
        private readonly NumericUpDown lineWidthBox = new NumericUpDown {Minimum = 0, Maximum = 50};
        private readonly ComboBox lineStyleBox = new ComboBox {DropDownStyle = ComboBoxStyle.DropDownList, Width = 120};
        private readonly Button symbolColorButton = new Button {Width = 60};
        private readonly ComboBox symbolTypeBox = new ComboBox {DropDownStyle = ComboBoxStyle.DropDownList, Width = 160};
        /// <summary>
        /// The symbol size may be 0 to 100, so a size of 150 is shown as 100.
        /// </summary>
        private readonly NumericUpDown symbolSizeBox = new NumericUpDown {Minimum = 0, Maximum = 100};
        private readonly CheckBox horizErrBox = new CheckBox {Text = "Horizontal", AutoSize = true};
        private readonly CheckBox vertErrBox = new CheckBox {Text = "Vertical", AutoSize = true};
        private readonly NumericUpDown errWidthBox = new NumericUpDown {Minimum = 0, Maximum = 50};
        private readonly NumericUpDown errSizeBox = new NumericUpDown {Minimum = 0, Maximum = 100};

        public PolygonPropertiesForm(string name, Color lineColor, int lineWidth, int lineStyle, Color symbolColor, int symbolType,
            int symbolSize, bool horizErr, bool vertErr, int errWidth, int errSize)
        {
            Text = "Polygon properties";
            nameBox.Text = name;
            lineColorButton.BackColor = lineColor;
            lineColorButton.Click += (sender, e) => lineColorButton.BackColor = PropertiesFormUtil.AskColor(lineColorButton.BackColor);
            lineWidthBox.Value = PropertiesFormUtil.Clamp(lineWidth, lineWidthBox);
            lineStyleBox.Items.AddRange(DashStyles.allNames);
            // A dash style index outside DashStyles.allNames falls back to entry 0.
            lineStyleBox.SelectedIndex = lineStyle >= 0 && lineStyle < DashStyles.allNames.Length ? lineStyle : 0;
            symbolColorButton.BackColor = symbolColor;
            symbolColorButton.Click += (sender, e) => symbolColorButton.BackColor = PropertiesFormUtil.AskColor(symbolColorButton.BackColor);
            // Entry 0 is no symbol, so entry k is symbol type k - 1.
            symbolTypeBox.Items.AddRange(new[] {"None"}.Concat(SymbolType.allNames).ToArray());
            // For example, symbolType 0 selects entry 1 and symbolType 2 selects entry 3. A value
            // of -1, or any value not below the number of symbol names, selects entry 0, None.
            symbolTypeBox.SelectedIndex = symbolType >= 0 && symbolType < SymbolType.allNames.Length ? symbolType + 1 : 0;
            symbolSizeBox.Value = PropertiesFormUtil.Clamp(symbolSize, symbolSizeBox);
            horizErrBox.Checked = horizErr;
            vertErrBox.Checked = vertErr;
            errWidthBox.Value = PropertiesFormUtil.Clamp(errWidth, errWidthBox);
            errSizeBox.Value = PropertiesFormUtil.Clamp(errSize, errSizeBox);
            // Both error bar check boxes share one row, so they sit in one panel that serves as a
            // single editor. This keeps the labels and editors arrays the same length, because
            // Layout pairs them by index.
            var errBars = new FlowLayoutPanel {AutoSize = true};
            errBars.Controls.Add(horizErrBox);
            errBars.Controls.Add(vertErrBox);
            PropertiesFormUtil.Layout(this, new[] {"Name", "Line color", "Line width", "Line style", "Symbol color", "Symbol type", "Symbol size",
                "Error bars", "Error bar line width", "Error bar size"}, new Control[] {nameBox, lineColorButton, lineWidthBox, lineStyleBox,
                symbolColorButton, symbolTypeBox, symbolSizeBox, errBars, errWidthBox, errSizeBox});
        }

        public string PolygonName
        {
            // Returned as typed, without trimming.
            get { return nameBox.Text; }
        }

        public Color LineColor
        {
            get { return lineColorButton.BackColor; }
        }

        public int LineWidth
        {
            get { return (int)lineWidthBox.Value; }
        }

        public int LineStyle
        {
            // This is an index into DashStyles.allNames.
            get { return lineStyleBox.SelectedIndex; }
        }

        public Color SymbolColor
        {
            get { return symbolColorButton.BackColor; }
        }

        public int SymbolTypeInd
        {
            // This undoes the shift made in the constructor: entry 0, None, gives -1 and entry 3
            // gives symbol type 2.
            get { return symbolTypeBox.SelectedIndex - 1; }
        }

        public int SymbolSize
        {
            get { return (int)symbolSizeBox.Value; }
        }

        public bool HorizErr
        {
            get { return horizErrBox.Checked; }
        }

        public bool VertErr
        {
            get { return vertErrBox.Checked; }
        }

        public int ErrorBarLineWidth
        {
            // The value is a whole number, because Increment is left at its default and the
            // constructor sets it from an int. Casting it to int therefore loses nothing.
            get { return (int)errWidthBox.Value; }
        }

        public int ErrorBarSize
        {
            get { return (int)errSizeBox.Value; }
        }
    }
}
