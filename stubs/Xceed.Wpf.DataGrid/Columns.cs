// Stand-in for the Xceed DataGrid (paid, not served): the grid's columns.
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Windows;
using System.Windows.Controls;

namespace Xceed.Wpf.DataGrid
{
    public abstract class ColumnBase : DependencyObject
    {
        private bool visible = true;

        public int Index { get; internal set; }

        public string FieldName { get; set; }

        public object Title { get; set; }

        public bool Visible
        {
            get { return visible; }
            set
            {
                visible = value;
                if (Owner != null)
                    Owner.UpdateVisibleColumns();
            }
        }

        public bool AllowAutoFilter { get; set; }

        public bool AllowSort { get; set; }

        public bool AllowGroup { get; set; }

        public bool ShowInColumnChooser { get; set; }

        public DataTemplate CellContentTemplate { get; set; }

        public Style AutoFilterControlStyle { get; set; }

        public bool HasValidationError { get; internal set; }

        internal ColumnCollection Owner { get; set; }
    }

    public class Column : ColumnBase
    {
    }

    public class ColumnCollection : ObservableCollection<ColumnBase>
    {
        private readonly ObservableCollection<ColumnBase> visibleColumns = new ObservableCollection<ColumnBase>();

        public ColumnCollection()
        {
            VisibleColumns = new ReadOnlyObservableCollection<ColumnBase>(visibleColumns);
        }

        internal ReadOnlyObservableCollection<ColumnBase> VisibleColumns { get; private set; }

        public ColumnBase this[string fieldName]
        {
            get
            {
                foreach (ColumnBase column in this)
                {
                    if (column.FieldName == fieldName)
                        return column;
                }
                return null;
            }
        }

        protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
        {
            // A column keeps the index it was added at when a saved layout moves it: its callers read their data by it.
            for (int i = 0; i < Count; i++)
            {
                if (e.Action != NotifyCollectionChangedAction.Move)
                    this[i].Index = i;
                this[i].Owner = this;
            }
            UpdateVisibleColumns();
            base.OnCollectionChanged(e);
        }

        internal void UpdateVisibleColumns()
        {
            visibleColumns.Clear();
            foreach (ColumnBase column in this)
            {
                if (column.Visible)
                    visibleColumns.Add(column);
            }
        }
    }

    /// <summary>The header cell of a column.</summary>
    public class ColumnManagerCell : ContentControl
    {
        public string FieldName { get; set; }
    }

    /// <summary>The drop-down that lists a column's distinct values to filter on.</summary>
    public class AutoFilterControl : Control
    {
        public static readonly DependencyProperty ClearAutoFilterTextProperty =
            DependencyProperty.Register("ClearAutoFilterText", typeof(string), typeof(AutoFilterControl), new PropertyMetadata("(Clear filters)"));

        public string ClearAutoFilterText
        {
            get { return (string)GetValue(ClearAutoFilterTextProperty); }
            set { SetValue(ClearAutoFilterTextProperty, value); }
        }
    }
}
