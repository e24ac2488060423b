// Stand-in for the Composite Application Library's IRegionCollection (not served).
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }

        bool Remove(string regionName);
    }
}
