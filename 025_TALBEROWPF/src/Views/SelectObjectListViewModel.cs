/*
 * Wraps each object of a sequence in an item view model that carries a selection flag, and gives
 * back the objects whose flag is set. Items are built once in the constructor, in the order the
 * sequence yields them.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using TALBERO.WPF.ViewModels;

namespace TALBERO.WPF.Views
{
    /// <summary>
    /// The list SelectObjectListDialog shows: one check box per object, none ticked at first.
    /// </summary>
    public class SelectObjectListViewModel<T> : ViewModel
    {
        private readonly ObservableCollection<SelectObjectItemViewModel<T>> items;

        public SelectObjectListViewModel(IEnumerable<T> objects)
        {
            if (objects == null)
                throw new ArgumentNullException("objects");

            // The sequence is read once here, and each element, duplicates included, gets its own
            // item.
            items = new ObservableCollection<SelectObjectItemViewModel<T>>(
                objects.Select(o => new SelectObjectItemViewModel<T>(o)));
        }

        public ObservableCollection<SelectObjectItemViewModel<T>> Items
        {
            get { return items; }
        }

        /// <summary>
        /// The ticked objects, in list order.
        /// </summary>
        public IEnumerable<T> SelectedItems
        {
            // Only items whose IsSelected equals true are taken. ToList copies them when read, so
            // a result already obtained does not follow later ticks.
            get { return items.Where(i => i.IsSelected == true).Select(i => i.Item).ToList(); }
        }
    }

    public class SelectObjectItemViewModel<T> : SelectedObjectViewModel
    {
        public SelectObjectItemViewModel(T item)
        {
            Item = item;
        }

        public T Item { get; private set; }
    }
}
