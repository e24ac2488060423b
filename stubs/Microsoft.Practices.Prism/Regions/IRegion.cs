// Stand-in for Prism's IRegion (Prism is not served): a named place in the shell that holds views.
namespace Microsoft.Practices.Prism.Regions
{
    public interface IRegion
    {
        void Add(object view, string viewName);

        void Activate(object view);

        void Deactivate(object view);

        void Remove(object view);

        IViewsCollection ActiveViews { get; }
    }
}
