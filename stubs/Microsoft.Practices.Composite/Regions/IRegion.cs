// Stand-in for the Composite Application Library's IRegion (not served): the same region as
// Prism 4's.
namespace Microsoft.Practices.Composite.Regions
{
    public interface IRegion : Microsoft.Practices.Prism.Regions.IRegion
    {
    }
}
