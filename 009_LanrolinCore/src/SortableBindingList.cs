/*
 * Adds sorting to BindingList so that a bound grid can sort by a column. ApplySortCore orders the
 * items by the chosen property's value, refills the inner list in that order and raises a Reset so
 * the grid redraws. RemoveSortCore only clears the sort state and keeps the current order.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Lanrolin.Core
{
    /// <summary>
    /// A BindingList that a DataGridView can sort by clicking a column header.
    /// </summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool isSorted;
        private ListSortDirection sortDirection;
        private PropertyDescriptor sortProperty;

        public SortableBindingList()
        {
        }

        /// <summary>
        /// The items are copied into a new list first, so this list does not wrap the caller's
        /// collection.
        /// </summary>
        public SortableBindingList(IEnumerable<T> items) : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;

        protected override bool IsSortedCore => isSorted;

        protected override ListSortDirection SortDirectionCore => sortDirection;

        protected override PropertyDescriptor SortPropertyCore => sortProperty;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection direction)
        {
            // OrderBy is stable, so items with equal values keep their relative order.
            var sorted = direction == ListSortDirection.Ascending
                ? Items.OrderBy(i => prop.GetValue(i)).ToList()
                : Items.OrderByDescending(i => prop.GetValue(i)).ToList();

            Items.Clear();
            foreach (T item in sorted) Items.Add(item);

            sortProperty = prop;
            sortDirection = direction;
            isSorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            isSorted = false;
            sortProperty = null;
        }
    }
}
