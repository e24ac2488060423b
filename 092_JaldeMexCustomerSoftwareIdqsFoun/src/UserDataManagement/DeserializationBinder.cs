namespace JaldeMex.CustomerSoftware.IdqsFoundations.UserDataManagement
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Reflection;
	using System.Runtime.Serialization;
	
	/// <summary>
	/// Binder that maps versioned type names to the types of the loaded assemblies
	/// </summary>
    internal sealed class DeserializationBinder : SerializationBinder
    {
		public override Type BindToType(string assemblyName, string typeName)
		{
			var assembly = FindAssembly(assemblyName);
			if (assembly != null)
			{
				// type string will be [NameSpace][Classtype, NamespaceAssemblyname, etc.
				// each versioned assembly qualified name is replaced with the one of the loaded type
				
				var fakeTypeNames = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
				var start = 0;
				var index = typeName.IndexOf("Version=", start);
				while (index != -1)
				{
					// find AQN start
					var startIndex = typeName.Substring(0, index + 1).LastIndexOf('[');
					if (startIndex == -1)
					{
						startIndex = -1;
					}

					// find AQN end
					var endIndex = typeName.IndexOf(']', index);
					if (endIndex == -1)
					{
						endIndex = typeName.Length;
					}

					// get AQN
					var fakeTypeName = typeName.Substring(startIndex + 1, endIndex - startIndex - 1);

					// find type with AQN
					var fakeType = FindType(fakeTypeName);

					// add to map
					if (fakeType != null && !fakeTypeNames.ContainsKey(fakeTypeName))
					{
						fakeTypeNames.Add(fakeTypeName, fakeType);
					}

					// move to next start
					start = index + 1;
					index = typeName.IndexOf("Version=", start);
				}

				// replace all AQNs
				foreach (var fakeTypeName in fakeTypeNames.Keys)
				{
					typeName = typeName.Replace(fakeTypeName, fakeTypeNames[fakeTypeName].AssemblyQualifiedName);
				}

				return assembly.GetType(typeName);
			}

			return null;
		}

		private static Assembly FindAssembly(string assemblyName)
		{
			var oldAssembly = new AssemblyName(assemblyName);
			return AppDomain.CurrentDomain.GetAssemblies().SingleOrDefault(a => a.GetName().Name == oldAssembly.Name);
		}

		private static Type FindType(string typeName)
		{
			// typeName is [NameSpace][Classtype, Namespace, Version=x.x.x.x, Culture=neutral, PublicKeyToken=...
			var parts = typeName.Split(',');
			var assembly = FindAssembly(parts[1]);
			return assembly == null ? null : assembly.GetType(parts[0]);
		}
    }
}
