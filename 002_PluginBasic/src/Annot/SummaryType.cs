/*
 * Lists four kinds of summary: median, mean, sum and standard deviation.
 */
using PerseusApi.Document;
using PerseusApi.Generic;
using PerseusApi.Matrix;
using BaseLib.Param;
using BaseLib.Util;

namespace PluginBasic.Annot {
    internal enum SummaryType {
        Median,
        Mean,
        Sum,
        StandardDeviation
    }
}
