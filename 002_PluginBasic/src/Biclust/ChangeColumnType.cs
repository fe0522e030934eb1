/*
 * Four column change kinds, Left, Right, Single and Unrestricted, with no values set, so they run
 * from 0 to 3.
 */
using System;
using PerseusApi.Matrix;
using BaseLib.Param;
using BaseLib.Util;
using Parameter = BaseLib.Param.Parameter;

namespace PluginBasic.Biclust {
    internal enum ChangeColumnType {
        Left,
        Right,
        Single,
        Unrestricted
    }
}
