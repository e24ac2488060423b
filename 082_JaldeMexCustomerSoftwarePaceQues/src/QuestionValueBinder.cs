namespace JaldeMex.CustomerSoftware.Pace.QuestionForms {
    using System;
    using System.Collections.Generic;
    using System.Reflection.Metadata;
    using System.Runtime.Serialization;

    /// <summary>
    /// Lets the binary formatter read back only the types a question value is written with: the program's own
    /// types (persons, companies, logos, subscriptions, proxy settings) and the framework types they and the
    /// plain values hold. Any other type in a form file or a backup fails the read.
    /// </summary>
    internal sealed class QuestionValueBinder : SerializationBinder {
        private static readonly HashSet<string> FrameworkTypes = new HashSet<string>(StringComparer.Ordinal) {
            "System.Boolean", "System.Char", "System.SByte", "System.Byte", "System.Int16", "System.UInt16", "System.Int32",
            "System.UInt32", "System.Int64", "System.UInt64", "System.Single", "System.Double", "System.Decimal",
            "System.DateTime", "System.TimeSpan", "System.String", "System.Guid", "System.Nullable`1", "System.Uri",
            "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.GenericEqualityComparer`1", "System.Drawing.Bitmap"
        };

        /// <summary>
        /// Refuses a type that no question value is written with; an allowed one is left to the formatter to load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName) {
            if (!IsAllowed(TypeName.Parse((typeName + ", " + assemblyName).AsSpan()))) {
                throw new SerializationException(typeName);
            }

            return null;
        }

        private static bool IsAllowed(TypeName type) {
            if (type.IsArray) {
                return IsAllowed(type.GetElementType());
            }

            if (type.IsConstructedGenericType) {
                foreach (TypeName argument in type.GetGenericArguments()) {
                    if (!IsAllowed(argument)) {
                        return false;
                    }
                }

                type = type.GetGenericTypeDefinition();
            }

            return (type.AssemblyName != null && type.AssemblyName.Name.StartsWith("JaldeMex.", StringComparison.Ordinal))
                || FrameworkTypes.Contains(type.FullName);
        }
    }
}
