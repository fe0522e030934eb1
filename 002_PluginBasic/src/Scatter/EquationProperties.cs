/*
 * Holds the drawing settings for one equation curve in a scatter plot: line color, width and dash
 * style, the x range it covers, and an inverse flag. Every property is plain storage with no
 * checks or change events.
 */
using BaseLib;
using BaseLib.Symbol;
using BaseLib.Util;
using System.Drawing;
using System.Drawing.Drawing2D;

namespace PluginBasic.Scatter
{
  public class EquationProperties
  {
    private Color lineColor;
    private int lineWidth;
    private DashStyle lineDashStyle;
    private double minX;
    private double maxX;
    private bool inverse;

    public Color LineColor
    {
      get
      {
        return this.lineColor;
      }
      set
      {
        this.lineColor = value;
      }
    }

    public int LineWidth
    {
      get
      {
        return this.lineWidth;
      }
      set
      {
        this.lineWidth = value;
      }
    }

    public DashStyle LineDashStyle
    {
      get
      {
        return this.lineDashStyle;
      }
      set
      {
        this.lineDashStyle = value;
      }
    }

    public double MinX
    {
      get
      {
        return this.minX;
      }
      set
      {
        this.minX = value;
      }
    }

    public double MaxX
    {
      get
      {
        return this.maxX;
      }
      set
      {
        this.maxX = value;
      }
    }

    public bool Inverse
    {
      get
      {
        return this.inverse;
      }
      set
      {
        this.inverse = value;
      }
    }

    /// <summary>
    /// Each argument is stored through its property as given. No check ties minX to maxX or keeps
    /// lineWidth positive.
    /// </summary>
    public EquationProperties(Color lineColor, int lineWidth, DashStyle lineDashStyle, double minX, double maxX, bool inverse)
    {
      this.LineColor = lineColor;
      this.LineWidth = lineWidth;
      this.LineDashStyle = lineDashStyle;
      this.MinX = minX;
      this.MaxX = maxX;
      this.Inverse = inverse;
    }
  }
}
