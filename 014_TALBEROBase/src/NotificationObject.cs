/*
 * Implements INotifyPropertyChanged with one delegate field behind the PropertyChanged event.
 * Helpers raise it by name, by several names, by property expression, or with a null name meaning
 * all properties. The static overloads let other INotifyPropertyChanged types reuse this logic:
 * they wrap the caller's handler in a temporary private instance and invoke it with the caller's
 * object as sender.
 */
using System;
using System.Linq.Expressions;
using System.ComponentModel;

namespace TALBERO.Base
{
    [Serializable]
    public class NotificationObject : INotifyPropertyChanged
    {
        /// <summary>
        /// Subscribers are not serialized, so after deserialization the field is null until
        /// something subscribes again.
        /// </summary>
        [NonSerialized]
        private PropertyChangedEventHandler _handler;

        public NotificationObject()
        {
        }

        private NotificationObject(PropertyChangedEventHandler propertyChanged)
        {
            _handler = propertyChanged;
        }

        public event PropertyChangedEventHandler PropertyChanged
        {
            add
            {
                _handler += value;
            }
            remove
            {
                _handler -= value;
            }
        }

        protected virtual void RaisePropertyChanged(string propertyName)
        {
            // The local copy keeps a concurrent unsubscribe from nulling the field between the
            // check and the call.
            var temp = _handler;
            if (temp != null)
            {
                // Locks on the delegate instance, so concurrent raises through the same subscriber
                // list run one at a time; the parameterless overload does not lock.
                lock (temp)
                {
                    temp(this, new PropertyChangedEventArgs(propertyName));
                }
            }
        }

        protected void RaisePropertyChanged(params string[] propertyNames)
        {
            foreach (var name in propertyNames)
            {
                RaisePropertyChanged(name);
            }
        }

        protected void RaisePropertyChanged<T>(Expression<Func<T>> propertyExpression)
        {
            var propertyName = ExtractPropertyName(propertyExpression);
            RaisePropertyChanged(propertyName);
        }

        protected void RaisePropertyChanged()
        {
            PropertyChangedEventHandler temp = _handler;
            if (temp != null)
            {
                temp(this, new PropertyChangedEventArgs(null));
            }
        }

        private static string ExtractPropertyName<T>(Expression<Func<T>> propertyExpression)
        {
            return PropertyExpression.ExtractPropertyName<T>(propertyExpression);
        }

        public static void RaisePropertyChanged<T>(INotifyPropertyChanged notifyObject, PropertyChangedEventHandler handler, Expression<Func<T>> propertyExpression)
        {
            if (handler != null)
            {
                // The temporary instance only carries the handler; the sender passed on is
                // notifyObject.
                NotificationObject notify = new NotificationObject(handler);
                notify.RaisePropertyChanged<T>(notifyObject, propertyExpression);
            }
        }

        public static void RaisePropertyChanged(INotifyPropertyChanged notifyObject, PropertyChangedEventHandler handler)
        {
            if (handler != null)
            {
                NotificationObject notify = new NotificationObject(handler);
                notify.RaisePropertyChanged(notifyObject);
            }
        }

        private void RaisePropertyChanged(INotifyPropertyChanged notifyObject)
        {
            // There is no null check here because the static callers check handler before reaching
            // it.
            _handler(notifyObject, new PropertyChangedEventArgs(null));
        }

        private void RaisePropertyChanged<T>(INotifyPropertyChanged notifyObject, Expression<Func<T>> propertyExpression)
        {
            var propertyName = ExtractPropertyName(propertyExpression);
            _handler(notifyObject, new PropertyChangedEventArgs(propertyName));
        }
    }
}
