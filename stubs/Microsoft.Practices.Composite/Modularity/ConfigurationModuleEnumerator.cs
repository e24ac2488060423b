// Stand-in for the Composite Application Library's ConfigurationModuleEnumerator (not served):
// the modules of the configuration file.
using System.Linq;

namespace Microsoft.Practices.Composite.Modularity
{
    public class ConfigurationModuleEnumerator : IModuleEnumerator
    {
        private readonly ConfigurationStore store;

        public ConfigurationModuleEnumerator(ConfigurationStore store)
        {
            this.store = store;
        }

        public ModuleInfo[] GetStartupLoadedModules()
        {
            return store.GetModules().Where(m => m.StartupLoaded).ToArray();
        }
    }
}
