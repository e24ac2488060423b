// Stand-in for Prism's IRegionCollection (Prism is not served): regions looked up by name.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegionCollection
    {
        IRegion this[string regionName] { get; }
    }
}
