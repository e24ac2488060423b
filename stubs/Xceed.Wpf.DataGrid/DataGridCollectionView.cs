// Stand-in for the Xceed DataGrid (paid, not served): the collection view that a grid shows, with the
// item properties that name its columns, the auto-filter values picked in each column, and its XAML source.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Data;

namespace Xceed.Wpf.DataGrid
{
    public enum AutoFilterMode
    {
        None,
        And,
        Or
    }

    public enum FilterCriteriaMode
    {
        None,
        AllFilteredProperties
    }

    public abstract class DataGridItemPropertyBase
    {
        public string Name { get; protected set; }

        public Type DataType { get; protected set; }

        public IEqualityComparer DistinctValuesEqualityComparer { get; set; }

        public abstract object GetValue(object item);
    }

    /// <summary>
    /// A property of the items, read through a path of property names and indexers, such as
    /// "ComponentProperties[2]".
    /// </summary>
    public class DataGridItemProperty : DataGridItemPropertyBase
    {
        public DataGridItemProperty(string name, string valuePath, Type dataType)
        {
            Name = name;
            ValuePath = valuePath;
            DataType = dataType;
        }

        public string ValuePath { get; private set; }

        public override object GetValue(object item)
        {
            object value = item;
            foreach (string part in ValuePath.Split('.'))
            {
                if (value == null)
                    return null;
                string name = part;
                int bracket = part.IndexOf('[');
                string index = null;
                if (bracket >= 0)
                {
                    name = part.Substring(0, bracket);
                    index = part.Substring(bracket + 1, part.Length - bracket - 2);
                }
                if (name.Length > 0)
                {
                    PropertyInfo property = value.GetType().GetProperty(name);
                    value = property == null ? null : property.GetValue(value, null);
                }
                if (index != null && value is IList)
                    value = ((IList)value)[int.Parse(index)];
            }
            return value;
        }
    }

    public class DataGridCollectionView : ListCollectionView
    {
        private readonly Dictionary<string, IList> autoFilterValues = new Dictionary<string, IList>();

        public DataGridCollectionView(IEnumerable source, Type itemType, bool autoCreateItemProperties, bool autoCreateForeignKeyDescriptions)
            : base(source as IList ?? new ArrayList(new List<object>(Cast(source))))
        {
            ItemProperties = new ObservableCollection<DataGridItemPropertyBase>();
            ItemProperties.CollectionChanged += ItemProperties_CollectionChanged;
            base.Filter = PassesAutoFilter;
        }

        /// <summary>The view that a DataGridCollectionViewSource makes over its source.</summary>
        public DataGridCollectionView(IEnumerable source)
            : this(source, null, true, false)
        {
        }

        public ObservableCollection<DataGridItemPropertyBase> ItemProperties { get; private set; }

        public AutoFilterMode AutoFilterMode { get; set; }

        public FilterCriteriaMode FilterCriteriaMode { get; set; }

        /// <summary>The values picked in each column's filter, by item property name.</summary>
        public IDictionary<string, IList> AutoFilterValues
        {
            get { return autoFilterValues; }
        }

        private static IEnumerable<object> Cast(IEnumerable source)
        {
            foreach (object item in source)
                yield return item;
        }

        private void ItemProperties_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            autoFilterValues.Clear();
            foreach (DataGridItemPropertyBase property in ItemProperties)
            {
                ObservableCollection<object> values = new ObservableCollection<object>();
                values.CollectionChanged += delegate { Refresh(); };
                autoFilterValues[property.Name] = values;
            }
        }

        /// <summary>An item is shown when, for the columns with picked values, its value is one of them.</summary>
        private bool PassesAutoFilter(object item)
        {
            if (AutoFilterMode == AutoFilterMode.None)
                return true;
            bool anyFilter = false;
            foreach (DataGridItemPropertyBase property in ItemProperties)
            {
                IList values;
                if (!autoFilterValues.TryGetValue(property.Name, out values) || values.Count == 0)
                    continue;
                anyFilter = true;
                object value = property.GetValue(item);
                bool found = false;
                foreach (object picked in values)
                {
                    if (property.DistinctValuesEqualityComparer != null ? property.DistinctValuesEqualityComparer.Equals(picked, value) : Equals(picked, value))
                    {
                        found = true;
                        break;
                    }
                }
                if (AutoFilterMode == AutoFilterMode.And && !found)
                    return false;
                if (AutoFilterMode == AutoFilterMode.Or && found)
                    return true;
            }
            return AutoFilterMode == AutoFilterMode.And || !anyFilter;
        }
    }

    /// <summary>The XAML source of a grid's items: its view is a DataGridCollectionView over Source.</summary>
    public class DataGridCollectionViewSource : CollectionViewSource
    {
        public DataGridCollectionViewSource()
        {
            CollectionViewType = typeof(DataGridCollectionView);
        }
    }
}
