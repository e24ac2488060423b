// Stand-in for the Composite Application Library's region (not served): keeps the views added
// to it and shows the active ones in the control that the region is attached to (a
// ContentControl holds one active view, the last activated; an ItemsControl all active views).
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using Microsoft.Practices.Composite.Regions;
using IViewsCollection = Microsoft.Practices.Prism.Regions.IViewsCollection;

namespace Microsoft.Practices.Composite.Wpf.Regions
{
    public class Region : IRegion
    {
        private readonly Dictionary<string, object> views = new Dictionary<string, object>();
        private readonly List<object> activeViews = new List<object>();

        public Region(object control)
        {
            Control = control;
        }

        public object Control { get; private set; }

        public IViewsCollection ActiveViews
        {
            get { return new ViewsCollection(activeViews.ToList()); }
        }

        public void Add(object view, string viewName)
        {
            views[viewName ?? view.GetHashCode().ToString()] = view;
        }

        public void Activate(object view)
        {
            var contentControl = Control as ContentControl;
            if (contentControl != null)
            {
                activeViews.Clear();
            }
            if (!activeViews.Contains(view))
            {
                activeViews.Add(view);
            }
            if (contentControl != null)
            {
                contentControl.Content = view;
            }
            var itemsControl = Control as ItemsControl;
            if (itemsControl != null && !itemsControl.Items.Contains(view))
            {
                itemsControl.Items.Add(view);
            }
        }

        public void Deactivate(object view)
        {
            activeViews.Remove(view);
            var contentControl = Control as ContentControl;
            if (contentControl != null && contentControl.Content == view)
            {
                contentControl.Content = activeViews.Count > 0 ? activeViews[activeViews.Count - 1] : null;
            }
            var itemsControl = Control as ItemsControl;
            if (itemsControl != null)
            {
                itemsControl.Items.Remove(view);
            }
        }

        /// <summary>Takes the view out of the region, deactivating it first.</summary>
        public void Remove(object view)
        {
            Deactivate(view);
            foreach (var name in views.Where(pair => pair.Value == view).Select(pair => pair.Key).ToList())
            {
                views.Remove(name);
            }
        }

        private class ViewsCollection : IViewsCollection
        {
            private readonly List<object> items;

            public ViewsCollection(List<object> items)
            {
                this.items = items;
            }

            public bool Contains(object value)
            {
                return items.Contains(value);
            }

            public IEnumerator<object> GetEnumerator()
            {
                return items.GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator()
            {
                return items.GetEnumerator();
            }
        }
    }
}
