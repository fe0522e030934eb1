using System.Linq;
using System.Reflection;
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

        /// <summary>
        /// A private field of a result whose class keeps what it shows to itself.
        /// </summary>
        internal static T Field<T>(object result, string name) {
            return (T)result.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(result);
        }
    }
}
