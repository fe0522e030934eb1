// Stand-in for the WinForms dialogs of the outside libraries: only the members this project calls.
using System.Linq;
using System.Windows.Forms;
using BaseLib.Symbol;

namespace Utils.Forms {
	/// <summary>
	/// Asks for a symbol type; SymbolTypeIndex is its index in SymbolType.allSymbols, or -1 for
	/// no symbol when that was offered.
	/// </summary>
	public class SymbolTypeQueryForm : Form {
		private readonly ComboBox comboBox = new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Width = 160 };
		private readonly bool withNone;

		public SymbolTypeQueryForm() : this(false) { }

		public SymbolTypeQueryForm(bool withNone) {
			this.withNone = withNone;
			Text = "Symbol type";
			FormBorderStyle = FormBorderStyle.FixedToolWindow;
			ClientSize = new System.Drawing.Size(250, 40);
			comboBox.Items.AddRange((withNone ? new[] { "None" } : new string[0]).Concat(SymbolType.allNames).ToArray());
			comboBox.SelectedIndex = 0;
			var ok = new Button { Text = "OK", DialogResult = DialogResult.OK, Width = 60 };
			var panel = new FlowLayoutPanel { Dock = DockStyle.Fill };
			panel.Controls.Add(comboBox);
			panel.Controls.Add(ok);
			Controls.Add(panel);
			AcceptButton = ok;
		}

		public int SymbolTypeIndex => comboBox.SelectedIndex - (withNone ? 1 : 0);
	}
}
