// Stand-in for the Composite Application Library's IModuleLoader (not served): the steps of module
// loading that the application's bootstrapper drives itself.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModuleLoader
    {
        /// <summary>Module types by their ModuleInfo.ModuleType name, filled by LoadAssembliesAndTypes.</summary>
        IDictionary<string, Type> initializedModules { get; }

        IList<ModuleInfo> GetModulesLoadOrder(IEnumerable<ModuleInfo> modules);

        IEnumerable<ModuleInfo> LoadAssembliesAndTypes(IEnumerable<ModuleInfo> modules);

        object CreateModule(Type moduleType);

        void HandleModuleLoadError(ModuleInfo moduleInfo, string assemblyName, Exception exception);
    }
}
