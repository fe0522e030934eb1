namespace PerseusLib.Data {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Runtime.Serialization;
    using PerseusApi.Generic;

    /// <summary>
    /// Lets a session file name only the types a session holds: those of this library, of the
    /// plug-in API and of the plug-ins, plain values, arrays, the generic collections with their
    /// comparers, colours, bitmaps and delegates (a multi-scatter result's table keeps one). Any
    /// other type stops the reading with a SerializationException before an object of it is made.
    /// </summary>
    internal class SessionBinder : SerializationBinder {
        private static readonly HashSet<string> frameworkTypes = new HashSet<string> {
            "System.Object", "System.String", "System.TimeSpan", "System.Tuple`2", "System.Collections.Generic.List`1",
            "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.HashSet`1",
            "System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.ObjectEqualityComparer`1",
            "System.Drawing.Color", "System.Drawing.Bitmap", "System.DelegateSerializationHolder",
            "System.DelegateSerializationHolder+DelegateEntry", "System.Reflection.MemberInfoSerializationHolder"
        };

        public override Type BindToType(string assemblyName, string typeName) {
            Type type = Type.GetType(typeName + ", " + assemblyName);
            if (type == null || !IsAllowed(type)) {
                throw new SerializationException("A session cannot hold " + typeName + ".");
            }
            return type;
        }

        private static bool IsAllowed(Type type) {
            if (type.HasElementType) return IsAllowed(type.GetElementType());
            if (type.IsGenericType && !type.IsGenericTypeDefinition) {
                return IsAllowed(type.GetGenericTypeDefinition()) && type.GetGenericArguments().All(IsAllowed);
            }
            if (type.IsPrimitive || type.IsEnum || frameworkTypes.Contains(type.FullName)) return true;
            // Plug-ins are the PLUGIN*.DLL and PERSEUSPLUGIN*.DLL files that PerseusUtil loads.
            string name = type.Assembly.GetName().Name.ToUpperInvariant();
            return type.Assembly == typeof(SessionInfo).Assembly || type.Assembly == typeof(IAnalysisResult).Assembly ||
                name.StartsWith("PLUGIN") || name.StartsWith("PERSEUSPLUGIN");
        }
    }
}
