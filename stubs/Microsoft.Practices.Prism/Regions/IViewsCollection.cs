// Stand-in for Prism's IViewsCollection (Prism is not served): the views of a region.
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    public interface IViewsCollection : IEnumerable<object>
    {
        bool Contains(object value);
    }
}
