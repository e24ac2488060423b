using System;
using System.Collections.Generic;
using System.Reflection.Metadata;
using System.Runtime.Serialization;

namespace JaldeMex.CustomerSoftware.Kernel.Project
{
    /// <summary>
    /// Lets the binary formatter read back only the types a project file is written with: the program's own types
    /// and the framework values and collections that the project, its diagram and its settings hold (with the
    /// comparers the dictionaries write, and the declared element types of their arrays and lists). Any other type
    /// in the file fails the load.
    /// </summary>
    internal sealed class ProjectSerializationBinder : SerializationBinder
    {
        private static readonly HashSet<string> FrameworkTypes = new HashSet<string>(StringComparer.Ordinal)
        {
            "System.Boolean", "System.Char", "System.SByte", "System.Byte", "System.Int16", "System.UInt16", "System.Int32",
            "System.UInt32", "System.Int64", "System.UInt64", "System.Single", "System.Double", "System.Decimal",
            "System.DateTime", "System.TimeSpan", "System.String", "System.Guid", "System.Nullable`1", "System.Object",
            "System.IComparable", "System.Type", "System.Collections.Hashtable", "System.Collections.Generic.List`1",
            "System.Collections.Generic.Dictionary`2", "System.Collections.Generic.KeyValuePair`2",
            "System.Collections.Generic.GenericEqualityComparer`1", "System.Collections.Generic.ObjectEqualityComparer`1",
            "System.Collections.Generic.EnumEqualityComparer`1", "System.Collections.ObjectModel.Collection`1",
            "System.Collections.ObjectModel.ObservableCollection`1", "System.Collections.ObjectModel.ObservableCollection`1+SimpleMonitor"
        };

        /// <summary>
        /// Refuses a type that no project file is written with; an allowed one is left to the formatter to load.
        /// </summary>
        public override Type BindToType(string assemblyName, string typeName)
        {
            if (!IsAllowed(TypeName.Parse((typeName + ", " + assemblyName).AsSpan())))
            {
                throw new SerializationException(typeName);
            }

            return null;
        }

        private static bool IsAllowed(TypeName type)
        {
            if (type.IsArray)
            {
                return IsAllowed(type.GetElementType());
            }

            if (type.IsConstructedGenericType)
            {
                foreach (TypeName argument in type.GetGenericArguments())
                {
                    if (!IsAllowed(argument))
                    {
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
