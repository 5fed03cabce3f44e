using System.Collections.ObjectModel;

namespace TALBERO.WPF.PropertyGrid
{
   /// <summary>
   /// Represents a special <see cref="Item" /> that can contain a collection of items.
   /// </summary>
   public abstract class CompositeItem : Item
   {
      private readonly ObservableCollection<Item> _items = new ObservableCollection<Item>();

      /// <summary>
      /// Returns the collection of items that are contained in this object.
      /// </summary>
      public ObservableCollection<Item> Items
      {
         get { return _items; }
      }

      /// <summary>
      /// Disposes the composite item.
      /// </summary>
      /// <param name="disposing">Whether the method call is the result of direct user code.</param>
      protected override void Dispose(bool disposing)
      {
         // Children are disposed only on an explicit Dispose. The base call comes last because it
         // sets Disposed, which gates this block.
         if (!Disposed)
         {
            if (disposing)
            {
               foreach (Item item in Items)
               {
                  item.Dispose();
               }
            }
         }
         base.Dispose(disposing);
      }
   }
}
