// Stand-in for the Xceed.Wpf.Toolkit library's property grid items source, which no package
// registry here serves: only the types and members this program calls.
using System.Collections.Generic;

namespace Xceed.Wpf.Toolkit.PropertyGrid.Attributes
{
    /// <summary>
    /// Gives the values a property grid offers for a property.
    /// </summary>
    public interface IItemsSource
    {
        ItemCollection GetValues();
    }

    /// <summary>
    /// One value with the text shown for it.
    /// </summary>
    public class Item
    {
        public object Value { get; set; }

        public string DisplayName { get; set; }
    }

    /// <summary>
    /// The values of an items source, in the order they were added.
    /// </summary>
    public class ItemCollection : List<Item>
    {
        public void Add(object value, string displayName)
        {
            Add(new Item { Value = value, DisplayName = displayName });
        }
    }
}
