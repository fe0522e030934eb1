using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Reflection.Emit;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;

namespace PerseusTests {
    /// <summary>
    /// An analysis result of PluginBasic implements IAnalysisResult of BaseLib, whose
    /// CreateUiElement returns a WPF UIElement. To load such a class .NET compares the two
    /// signatures across the assemblies and so must find the assembly that defines UIElement;
    /// WPF's own cannot be loaded here (neither its reference assemblies nor its Windows-only
    /// runtime ones). So when PresentationCore is asked for, an assembly is made that holds only
    /// the empty type names listed here: enough to load the result classes, while nothing of WPF
    /// can run (a test that called CreateUiElement would fail, as it should). The table models
    /// name WPF's Visibility enum in a parameter, so that name is there too, as an enum with no
    /// values, for the calls whose argument the compiler wrote as a constant.
    /// </summary>
    internal static class UiTypeNames {
        private static readonly Dictionary<string, string[]> typeNames = new Dictionary<string, string[]> {
            { "PresentationCore", new[] { "System.Windows.UIElement" } }
        };

        private static readonly Dictionary<string, string[]> enumNames = new Dictionary<string, string[]> {
            { "PresentationCore", new[] { "System.Windows.Visibility" } }
        };

        [ModuleInitializer]
        internal static void Register() {
            AssemblyLoadContext.Default.Resolving += (context, name) =>
                typeNames.TryGetValue(name.Name, out string[] types) ? Create(context, name.Name, types) : null;
        }

        private static Assembly Create(AssemblyLoadContext context, string assemblyName, string[] types) {
            var builder = new PersistedAssemblyBuilder(new AssemblyName(assemblyName), typeof(object).Assembly);
            ModuleBuilder module = builder.DefineDynamicModule(assemblyName);
            foreach (string type in types) {
                module.DefineType(type, TypeAttributes.Public | TypeAttributes.Class).CreateType();
            }
            if (enumNames.TryGetValue(assemblyName, out string[] enums)) {
                foreach (string type in enums) {
                    module.DefineEnum(type, TypeAttributes.Public, typeof(int)).CreateType();
                }
            }
            var stream = new MemoryStream();
            builder.Save(stream);
            stream.Position = 0;
            return context.LoadFromStream(stream);
        }
    }
}
