// Stand-in for the Composite Application Library's ModuleLoader (not served): orders modules by
// their dependencies, loads their assemblies (a relative path from the program's folder) and types, and
// builds them through the container.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Unity;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ModuleLoader : IModuleLoader
    {
        private readonly IUnityContainer container;
        private readonly Dictionary<string, Type> types = new Dictionary<string, Type>();

        public ModuleLoader(IUnityContainer container)
        {
            this.container = container;
        }

        public IDictionary<string, Type> initializedModules
        {
            get { return types; }
        }

        public IList<ModuleInfo> GetModulesLoadOrder(IEnumerable<ModuleInfo> modules)
        {
            var pending = modules.ToList();
            var ordered = new List<ModuleInfo>();
            while (pending.Count > 0)
            {
                var ready = pending.FirstOrDefault(m => m.DependsOn.All(d => ordered.Any(o => o.ModuleName == d) || pending.All(p => p.ModuleName != d)));
                if (ready == null)
                {
                    throw new InvalidOperationException("Cyclic dependency between modules: " + string.Join(", ", pending.Select(m => m.ModuleName)));
                }
                ordered.Add(ready);
                pending.Remove(ready);
            }
            return ordered;
        }

        public IEnumerable<ModuleInfo> LoadAssembliesAndTypes(IEnumerable<ModuleInfo> modules)
        {
            foreach (var module in modules)
            {
                if (!types.ContainsKey(module.ModuleType))
                {
                    if (!string.IsNullOrEmpty(module.AssemblyFile))
                    {
                        Assembly.LoadFrom(Path.GetFullPath(module.AssemblyFile, AppDomain.CurrentDomain.BaseDirectory));
                    }
                    var type = Type.GetType(module.ModuleType)
                        ?? AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(module.ModuleType.Split(',')[0].Trim())).FirstOrDefault(t => t != null);
                    if (type == null)
                    {
                        throw new InvalidOperationException("Module type not found: " + module.ModuleType);
                    }
                    types[module.ModuleType] = type;
                }
                yield return module;
            }
        }

        public object CreateModule(Type moduleType)
        {
            return container.Resolve(moduleType);
        }

        public void HandleModuleLoadError(ModuleInfo moduleInfo, string assemblyName, Exception exception)
        {
            throw new InvalidOperationException(string.Format("Failed to load module {0} from assembly {1}: {2}", moduleInfo.ModuleName, assemblyName, exception.Message), exception);
        }
    }
}
