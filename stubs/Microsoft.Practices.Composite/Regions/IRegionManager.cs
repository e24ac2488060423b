// Stand-in for the Composite Application Library's IRegionManager (not served).
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionManager
    {
        IRegionCollection Regions { get; }
    }
}
