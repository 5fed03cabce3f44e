/*
 * Base class for view models that adds IDataErrorInfo validation and the dispose pattern. Error
 * and the indexer use the result from IDataErrorInfoExt first and call OnGetError or
 * OnValidateProperty only when that result is null or empty. Dispose calls DisposingOverride and
 * then UnsubscribeEvents; the finalizer path calls neither.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using Microsoft.Practices.Prism.Commands;
using TALBERO.Base;

namespace TALBERO.WPF.ViewModels
{
   public abstract class ViewModel : NotificationObject, IDisposable, IDataErrorInfo
   {
      private bool disposed;

      public string Error
      {
         get
         {
            string result = IDataErrorInfoExt.GetError(this);
            if (string.IsNullOrEmpty(result))
               result = OnGetError();
            return result;
         }
      }

      protected virtual string OnGetError()
      {
         return null;
      }

      public string this[string columnName]
      {
         get
         {
            string result = IDataErrorInfoExt.ValidateProperty(this, columnName);
            if (string.IsNullOrEmpty(result))
               result = OnValidateProperty(columnName);
            return result;
         }
      }

      protected virtual string OnValidateProperty(string propertyName)
      {
         return null;
      }

      public void Dispose()
      {
         this.Dispose(true);
         GC.SuppressFinalize(this);
      }

      private void Dispose(bool disposing)
      {
         if (!disposed)
         {
            if (disposing)
            {
               DisposingOverride();
               UnsubscribeEvents();
            }
         }
         // Set on every call, so the two overrides run at most once no matter how often Dispose is
         // called.
         disposed = true;
      }

      protected virtual void DisposingOverride()
      {
      }

      protected virtual void UnsubscribeEvents()
      {
      }

      ~ViewModel()
      {
         this.Dispose(false);
      }
   }
}
