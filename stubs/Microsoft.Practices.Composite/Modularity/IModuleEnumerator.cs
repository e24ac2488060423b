// Stand-in for the Composite Application Library's IModuleEnumerator (not served).
namespace Microsoft.Practices.Composite.Modularity
{
    public interface IModuleEnumerator
    {
        ModuleInfo[] GetStartupLoadedModules();
    }
}
