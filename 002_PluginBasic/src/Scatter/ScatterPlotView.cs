using System;
using System.Drawing;
using BaseLib.Forms.Colors;
using BaseLib.Graphic;
using BaseLib.Util;
using Utils.Num.Calc;

namespace PluginBasic.Scatter
{
    /// <summary>
    /// The plot of ScatterPlotControl: the points with the looks of the result's points table,
    /// the polygons with their error bars and point labels, the equations, and the labels of the
    /// points as the data view asks for them (none, of the selected or all; font size; bold).
    /// The colours of colour values follow the data view's colours form.
    /// </summary>
    public class ScatterPlotView : BaseLib.Forms.Scatter.ScatterPlot
    {
        private static readonly Font polygonLabelFont = new Font(FontFamily.GenericSansSerif, 7.5f);
        private ScatterPlotResult result;
        private ScatterPlotDataView dataView;
        private ColorsForm colorsForm;
        /// <summary>
        /// The colour values whose range the colours form was last given.
        /// </summary>
        private ScatterPlotValues rangeValues;
        private bool settingRange;

        public ScatterPlotView()
        {
            // The data view chooses which labels are shown.
            ShowLabelModeBox = false;
        }

        internal void Init(ScatterPlotResult result, ScatterPlotDataView dataView)
        {
            this.result = result;
            this.dataView = dataView;
            GetPointProperties = result.GetPointProperties;
            GetPolygonCount = result.GetPolygonCount;
            GetPolygon = result.GetPolygon;
            GetPolygonProperties = result.GetPolygonProperties;
            colorsForm = dataView.ColorsForm;
            colorsForm.ColorScale.OnColorChange += ColorsChanged;
        }

        /// <summary>
        /// Takes up the values as the base plot does. New colour values reset the colour range to
        /// theirs, which the colours form then shows.
        /// </summary>
        public new void InitScatterPlotData()
        {
            base.InitScatterPlotData();
            if (colorsForm == null || ColorValues == null || ReferenceEquals(ColorValues, rangeValues))
            {
                return;
            }
            rangeValues = ColorValues;
            ColorMin = double.NaN;
            ColorMax = double.NaN;
            double min = double.MaxValue;
            double max = double.MinValue;
            for (int i = 0; i < ColorValues.Count; i++)
            {
                foreach (double v in ColorValues.GetValues(i))
                {
                    if (!double.IsNaN(v) && !double.IsInfinity(v))
                    {
                        min = Math.Min(min, v);
                        max = Math.Max(max, v);
                    }
                }
            }
            if (min > max)
            {
                return;
            }
            settingRange = true;
            try
            {
                colorsForm.ColorScale.Min = min;
                colorsForm.ColorScale.Max = max;
            }
            finally
            {
                settingRange = false;
            }
        }

        /// <summary>
        /// An edit in the colours form: its colours, scale and range are drawn from now on.
        /// </summary>
        private void ColorsChanged()
        {
            if (settingRange)
            {
                return;
            }
            ColorScale scale = colorsForm.ColorScale;
            ColorScale.InitColors(scale.Colors, scale.Positions);
            ColorScale.IsLogarithmic = scale.IsLogarithmic;
            ColorMin = scale.Min;
            ColorMax = scale.Max;
            Invalidate(true);
        }

        /// <summary>
        /// The polygons, then their error bars and the labels of their points.
        /// </summary>
        protected override void PaintPolygons(IGraphics g, int width, int height)
        {
            base.PaintPolygons(g, width, height);
            if (result == null)
            {
                return;
            }
            for (int i = 0; i < result.GetPolygonCount(); i++)
            {
                double[] x = result.GetPolygonColumn(i, 0);
                double[] y = result.GetPolygonColumn(i, 1);
                Color color = (Color)result.polygonSummaryTable.GetEntry(i, result.polygonLineColorIndex);
                int lineWidth = (int)result.polygonSummaryTable.GetEntry(i, result.polygonErrLineWidthIndex);
                int cap = (int)result.polygonSummaryTable.GetEntry(i, result.polygonErrSizeIndex) / 2;
                if (lineWidth > 0 && (bool)result.polygonSummaryTable.GetEntry(i, result.polygonHorizErrIndex))
                {
                    PaintErrorBars(g, width, height, x, y, result.GetPolygonColumn(i, 2), result.GetPolygonColumn(i, 3), true, color, lineWidth, cap);
                }
                if (lineWidth > 0 && (bool)result.polygonSummaryTable.GetEntry(i, result.polygonVertErrIndex))
                {
                    PaintErrorBars(g, width, height, x, y, result.GetPolygonColumn(i, 4), result.GetPolygonColumn(i, 5), false, color, lineWidth, cap);
                }
                PaintPolygonLabels(g, width, height, i, x, y, color);
            }
        }

        /// <summary>
        /// A bar from value - down to value + up at each point (a missing side is not drawn), with a
        /// cap of half width cap across each end.
        /// </summary>
        private void PaintErrorBars(IGraphics g, int width, int height, double[] x, double[] y, double[] up, double[] down,
            bool horizontal, Color color, int lineWidth, int cap)
        {
            using (var pen = new Pen(color, lineWidth))
            {
                for (int k = 0; k < x.Length; k++)
                {
                    if (!IsFinite(x[k]) || !IsFinite(y[k]))
                    {
                        continue;
                    }
                    int px = ModelToViewX(x[k], width);
                    int py = ModelToViewY(y[k], height);
                    foreach (double end in new[] {IsFinite(up[k]) ? up[k] : double.NaN, IsFinite(down[k]) ? -down[k] : double.NaN})
                    {
                        if (double.IsNaN(end))
                        {
                            continue;
                        }
                        if (horizontal)
                        {
                            int ex = ModelToViewX(x[k] + end, width);
                            g.DrawLine(pen, px, py, ex, py);
                            g.DrawLine(pen, ex, py - cap, ex, py + cap);
                        }
                        else
                        {
                            int ey = ModelToViewY(y[k] + end, height);
                            g.DrawLine(pen, px, py, px, ey);
                            g.DrawLine(pen, px - cap, ey, px + cap, ey);
                        }
                    }
                }
            }
        }

        private void PaintPolygonLabels(IGraphics g, int width, int height, int polygon, double[] x, double[] y, Color color)
        {
            using (Brush brush = new SolidBrush(color))
            {
                for (int k = 0; k < x.Length; k++)
                {
                    string label = result.polygonTables[polygon].GetEntry(k, 6) as string;
                    if (string.IsNullOrEmpty(label) || !IsFinite(x[k]) || !IsFinite(y[k]))
                    {
                        continue;
                    }
                    g.DrawString(label, polygonLabelFont, brush, ModelToViewX(x[k], width) + 4, ModelToViewY(y[k], height) - polygonLabelFont.Height / 2f);
                }
            }
        }

        /// <summary>
        /// The equations of the result: y = f(x), or x = f(y) for inverse ones, in their line
        /// style; a line width of 0 hides one.
        /// </summary>
        protected override void PaintFunctions(IGraphics g, int width, int height)
        {
            base.PaintFunctions(g, width, height);
            if (result == null)
            {
                return;
            }
            for (int i = 0; i < result.GetEquationCount(); i++)
            {
                Function function = result.GetEquation(i);
                EquationProperties p = result.GetEquationProperties(i);
                if (function == null || p.LineWidth <= 0)
                {
                    continue;
                }
                if (p.Inverse)
                {
                    function.DrawFunctionInverse(g, width, height, p.LineColor, p.LineWidth, p.LineDashStyle, p.MinX, p.MaxX, ModelToViewX,
                        ModelToViewY, ViewToModelY);
                }
                else
                {
                    function.DrawFunction(g, width, height, p.LineColor, p.LineWidth, p.LineDashStyle, p.MinX, p.MaxX, ModelToViewX,
                        ModelToViewY, ViewToModelX);
                }
            }
        }

        /// <summary>
        /// The labels of no, the selected or all points, as the data view's label mode says, in
        /// its font size and style, to the right of each point.
        /// </summary>
        protected override void PaintLabels(IGraphics g, int width, int height)
        {
            if (dataView == null || Labels == null)
            {
                return;
            }
            ScatterPlotLabelMode mode = dataView.LabelMode;
            int fontSize = dataView.LabelFontSize;
            if (mode == ScatterPlotLabelMode.None || fontSize <= 0)
            {
                return;
            }
            using (var font = new Font(FontFamily.GenericSansSerif, fontSize, dataView.LabelFontStyle))
            using (Brush brush = new SolidBrush(Color.Black))
            {
                int n = Math.Min(PointCount, Labels.Length);
                for (int i = 0; i < n; i++)
                {
                    if (string.IsNullOrEmpty(Labels[i]) || (mode == ScatterPlotLabelMode.Selected && !IsSelected(i)))
                    {
                        continue;
                    }
                    int offset = GetPointSymbol(i).Size / 2 + 2;
                    foreach (Point p in GetViewPositions(i, width, height))
                    {
                        g.DrawString(Labels[i], font, brush, p.X + offset, p.Y - font.Height / 2f);
                    }
                }
            }
        }

        private static bool IsFinite(double d)
        {
            return !double.IsNaN(d) && !double.IsInfinity(d);
        }
    }
}
