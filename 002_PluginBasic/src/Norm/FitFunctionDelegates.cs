/*
 * Delegates over a parameter array a: one returns values, one outputs y and dyda.
 */
using PerseusApi.Matrix;
using BaseLib.Param;
using BaseLib.Util;
using PluginBasic;

namespace PluginBasic.Norm {
    public delegate double[] FuncsX(double[] a);

    public delegate void MrqminFuncX(double[] a, out double[] y, out double[,] dyda, int na);
}
