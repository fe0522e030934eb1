// Stand-in for the formula parser of the outside libraries: only the members this project calls.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using BaseLib.Graphic;

namespace Utils.Num.Calc {
	/// <summary>
	/// A function of one variable given as a formula, such as "2*x+1" or "exp(-x^2)". The
	/// formula knows + - * / and ^ (power, binding tighter than a leading minus and grouping to
	/// the right, so -x^2 is -(x^2) and 2^3^2 is 2^9), a number written before a name or a
	/// bracket as a product (2x, 3(x+1)), brackets, the constants pi and e, the functions sin,
	/// cos, tan, asin, acos, atan, sinh, cosh, tanh, exp, ln and log (natural), log10, log2,
	/// sqrt, abs, sign, floor, ceil, round, and pow(a,b), min(a,b), max(a,b), atan2(y,x).
	/// Names are case-insensitive; numbers are written with a decimal point.
	/// </summary>
	[Serializable]
	public class Function {
		private readonly Node root;
		private readonly string formula;

		private Function(Node root, string formula) {
			this.root = root;
			this.formula = formula;
		}

		/// <summary>
		/// Parses the formula in the variable var. On success error is null; otherwise the result
		/// is null and error tells what is wrong and where.
		/// </summary>
		public static Function CreateFromString(string expr, string var, out string error) {
			try {
				Node node = new Parser(expr ?? "", var).Parse();
				error = null;
				return new Function(node, expr);
			} catch (FormatException e) {
				error = e.Message;
				return null;
			}
		}

		/// <summary>
		/// The value at x; NaN where the function is not defined (log of a negative number…).
		/// </summary>
		public double Evaluate(double x) {
			return root.Eval(x);
		}

		public override string ToString() {
			return formula;
		}

		/// <summary>
		/// Draws y = f(x) into a plot of the given size, from minX to maxX (NaN: from the left or
		/// to the right edge), with the plot's mappings between model values and pixels.
		/// </summary>
		public void DrawFunction(IGraphics g, int width, int height, Color color, int lineWidth, DashStyle dashStyle,
			double minX, double maxX, Func<double, int, int> modelToViewX, Func<double, int, int> modelToViewY,
			Func<int, int, double> viewToModelX) {
			Draw(g, width, height, color, lineWidth, dashStyle, minX, maxX, width, viewToModelX,
				(x, y) => new PointF(modelToViewX(x, width), modelToViewY(y, height)));
		}

		/// <summary>
		/// Draws x = f(y): the variable runs along the y axis from minY to maxY (NaN: to the
		/// edge) and the function's value gives x.
		/// </summary>
		public void DrawFunctionInverse(IGraphics g, int width, int height, Color color, int lineWidth, DashStyle dashStyle,
			double minY, double maxY, Func<double, int, int> modelToViewX, Func<double, int, int> modelToViewY,
			Func<int, int, double> viewToModelY) {
			Draw(g, width, height, color, lineWidth, dashStyle, minY, maxY, height, viewToModelY,
				(y, x) => new PointF(modelToViewX(x, width), modelToViewY(y, height)));
		}

		/// <summary>
		/// Samples the variable at every pixel along its axis of the given length and at the ends
		/// of its range, and draws the curve through the points where the value is finite. Points
		/// far outside the plot are moved to its surroundings to stay drawable, and a jump from
		/// far above to far below (a pole, as of 1/x at 0) is not joined.
		/// </summary>
		private void Draw(IGraphics g, int width, int height, Color color, int lineWidth, DashStyle dashStyle, double min,
			double max, int length, Func<int, int, double> viewToModel, Func<double, double, PointF> toView) {
			if (lineWidth < 1 || length < 1) {
				return;
			}
			double a = viewToModel(0, length);
			double b = viewToModel(length, length);
			double lo = Math.Min(a, b);
			double hi = Math.Max(a, b);
			List<double> args = new List<double>();
			for (int p = 0; p <= length; p++) {
				args.Add(viewToModel(p, length));
			}
			args.Add(min);
			args.Add(max);
			args.RemoveAll(t => double.IsNaN(t) || t < lo || t > hi || t < min || t > max);
			args = new List<double>(new SortedSet<double>(args));
			float limit = 4f * Math.Max(width, height);
			List<PointF> run = new List<PointF>();
			PointF? previous = null;
			foreach (double t in args) {
				double v = Evaluate(t);
				if (double.IsNaN(v) || double.IsInfinity(v)) {
					DashedLines.DrawPolyline(g, color, lineWidth, dashStyle, run);
					run.Clear();
					previous = null;
					continue;
				}
				PointF q = Clamp(toView(t, v), -limit, limit + Math.Max(width, height));
				if (previous != null && IsPole(previous.Value, q, width, height)) {
					DashedLines.DrawPolyline(g, color, lineWidth, dashStyle, run);
					run.Clear();
				}
				run.Add(q);
				previous = q;
			}
			DashedLines.DrawPolyline(g, color, lineWidth, dashStyle, run);
		}

		private static PointF Clamp(PointF p, float lo, float hi) {
			return new PointF(Math.Max(lo, Math.Min(hi, p.X)), Math.Max(lo, Math.Min(hi, p.Y)));
		}

		private static bool IsPole(PointF p, PointF q, int width, int height) {
			return (p.Y < -height && q.Y > 2 * height) || (p.Y > 2 * height && q.Y < -height) ||
					(p.X < -width && q.X > 2 * width) || (p.X > 2 * width && q.X < -width);
		}

		[Serializable]
		private abstract class Node {
			internal abstract double Eval(double x);
		}

		[Serializable]
		private sealed class NumberNode : Node {
			private readonly double value;

			internal NumberNode(double value) {
				this.value = value;
			}

			internal override double Eval(double x) {
				return value;
			}
		}

		[Serializable]
		private sealed class VariableNode : Node {
			internal override double Eval(double x) {
				return x;
			}
		}

		[Serializable]
		private sealed class NegateNode : Node {
			private readonly Node arg;

			internal NegateNode(Node arg) {
				this.arg = arg;
			}

			internal override double Eval(double x) {
				return -arg.Eval(x);
			}
		}

		[Serializable]
		private sealed class BinaryNode : Node {
			private readonly char op;
			private readonly Node left;
			private readonly Node right;

			internal BinaryNode(char op, Node left, Node right) {
				this.op = op;
				this.left = left;
				this.right = right;
			}

			internal override double Eval(double x) {
				double a = left.Eval(x);
				double b = right.Eval(x);
				switch (op) {
					case '+':
						return a + b;
					case '-':
						return a - b;
					case '*':
						return a * b;
					case '/':
						return a / b;
					default:
						return Math.Pow(a, b);
				}
			}
		}

		/// <summary>
		/// A call of a named function; the name is kept, not the delegate, so that the formula
		/// stays serializable.
		/// </summary>
		[Serializable]
		private sealed class CallNode : Node {
			private readonly string name;
			private readonly Node[] args;

			internal CallNode(string name, Node[] args) {
				this.name = name;
				this.args = args;
			}

			internal override double Eval(double x) {
				if (args.Length == 1) {
					return unary[name](args[0].Eval(x));
				}
				return binary[name](args[0].Eval(x), args[1].Eval(x));
			}
		}

		private static readonly Dictionary<string, Func<double, double>> unary = new Dictionary<string, Func<double, double>> {
			{ "sin", Math.Sin }, { "cos", Math.Cos }, { "tan", Math.Tan }, { "asin", Math.Asin }, { "acos", Math.Acos },
			{ "atan", Math.Atan }, { "sinh", Math.Sinh }, { "cosh", Math.Cosh }, { "tanh", Math.Tanh }, { "exp", Math.Exp },
			{ "ln", Math.Log }, { "log", Math.Log }, { "log10", Math.Log10 }, { "log2", v => Math.Log(v) / Math.Log(2) },
			{ "sqrt", Math.Sqrt }, { "abs", Math.Abs }, { "sign", v => double.IsNaN(v) ? double.NaN : Math.Sign(v) },
			{ "floor", Math.Floor }, { "ceil", Math.Ceiling }, { "round", v => Math.Round(v, MidpointRounding.AwayFromZero) }
		};

		private static readonly Dictionary<string, Func<double, double, double>> binary = new Dictionary<string, Func<double, double, double>> {
			{ "pow", Math.Pow }, { "min", Math.Min }, { "max", Math.Max }, { "atan2", Math.Atan2 }
		};

		/// <summary>
		/// Recursive descent over
		/// sum := product (('+'|'-') product)*;
		/// product := signed (('*'|'/') signed | atom-start signed)*;
		/// signed := ('-'|'+') signed | power;
		/// power := atom ('^' signed)?;
		/// atom := number | name | name '(' sum (',' sum)* ')' | '(' sum ')'.
		/// </summary>
		private sealed class Parser {
			private readonly string s;
			private readonly string variable;
			private int pos;

			internal Parser(string s, string variable) {
				this.s = s;
				this.variable = variable;
			}

			internal Node Parse() {
				SkipSpace();
				if (pos == s.Length) {
					throw new FormatException("The formula is empty.");
				}
				Node node = Sum();
				if (pos < s.Length) {
					throw Error("Unexpected '" + s[pos] + "'");
				}
				return node;
			}

			private FormatException Error(string message) {
				return new FormatException(message + " at position " + (pos + 1) + " of \"" + s + "\".");
			}

			private void SkipSpace() {
				while (pos < s.Length && char.IsWhiteSpace(s[pos])) {
					pos++;
				}
			}

			private bool Accept(char c) {
				if (pos < s.Length && s[pos] == c) {
					pos++;
					SkipSpace();
					return true;
				}
				return false;
			}

			private Node Sum() {
				Node node = Product();
				while (true) {
					if (Accept('+')) {
						node = new BinaryNode('+', node, Product());
					} else if (Accept('-')) {
						node = new BinaryNode('-', node, Product());
					} else {
						return node;
					}
				}
			}

			private Node Product() {
				Node node = Signed();
				while (true) {
					if (Accept('*')) {
						node = new BinaryNode('*', node, Signed());
					} else if (Accept('/')) {
						node = new BinaryNode('/', node, Signed());
					} else if (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '.' || s[pos] == '(')) {
						node = new BinaryNode('*', node, Signed());
					} else {
						return node;
					}
				}
			}

			private Node Signed() {
				if (Accept('-')) {
					return new NegateNode(Signed());
				}
				if (Accept('+')) {
					return Signed();
				}
				Node node = Atom();
				if (Accept('^')) {
					return new BinaryNode('^', node, Signed());
				}
				return node;
			}

			private Node Atom() {
				if (pos == s.Length) {
					throw Error("The formula ends too early");
				}
				if (Accept('(')) {
					Node node = Sum();
					if (!Accept(')')) {
						throw Error("Missing ')'");
					}
					return node;
				}
				char c = s[pos];
				if (char.IsDigit(c) || c == '.') {
					return Number();
				}
				if (char.IsLetter(c) || c == '_') {
					return Name();
				}
				throw Error("Unexpected '" + c + "'");
			}

			private Node Number() {
				int start = pos;
				while (pos < s.Length && (char.IsDigit(s[pos]) || s[pos] == '.')) {
					pos++;
				}
				if (pos < s.Length && (s[pos] == 'e' || s[pos] == 'E')) {
					int mark = pos;
					pos++;
					if (pos < s.Length && (s[pos] == '+' || s[pos] == '-')) {
						pos++;
					}
					if (pos < s.Length && char.IsDigit(s[pos])) {
						while (pos < s.Length && char.IsDigit(s[pos])) {
							pos++;
						}
					} else {
						pos = mark;
					}
				}
				string text = s.Substring(start, pos - start);
				if (!double.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out double value)) {
					pos = start;
					throw Error("Bad number '" + text + "'");
				}
				SkipSpace();
				return new NumberNode(value);
			}

			private Node Name() {
				int start = pos;
				while (pos < s.Length && (char.IsLetterOrDigit(s[pos]) || s[pos] == '_')) {
					pos++;
				}
				string name = s.Substring(start, pos - start);
				string key = name.ToLowerInvariant();
				SkipSpace();
				if (string.Equals(name, variable, StringComparison.OrdinalIgnoreCase)) {
					return new VariableNode();
				}
				if (key == "pi") {
					return new NumberNode(Math.PI);
				}
				if (key == "e") {
					return new NumberNode(Math.E);
				}
				if (Accept('(')) {
					List<Node> args = new List<Node> { Sum() };
					while (Accept(',')) {
						args.Add(Sum());
					}
					if (!Accept(')')) {
						throw Error("Missing ')'");
					}
					if (args.Count == 1 && unary.ContainsKey(key) || args.Count == 2 && binary.ContainsKey(key)) {
						return new CallNode(key, args.ToArray());
					}
					pos = start;
					throw Error("Unknown function '" + name + "' with " + args.Count + " argument(s)");
				}
				pos = start;
				throw Error("Unknown name '" + name + "'");
			}
		}
	}
}
