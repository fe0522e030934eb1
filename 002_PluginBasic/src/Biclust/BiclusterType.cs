/*
 * Four kinds of bicluster: unrestricted, time series, periodic time series and complete rows.
 */
using PerseusApi.Matrix;
using BaseLib.Param;
using BaseLib.Util;

namespace PluginBasic.Biclust {
    public enum BiclusterType {
        Unrestricted,
        TimeSeries,
        TimeSeriesPeriodic,
        CompleteRows
    }
}
