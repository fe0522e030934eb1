// Stand-in for the colour scales of the outside libraries: only the members this project calls.
using System;
using System.Drawing;
using System.Linq;

namespace BaseLib.Forms.Colors {
	/// <summary>
	/// Maps values between Min and Max, on a linear or logarithmic scale, to colours interpolated
	/// between colour stops at relative positions from 0 to 1. By default blue, white and red.
	/// </summary>
	[Serializable]
	public class ColorScale {
		private Color[] colors = { Color.Blue, Color.White, Color.Red };
		private double[] positions = { 0, 0.5, 1 };
		private double min;
		private double max = 1;
		private bool isLogarithmic;

		[field: NonSerialized]
		public event Action OnColorChange;

		public double Min {
			get { return min; }
			set { min = value; FireChange(); }
		}

		public double Max {
			get { return max; }
			set { max = value; FireChange(); }
		}

		public bool IsLogarithmic {
			get { return isLogarithmic; }
			set { isLogarithmic = value; FireChange(); }
		}

		public void SetLogarithmic(bool logarithmic) {
			IsLogarithmic = logarithmic;
		}

		public Color[] Colors => (Color[])colors.Clone();
		public double[] Positions => (double[])positions.Clone();

		/// <summary>
		/// New colour stops; the positions are sorted along with their colours.
		/// </summary>
		public void InitColors(Color[] colors1, double[] positions1) {
			int[] order = Enumerable.Range(0, positions1.Length).OrderBy(i => positions1[i]).ToArray();
			colors = order.Select(i => colors1[i]).ToArray();
			positions = order.Select(i => positions1[i]).ToArray();
			FireChange();
		}

		public void SetColor(int stop, Color color) {
			colors[stop] = color;
			FireChange();
		}

		private void FireChange() {
			OnColorChange?.Invoke();
		}

		/// <summary>
		/// The colour of a value; values beyond Min or Max get the end colours, NaN gives grey.
		/// </summary>
		public Color GetColor(double value) {
			if (double.IsNaN(value)) {
				return Color.Gray;
			}
			double lo = isLogarithmic ? Math.Log(Math.Max(min, double.Epsilon)) : min;
			double hi = isLogarithmic ? Math.Log(Math.Max(max, double.Epsilon)) : max;
			double v = isLogarithmic ? Math.Log(Math.Max(value, double.Epsilon)) : value;
			double t = hi > lo ? (v - lo) / (hi - lo) : 0.5;
			t = Math.Max(0, Math.Min(1, t));
			if (t <= positions[0]) {
				return colors[0];
			}
			for (int i = 1; i < positions.Length; i++) {
				if (t <= positions[i]) {
					double f = positions[i] > positions[i - 1] ? (t - positions[i - 1]) / (positions[i] - positions[i - 1]) : 1;
					Color a = colors[i - 1];
					Color b = colors[i];
					return Color.FromArgb((int)(a.A + f * (b.A - a.A)), (int)(a.R + f * (b.R - a.R)), (int)(a.G + f * (b.G - a.G)),
						(int)(a.B + f * (b.B - a.B)));
				}
			}
			return colors[colors.Length - 1];
		}
	}
}
