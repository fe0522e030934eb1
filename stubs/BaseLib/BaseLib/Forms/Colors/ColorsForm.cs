// Stand-in for the colour scale editor of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;

namespace BaseLib.Forms.Colors {
	/// <summary>
	/// Edits a ColorScale: its range, whether it is logarithmic, and the colour of each stop (a
	/// click on a stop's button below the gradient opens a colour dialog).
	/// </summary>
	public class ColorsForm : Form {
		private readonly PictureBox gradient = new PictureBox { Dock = DockStyle.Top, Height = 30 };
		private readonly FlowLayoutPanel stops = new FlowLayoutPanel { Dock = DockStyle.Top, Height = 30 };
		private readonly TextBox minBox = new TextBox { Width = 80 };
		private readonly TextBox maxBox = new TextBox { Width = 80 };
		private readonly CheckBox logBox = new CheckBox { Text = "Logarithmic", AutoSize = true };

		public ColorsForm() {
			Text = "Colors";
			ClientSize = new Size(320, 110);
			FormBorderStyle = FormBorderStyle.SizableToolWindow;
			var range = new FlowLayoutPanel { Dock = DockStyle.Fill };
			range.Controls.AddRange(new Control[] { new Label { Text = "Min", AutoSize = true }, minBox, new Label { Text = "Max", AutoSize = true }, maxBox, logBox });
			Controls.Add(range);
			Controls.Add(stops);
			Controls.Add(gradient);
			minBox.Leave += (sender, e) => ColorScale.Min = Parse(minBox.Text, ColorScale.Min);
			maxBox.Leave += (sender, e) => ColorScale.Max = Parse(maxBox.Text, ColorScale.Max);
			logBox.CheckedChanged += (sender, e) => ColorScale.IsLogarithmic = logBox.Checked;
			gradient.Paint += (sender, e) => PaintGradient(e.Graphics);
			ColorScale.OnColorChange += UpdateControls;
			UpdateControls();
			// Closing only hides the form, so that it keeps its scale and can be shown again.
			FormClosing += (sender, e) => {
				if (e.CloseReason == CloseReason.UserClosing) {
					e.Cancel = true;
					Hide();
				}
			};
		}

		public ColorScale ColorScale { get; } = new ColorScale();

		private static double Parse(string s, double old) {
			return double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out double d) ? d : old;
		}

		private void UpdateControls() {
			minBox.Text = ColorScale.Min.ToString(CultureInfo.InvariantCulture);
			maxBox.Text = ColorScale.Max.ToString(CultureInfo.InvariantCulture);
			logBox.Checked = ColorScale.IsLogarithmic;
			Color[] colors = ColorScale.Colors;
			if (stops.Controls.Count != colors.Length) {
				stops.Controls.Clear();
				for (int i = 0; i < colors.Length; i++) {
					int stop = i;
					var button = new Button { Width = 24, Height = 20 };
					button.Click += (sender, e) => {
						var dialog = new ColorDialog { Color = ColorScale.Colors[stop] };
						if (dialog.ShowDialog(this) == DialogResult.OK) {
							ColorScale.SetColor(stop, dialog.Color);
						}
					};
					stops.Controls.Add(button);
				}
			}
			for (int i = 0; i < colors.Length; i++) {
				stops.Controls[i].BackColor = colors[i];
			}
			gradient.Invalidate();
		}

		private void PaintGradient(Graphics g) {
			int w = gradient.Width;
			for (int x = 0; x < w; x++) {
				double value = ColorScale.Min + (ColorScale.Max - ColorScale.Min) * x / Math.Max(1, w - 1);
				using (var pen = new Pen(ColorScale.GetColor(value))) {
					g.DrawLine(pen, x, 0, x, gradient.Height);
				}
			}
		}
	}
}
