/*
 * Two enums: three not-covered penalties, and three player states (running, paused, not running).
 */
using BaseLib.Util;

namespace PluginBasic.Biclust {
    public enum NotCoveredPenalty {
        DistanceToZero,
        PositiveDistanceToZero,
        Constant
    }

    public enum PlayerState {
        Running,
        Paused,
        NotRunning
    }
}
