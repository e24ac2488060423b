// Stand-in for the Composite Application Library's ModuleInfo (not served): one module of the
// application's module list.
namespace Microsoft.Practices.Composite.Modularity
{
    public class ModuleInfo
    {
        public ModuleInfo(string assemblyFile, string moduleType, string moduleName, bool startupLoaded, params string[] dependsOn)
        {
            AssemblyFile = assemblyFile;
            ModuleType = moduleType;
            ModuleName = moduleName;
            StartupLoaded = startupLoaded;
            DependsOn = dependsOn ?? new string[0];
        }

        public string AssemblyFile { get; private set; }

        public string ModuleType { get; private set; }

        public string ModuleName { get; private set; }

        public bool StartupLoaded { get; private set; }

        public string[] DependsOn { get; private set; }
    }
}
