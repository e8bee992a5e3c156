// Stand-in for the maker's shared library BELNOLIOExtras (not served): only the members CalvaFen calls.
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace BELNOLIOExtras.Generics
{
    /// <summary>A binding list that a DataGridView can sort by clicking a column header.</summary>
    public class SortableBindingList<T> : BindingList<T>
    {
        private bool sorted;
        private ListSortDirection direction;
        private PropertyDescriptor property;

        public SortableBindingList(IList<T> items) : base(items.ToList())
        {
        }

        protected override bool SupportsSortingCore => true;
        protected override bool IsSortedCore => sorted;
        protected override ListSortDirection SortDirectionCore => direction;
        protected override PropertyDescriptor SortPropertyCore => property;

        protected override void ApplySortCore(PropertyDescriptor prop, ListSortDirection dir)
        {
            var ordered = dir == ListSortDirection.Ascending
                ? Items.OrderBy(i => prop.GetValue(i)).ToList()
                : Items.OrderByDescending(i => prop.GetValue(i)).ToList();
            Items.Clear();
            ordered.ForEach(Items.Add);
            property = prop;
            direction = dir;
            sorted = true;
            OnListChanged(new ListChangedEventArgs(ListChangedType.Reset, -1));
        }

        protected override void RemoveSortCore()
        {
            sorted = false;
        }
    }
}
