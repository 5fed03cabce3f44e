using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;

namespace TALBERO.Base
{
	/// <summary>
	/// This is the definition of an observable collection that can be serialized.
	/// </summary>
	/// <typeparam name="T">Must be serializable</typeparam>
	[Serializable]
	public class ObservableSerializableCollection<T> : ObservableCollection<T>, INotifyPropertyChanged
	{
		/// <summary>
		/// The actual collectionChanged event.
		/// </summary>
		[NonSerialized]
		private NotifyCollectionChangedEventHandler collectionChangedEventHandler;

		/// <summary>
		/// The property changed event.
		/// </summary>
		[NonSerialized]
		private PropertyChangedEventHandler _propertyChangedEventHandler;

		/// <summary>
		/// Occurs when an item is added, removed, changed, moved, or the entire list is refreshed.
		/// </summary>
		public override event NotifyCollectionChangedEventHandler CollectionChanged
		{
			// The backing delegate is marked NonSerialized, so subscribers are never written out;
			// the event is redeclared here to route through that field instead of the base one.
			add
			{
				// Lock-free add: combine against a snapshot and retry while another thread swapped
				// the field in between, so no concurrent subscription is lost.
				NotifyCollectionChangedEventHandler collectionChanged = this.collectionChangedEventHandler;
				NotifyCollectionChangedEventHandler comparand;
				do
				{
					comparand = collectionChanged;
					NotifyCollectionChangedEventHandler value2 = (NotifyCollectionChangedEventHandler)Delegate.Combine(comparand, value);
					collectionChanged = System.Threading.Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>
						(ref this.collectionChangedEventHandler, value2, comparand);
				}
				while (collectionChanged != comparand);
			}
			// Same compare-and-swap loop as add; removing a handler that was never added leaves
			// the list unchanged and still ends the loop.
			remove
			{
				NotifyCollectionChangedEventHandler collectionChanged = collectionChangedEventHandler;
				NotifyCollectionChangedEventHandler comparand;
				do
				{
					comparand = collectionChanged;
					NotifyCollectionChangedEventHandler value2 = (NotifyCollectionChangedEventHandler)Delegate.Remove(comparand, value);
					collectionChanged = System.Threading.Interlocked.CompareExchange<NotifyCollectionChangedEventHandler>(ref collectionChangedEventHandler, value2, comparand);
				}
				while (collectionChanged != comparand);
			}
		}

		/// <summary>
		/// Occurs when a property value changes.
		/// </summary>
		event PropertyChangedEventHandler INotifyPropertyChanged.PropertyChanged
		{
			// Unlike CollectionChanged this accessor is not atomic, so concurrent subscriptions
			// can overwrite each other.
			add
			{
				_propertyChangedEventHandler = Delegate.Combine(_propertyChangedEventHandler, value) as PropertyChangedEventHandler;
			}
			remove
			{
				_propertyChangedEventHandler = Delegate.Remove(_propertyChangedEventHandler, value) as PropertyChangedEventHandler;
			}
		}


		/// <summary>
		/// Raises the System.Collections.ObjectModel.ObservableCollection`1.CollectionChanged
		/// event with the provided arguments.
		/// </summary>
		/// <param name="e">Arguments of the event being raised.</param>
		protected override void OnCollectionChanged(NotifyCollectionChangedEventArgs e)
		{
			// Reads the field once so a handler removed on another thread between the null check
			// and the call cannot cause a null dereference.
			NotifyCollectionChangedEventHandler collectionChanged = collectionChangedEventHandler;
			if (collectionChanged != null) collectionChanged(this, e);
		}

		/// <summary>
		/// Raises the PropertyChanged
		/// event with the provided arguments.
		/// </summary>
		/// <param name="e">Arguments of the event being raised.</param>
		protected override void OnPropertyChanged(System.ComponentModel.PropertyChangedEventArgs e)
		{
			PropertyChangedEventHandler PropertyChanged = _propertyChangedEventHandler;
			if (PropertyChanged != null)
				PropertyChanged(this, e);
		}
	}
}
