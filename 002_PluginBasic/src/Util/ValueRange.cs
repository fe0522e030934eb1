using System;
using System.Collections;

namespace PluginBasic.Util {
    /// <summary>
    /// The span of values that the views scale their colours and axes to.
    /// </summary>
    internal static class ValueRange {
        /// <summary>
        /// The smallest and the largest of the float values that is finite; 0 and 1 when there is
        /// none.
        /// </summary>
        internal static void Get(IEnumerable values, out double min, out double max) {
            min = double.MaxValue;
            max = double.MinValue;
            foreach (float f in values) {
                if (float.IsNaN(f) || float.IsInfinity(f)) {
                    continue;
                }
                min = Math.Min(min, f);
                max = Math.Max(max, f);
            }
            if (min > max) {
                min = 0;
                max = 1;
            }
        }
    }
}
