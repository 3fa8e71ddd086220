// Stand-in for the DevExpress WPF GridControl (commercial control): a plain ItemsControl that
// lists its rows. It keeps the columns and view set on it, sorts by a field, filters rows through
// CustomRowFilter and finds rows by list index or value; it draws no cells, so the display-text
// and summary events are never raised.
using System;
using System.Collections;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using DevExpress.Data;

namespace DevExpress.Xpf.Grid
{
    public class GridControl : ItemsControl
    {
        public static readonly DependencyProperty ViewProperty =
            DependencyProperty.Register("View", typeof(DataViewBase), typeof(GridControl), new PropertyMetadata(null));

        private EventHandler<RowFilterEventArgs> _customRowFilter;

        public GridControl()
        {
            Columns = new ObservableCollection<GridColumn>();
            Columns.CollectionChanged += OnColumnsChanged;
            DataController = new DataController(this);
        }

        public event EventHandler<ItemsSourceChangedEventArgs> ItemsSourceChanged;

        public event EventHandler<CustomColumnDisplayTextEventArgs> CustomColumnDisplayText;

        public event EventHandler<CustomSummaryEventArgs> CustomSummary;

        public event EventHandler<RowFilterEventArgs> CustomRowFilter
        {
            add
            {
                _customRowFilter += value;
                ApplyRowFilter();
            }
            remove
            {
                _customRowFilter -= value;
                ApplyRowFilter();
            }
        }

        public ObservableCollection<GridColumn> Columns { get; }

        public DataViewBase View
        {
            get { return (DataViewBase)GetValue(ViewProperty); }
            set { SetValue(ViewProperty, value); }
        }

        public DataController DataController { get; }

        public void SortBy(string fieldName)
        {
            Items.SortDescriptions.Clear();
            Items.SortDescriptions.Add(new SortDescription(fieldName, ListSortDirection.Ascending));
        }

        /// <summary>
        /// The row at the given position of the bound list, before sorting and filtering.
        /// </summary>
        public object GetRowByListIndex(int listSourceRowIndex)
        {
            var list = ItemsSource as IList;
            return list != null && listSourceRowIndex >= 0 && listSourceRowIndex < list.Count ? list[listSourceRowIndex] : null;
        }

        protected override void OnItemsSourceChanged(IEnumerable oldValue, IEnumerable newValue)
        {
            base.OnItemsSourceChanged(oldValue, newValue);
            ApplyRowFilter();
            ItemsSourceChanged?.Invoke(this, new ItemsSourceChangedEventArgs(oldValue, newValue));
        }

        private void ApplyRowFilter()
        {
            if (!Items.CanFilter)
                return;
            Items.Filter = _customRowFilter == null ? null : (Predicate<object>)IsRowVisible;
        }

        private bool IsRowVisible(object row)
        {
            var list = ItemsSource as IList;
            // The index comes from IndexOf, so a row equal to an earlier one gets that row's
            // index, and every row gets -1 when ItemsSource is not an IList; the DevExpress grid
            // passes each row's own index in the bound list.
            var args = new RowFilterEventArgs(list?.IndexOf(row) ?? -1);
            _customRowFilter?.Invoke(this, args);
            return !args.Handled || args.Visible;
        }

        private void OnColumnsChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            if (e.OldItems != null)
            {
                foreach (GridColumn column in e.OldItems)
                    RemoveLogicalChild(column);
            }
            if (e.NewItems != null)
            {
                foreach (GridColumn column in e.NewItems)
                    AddLogicalChild(column);
            }
        }
    }
}
