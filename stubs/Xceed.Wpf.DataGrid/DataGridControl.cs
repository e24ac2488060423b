// Stand-in for the Xceed DataGrid for WPF (paid, not served): a plain items control with columns, a
// current item and column, cell-range selection and a saved layout; rows are DataRow containers.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using Xceed.Wpf.DataGrid.Settings;

namespace Xceed.Wpf.DataGrid
{
    public class DataGridCurrentChangedEventArgs : EventArgs
    {
    }

    public class DataGridSelectionChangedEventArgs : EventArgs
    {
    }

    /// <summary>A range of item indexes, both ends included.</summary>
    public struct SelectionRange
    {
        public SelectionRange(int startIndex, int endIndex)
            : this()
        {
            StartIndex = startIndex;
            EndIndex = endIndex;
        }

        public int StartIndex { get; private set; }

        public int EndIndex { get; private set; }
    }

    public struct SelectionCellRange
    {
        public SelectionCellRange(SelectionRange itemRange)
            : this()
        {
            ItemRange = itemRange;
        }

        public SelectionRange ItemRange { get; private set; }
    }

    /// <summary>The container of one item in the grid.</summary>
    public class DataRow : ContentControl
    {
        public bool HasValidationError { get; internal set; }

        /// <summary>
        /// A click on a row makes its item the grid's current item (after the grid's own mouse-down handlers) and the
        /// clicked cell's column the current column; with Shift the selection spans the rows from the one that was current.
        /// </summary>
        protected override void OnPreviewMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            base.OnPreviewMouseLeftButtonDown(e);
            DataGridControl grid = ItemsControl.ItemsControlFromItemContainer(this) as DataGridControl;
            if (grid == null)
                return;
            int anchor = grid.CurrentItem == null ? -1 : grid.Items.IndexOf(grid.CurrentItem);
            grid.CurrentItem = grid.ItemContainerGenerator.ItemFromContainer(this);
            int index = grid.Items.IndexOf(grid.CurrentItem);
            if ((Keyboard.Modifiers & ModifierKeys.Shift) != 0 && anchor >= 0 && index >= 0)
            {
                grid.SelectedCellRanges.Clear();
                grid.SelectedCellRanges.Add(new SelectionCellRange(new SelectionRange(Math.Min(anchor, index), Math.Max(anchor, index))));
            }
            StackPanel cells = Content as StackPanel;
            DependencyObject cell = e.OriginalSource as DependencyObject;
            while (cells != null && cell != null && !cells.Children.Contains(cell as UIElement))
                cell = cell is Visual ? VisualTreeHelper.GetParent(cell) : LogicalTreeHelper.GetParent(cell);
            if (cell != null && cells != null)
                grid.CurrentColumn = grid.VisibleColumns[cells.Children.IndexOf((UIElement)cell)];
        }
    }

    public class DataGridControl : ItemsControl
    {
        private object currentItem;
        private ColumnBase currentColumn;

        public DataGridControl()
        {
            Columns = new ColumnCollection();
            SelectedCellRanges = new List<SelectionCellRange>();
        }

        public event EventHandler<DataGridCurrentChangedEventArgs> CurrentChanged;

        public event EventHandler<DataGridSelectionChangedEventArgs> SelectionChanged;

        public ColumnCollection Columns { get; private set; }

        public ReadOnlyObservableCollection<ColumnBase> VisibleColumns
        {
            get { return Columns.VisibleColumns; }
        }

        public IList<SelectionCellRange> SelectedCellRanges { get; private set; }

        public ColumnBase CurrentColumn
        {
            get { return currentColumn; }
            set { currentColumn = value; }
        }

        /// <summary>Setting the current item selects its row.</summary>
        public object CurrentItem
        {
            get { return currentItem; }
            set
            {
                if (Equals(currentItem, value))
                    return;
                currentItem = value;
                SelectedCellRanges.Clear();
                int index = value == null ? -1 : Items.IndexOf(value);
                if (index >= 0)
                    SelectedCellRanges.Add(new SelectionCellRange(new SelectionRange(index, index)));
                if (CurrentChanged != null)
                    CurrentChanged(this, new DataGridCurrentChangedEventArgs());
                if (SelectionChanged != null)
                    SelectionChanged(this, new DataGridSelectionChangedEventArgs());
            }
        }

        public void BringItemIntoView(object item)
        {
            FrameworkElement container = GetContainerFromItem(item) as FrameworkElement;
            if (container != null)
                container.BringIntoView();
        }

        public DependencyObject GetContainerFromItem(object item)
        {
            return item == null ? null : ItemContainerGenerator.ContainerFromItem(item);
        }

        protected override DependencyObject GetContainerForItemOverride()
        {
            return new DataRow();
        }

        protected override bool IsItemItsOwnContainerOverride(object item)
        {
            return item is DataRow;
        }

        /// <summary>
        /// A row shows one cell per visible column: the item's value of the column's field (an item
        /// property of the grid's DataGridCollectionView) in the column's cell template. Without
        /// columns the row shows the item itself.
        /// </summary>
        protected override void PrepareContainerForItemOverride(DependencyObject element, object item)
        {
            base.PrepareContainerForItemOverride(element, item);
            DataGridCollectionView view = ItemsSource as DataGridCollectionView;
            if (view == null || VisibleColumns.Count == 0)
                return;
            StackPanel cells = new StackPanel { Orientation = Orientation.Horizontal };
            foreach (ColumnBase column in VisibleColumns)
            {
                DataGridItemPropertyBase property = null;
                foreach (DataGridItemPropertyBase candidate in view.ItemProperties)
                {
                    if (candidate.Name == column.FieldName)
                        property = candidate;
                }
                cells.Children.Add(new ContentPresenter
                {
                    Content = property == null ? null : property.GetValue(item),
                    ContentTemplate = column.CellContentTemplate,
                    MinWidth = 60
                });
            }
            ((DataRow)element).Content = cells;
        }

        /// <summary>Saves the column order and the sorting that the settings name.</summary>
        public void SaveUserSettings(SettingsRepository settings, UserSettings userSettings)
        {
            if ((userSettings & UserSettings.ColumnPositions) != 0)
            {
                settings.ColumnOrder.Clear();
                foreach (ColumnBase column in Columns)
                    settings.ColumnOrder.Add(column.FieldName);
            }
            ICollectionView view = ItemsSource as ICollectionView;
            if ((userSettings & UserSettings.Sorting) != 0 && view != null)
            {
                settings.SortOrder.Clear();
                foreach (SortDescription sort in view.SortDescriptions)
                    settings.SortOrder.Add((sort.Direction == ListSortDirection.Descending ? "-" : string.Empty) + sort.PropertyName);
            }
        }

        /// <summary>Puts back the column order and the sorting that were saved.</summary>
        public void LoadUserSettings(SettingsRepository settings, UserSettings userSettings)
        {
            if ((userSettings & UserSettings.ColumnPositions) != 0)
            {
                int position = 0;
                foreach (string fieldName in settings.ColumnOrder)
                {
                    ColumnBase column = Columns[fieldName];
                    if (column == null)
                        continue;
                    Columns.Move(Columns.IndexOf(column), position);
                    position++;
                }
            }
            ICollectionView view = ItemsSource as ICollectionView;
            if ((userSettings & UserSettings.Sorting) != 0 && view != null && settings.SortOrder.Count > 0)
            {
                view.SortDescriptions.Clear();
                foreach (string sort in settings.SortOrder)
                {
                    bool descending = sort.StartsWith("-", StringComparison.Ordinal);
                    view.SortDescriptions.Add(new SortDescription(descending ? sort.Substring(1) : sort, descending ? ListSortDirection.Descending : ListSortDirection.Ascending));
                }
            }
        }
    }
}
