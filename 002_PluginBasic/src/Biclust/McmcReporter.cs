using System;
using System.Threading;

namespace PluginBasic.Biclust {
    /// <summary>
    /// Links a running annealing to the form that controls it: the form sets the state, the run
    /// reports its progress and asks whether to go on.
    /// </summary>
    public class McmcReporter {
        private volatile PlayerState state = PlayerState.NotRunning;

        public PlayerState State {
            get { return state; }
            set { state = value; }
        }

        /// <summary>
        /// Raised on the thread of the run with the number of temperatures done, the temperature
        /// and the energy.
        /// </summary>
        public event Action<int, double, double> Reported;

        internal void Update(int step, double temperature, double energy) {
            Action<int, double, double> reported = Reported;
            if (reported != null) {
                reported(step, temperature, energy);
            }
        }

        /// <summary>
        /// Waits while the run is paused; false when it is to end.
        /// </summary>
        internal bool Continue() {
            while (state == PlayerState.Paused) {
                Thread.Sleep(50);
            }
            return state == PlayerState.Running;
        }
    }
}
