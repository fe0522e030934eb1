/*
 * A serializable holder of x and y coordinate arrays, each with its own upper and lower error
 * arrays.
 */
using BaseLib;
using BaseLib.Num;
using System;

namespace PluginBasic.Scatter
{
  [Serializable]
  public class PolygonData
  {
    public double[] x;
    public double[] xErrUp;
    public double[] xErrDown;
    public double[] y;
    public double[] yErrUp;
    public double[] yErrDown;
  }
}
