// Stand-in for Prism's IModule (Prism is not served): a module that the application initializes.
namespace Microsoft.Practices.Prism.Modularity
{
    public interface IModule
    {
        void Initialize();
    }
}
