// Stand-in for the axis views of the outside libraries: only the members this project calls.
using System;
using BaseLib.Forms.Base;

namespace BaseLib.Forms.Axis {
	/// <summary>
	/// A control that shows a NumericAxisView; its colours and text are the view's.
	/// </summary>
	public class NumericAxis : BasicControl {
		private readonly NumericAxisView axisView = new NumericAxisView();

		public NumericAxis() {
			view = axisView;
			axisView.Activate(this);
		}

		public NumericAxisView GetView() {
			return axisView;
		}

		protected override void OnBackColorChanged(EventArgs e) {
			base.OnBackColorChanged(e);
			axisView.BackColor = BackColor;
		}

		protected override void OnForeColorChanged(EventArgs e) {
			base.OnForeColorChanged(e);
			axisView.ForeColor = ForeColor;
		}

		protected override void OnTextChanged(EventArgs e) {
			base.OnTextChanged(e);
			axisView.Text = Text;
		}
	}
}
