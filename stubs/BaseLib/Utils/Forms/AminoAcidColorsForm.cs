// Stand-in for the WinForms dialogs of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using System.Windows.Forms;
using Utils.Util;

namespace Utils.Forms {
	/// <summary>
	/// The colour of each amino acid, in the order of SequenceLogo.aas: a click on a letter's
	/// button opens a colour dialog. The form starts with the colours by chemistry: polar green,
	/// amide purple, basic blue, acidic red, hydrophobic black.
	/// </summary>
	public class AminoAcidColorsForm : Form {
		private readonly Color[] colors = new Color[SequenceLogo.aas.Length];

		public AminoAcidColorsForm() {
			Text = "Amino acid colors";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ClientSize = new Size(4 * 75 + 10, 5 * 30 + 10);
			var panel = new FlowLayoutPanel { Dock = DockStyle.Fill, Padding = new Padding(5) };
			for (int i = 0; i < colors.Length; i++) {
				colors[i] = DefaultColor(SequenceLogo.aas[i]);
				int index = i;
				var button = new Button { Text = SequenceLogo.aas[i].ToString(), Width = 68, Height = 24, BackColor = colors[i],
					ForeColor = Color.White, FlatStyle = FlatStyle.Flat };
				button.Click += (sender, e) => {
					using (var dialog = new ColorDialog { Color = colors[index] }) {
						if (dialog.ShowDialog() == DialogResult.OK) {
							colors[index] = dialog.Color;
							button.BackColor = dialog.Color;
							ColorsChanged?.Invoke(this, EventArgs.Empty);
						}
					}
				};
				panel.Controls.Add(button);
			}
			Controls.Add(panel);
			// Closing only hides the form, so that it keeps its colours and can be shown again.
			FormClosing += (sender, e) => {
				if (e.CloseReason == CloseReason.UserClosing) {
					e.Cancel = true;
					Hide();
				}
			};
		}

		/// <summary>
		/// Raised when the user has chosen a new colour.
		/// </summary>
		public event EventHandler ColorsChanged;

		public Color[] GetColors() {
			return (Color[])colors.Clone();
		}

		private static Color DefaultColor(char aa) {
			switch (aa) {
				case 'G': case 'S': case 'T': case 'Y': case 'C':
					return Color.ForestGreen;
				case 'N': case 'Q':
					return Color.Purple;
				case 'K': case 'R': case 'H':
					return Color.RoyalBlue;
				case 'D': case 'E':
					return Color.Red;
				default:
					return Color.Black;
			}
		}
	}
}
