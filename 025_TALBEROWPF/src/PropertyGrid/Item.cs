using System;
using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
   /// <summary>
   /// Represents a property grid item.
   /// </summary>
   public abstract class Item : NotificationObject, IDisposable
   {
      private bool _disposed;

      /// <summary>
      /// Returns whether the item has been disposed.
      /// </summary>
      protected bool Disposed
      {
         get { return _disposed; }
      }

      /// <summary>
      /// Disposes the item.
      /// </summary>
      /// <param name="disposing">Whether the method call is the result of direct user code.</param>
      protected virtual void Dispose(bool disposing)
      {
         if (!Disposed)
         {
            _disposed = true;
         }
      }

      /// <summary>
      /// Disposes the item.
      /// </summary>
      public void Dispose()
      {
         Dispose(true);
         GC.SuppressFinalize(this);
      }

      /// <summary>
      /// Disposes the item.
      /// </summary>
      ~Item()
      {
         Dispose(false);
      }
   }
}
