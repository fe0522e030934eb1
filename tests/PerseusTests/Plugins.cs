using System.Linq;
using PerseusApi.Generic;
using PerseusLib;

namespace PerseusTests {
    /// <summary>
    /// The plug-ins as the main window finds them: the active ones in the Plugin*.dll files beside
    /// the program.
    /// </summary>
    internal static class Plugins {
        internal static T Get<T>(string name) where T : IActivity {
            return PerseusUtil.GetActivePlugins().OfType<T>().Single(p => p.Name == name);
        }
    }
}
