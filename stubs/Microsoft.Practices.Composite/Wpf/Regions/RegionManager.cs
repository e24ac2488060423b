// Stand-in for the Composite Application Library's RegionManager (not served): the regions by
// name, for code written against this library or against Prism 4. A control becomes a region
// once it has both a RegionName and a RegionManager; the manager is inherited down the element
// tree, so setting it on the shell serves the regions named inside it.
using System.Collections.Generic;
using System.Windows;
using Microsoft.Practices.Composite.Regions;

namespace Microsoft.Practices.Composite.Wpf.Regions
{
    public class RegionManager : IRegionManager, Microsoft.Practices.Prism.Regions.IRegionManager
    {
        public static readonly DependencyProperty RegionNameProperty = DependencyProperty.RegisterAttached(
            "RegionName", typeof(string), typeof(RegionManager), new PropertyMetadata(null, OnRegionChanged));

        public static readonly DependencyProperty RegionManagerProperty = DependencyProperty.RegisterAttached(
            "RegionManager", typeof(IRegionManager), typeof(RegionManager),
            new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, OnRegionChanged));

        private readonly RegionCollection regions = new RegionCollection();

        public IRegionCollection Regions
        {
            get { return regions; }
        }

        Microsoft.Practices.Prism.Regions.IRegionCollection Microsoft.Practices.Prism.Regions.IRegionManager.Regions
        {
            get { return regions; }
        }

        public static void SetRegionName(DependencyObject regionTarget, string regionName)
        {
            regionTarget.SetValue(RegionNameProperty, regionName);
        }

        private static string GetRegionName(DependencyObject regionTarget)
        {
            return (string)regionTarget.GetValue(RegionNameProperty);
        }

        public static void SetRegionManager(DependencyObject target, IRegionManager value)
        {
            target.SetValue(RegionManagerProperty, value);
        }

        private static void OnRegionChanged(DependencyObject target, DependencyPropertyChangedEventArgs e)
        {
            string name = GetRegionName(target);
            var manager = target.GetValue(RegionManagerProperty) as RegionManager;
            if (name != null && manager != null && !manager.regions.ContainsKey(name))
            {
                manager.regions.Add(name, new Region(target));
            }
        }

        private class RegionCollection : Dictionary<string, IRegion>, IRegionCollection, Microsoft.Practices.Prism.Regions.IRegionCollection
        {
            Microsoft.Practices.Prism.Regions.IRegion Microsoft.Practices.Prism.Regions.IRegionCollection.this[string regionName]
            {
                get { return this[regionName]; }
            }
        }
    }
}
