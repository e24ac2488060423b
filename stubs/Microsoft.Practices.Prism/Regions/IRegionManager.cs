// Stand-in for Prism's IRegionManager (Prism is not served): the regions of the shell, by name.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
