/*
 * A BindingList that a DataGridView can sort by clicking a column header: the rows are ordered by
 * the bound property, ascending or descending, and RemoveSort gives back the order they had.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;

namespace CaltaTia.BasePublic
{
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool _IsSorted = false;
        private ListSortDirection _SortDirection = ListSortDirection.Ascending;
        private PropertyDescriptor _SortProperty = null;
        private List<T> _lstOriginal = null;

        public SortableBindingList()
        {
        }

        protected override bool SupportsSortingCore
        {
            get { return true; }
        }

        protected override bool IsSortedCore
        {
            get { return _IsSorted; }
        }

        protected override ListSortDirection SortDirectionCore
        {
            get { return _SortDirection; }
        }

        protected override PropertyDescriptor SortPropertyCore
        {
            get { return _SortProperty; }
        }

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // With the parameterless constructor, BindingList keeps its items in a List<T>, so the
            // cast holds and Sort works in place.
            List<T> lstItems = (List<T>)this.Items;
            // The snapshot is taken only before the first sort. Re-sorting by another column still
            // restores the order from before any sort.
            if (_lstOriginal == null)
            {
                _lstOriginal = new List<T>(lstItems);
            }
            lstItems.Sort(delegate(T x, T y)
            {
                // Comparer.Default uses IComparable; null sorts before any value, and values that
                // cannot be compared throw. List.Sort is not stable, so rows with equal keys may
                // change places.
                int nResult = Comparer.Default.Compare(prop.GetValue(x), prop.GetValue(y));
                return direction == ListSortDirection.Ascending ? nResult : -nResult;
            });
            _SortProperty = prop;
            _SortDirection = direction;
            _IsSorted = true;
            // Reset makes a bound grid redraw every row.
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            if (_lstOriginal != null)
            {
                this.Items.Clear();
                foreach (T item in _lstOriginal)
                {
                    this.Items.Add(item);
                }
                // Dropping the snapshot lets the next sort take a fresh one.
                _lstOriginal = null;
            }
            _IsSorted = false;
            _SortProperty = null;
            this.OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }
    }
}
