using System;
using System.ComponentModel;
using System.Globalization;

namespace TALBERO.Base
{
	/// <summary>
	/// Гарантирует корректность данных и упрошает их обновление.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public class ObjectCollection<T> : ObservableSerializableCollection<T> where T : class
	{
		private bool theDispose = false;

		/// <summary>
		/// Initiates a new instance of serializable collection
		/// </summary>
		/// <param name="disposableItems"></param>
		public ObjectCollection(bool disposableItems)
		{
			// The setter may reset this to false when T does not implement IDisposable.
			DisposeItems = disposableItems;
		}
		public ObjectCollection() { }

		/// <summary>
		/// Indicates whether dispose items in the collection or not.
		/// </summary>
		public bool DisposeItems
		{
			get { return theDispose; }
			set
			{
				theDispose = value;
				// The check is on the static type T, so items of a derived type that implement
				// IDisposable are not disposed when T itself does not.
				if (typeof(T).GetInterface("IDisposable") == null)
					theDispose = false;
			}
		}

		/// <summary>
		/// Removes all items that meet the conditions of a predicate.
		/// </summary>
		/// <param name="predicate"></param>
		public void RemoveAll(Predicate<T> predicate)
		{
			// Walks backwards so RemoveAt does not shift the indices still to be visited; each
			// removal goes through RemoveItem and may dispose the item.
			for (int i = Count - 1; i >= 0; i--)
				if (predicate(this[i]))
					this.RemoveAt(i);
		}

		protected override void ClearItems()
		{
			if (theDispose)
			{
				// Items are disposed before the base clears them, so handlers of the reset
				// notification already see disposed objects.
				foreach (T item in this)
				{
					if (item is IDisposable)
					{
						IDisposable disposable = item as IDisposable;
						disposable.Dispose();
					}
				}
			}
			base.ClearItems();
		}

		protected override void RemoveItem(int index)
		{
			if (theDispose)
			{
				// Disposal runs before removal; if Dispose throws, the item stays in the
				// collection.
				if (this[index] is IDisposable)
				{
					IDisposable disposable = this[index] as IDisposable;
					disposable.Dispose();
				}
			}
			base.RemoveItem(index);
		}
	}

#pragma warning disable 693
	/// <summary>
	/// Гарантирует уникальные имена в коллекции.
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public class UniqueNameCollection<T> : ObjectCollection<T> where T : class, IName, INotifyPropertyChanged
	{
		/// <summary>
		/// Initiates new instance of UniqueNamesCollection
		/// </summary>
		/// <param name="disposableItems"></param>
		public UniqueNameCollection(bool disposableItems)
			: base(disposableItems)
		{
		}
		public UniqueNameCollection() { }

		/// <summary>
		/// Finds item with name
		/// </summary>
		/// <param name="name">Name</param>
		/// <returns></returns>
		public T FindByName(string name)
		{
			foreach (T item in this)
			{
				// Ordinal, case-sensitive comparison; a null name never matches a non-null one.
				if (item.Name == name) return item;
			}
			return null;
		}

		protected override void InsertItem(int index, T item)
		{
			// Rejects null or empty names before the duplicate check; whitespace-only names are
			// accepted here.
			if (string.IsNullOrEmpty(item.Name))
			{
				throw new ArgumentException(EmptyNameErrorMessage());
			}

			if (FindByName(item.Name) != null)
			{
				throw new InvalidOperationException(PrepareErrorMessage(item.Name));
			}

			// Subscribes before the base insert, so if the base throws the item keeps a handler
			// although it is not in the collection.
			SubscribeItemEvents(item);

			base.InsertItem(index, item);
		}

		protected override void SetItem(int index, T item)
		{
			if (string.IsNullOrEmpty(item.Name))
			{
				throw new ArgumentException(EmptyNameErrorMessage());
			}

			T existing = FindByName(item.Name);
			if (existing != null && !ReferenceEquals(existing, this[index]))
			{
				throw new InvalidOperationException(PrepareErrorMessage(item.Name));
			}

			UnsubscribeItemEvents(this[index]);
			SubscribeItemEvents(item);

			base.SetItem(index, item);
		}

		/// <summary>
		/// Subscribes to collection items PropertyChanged events
		/// </summary>
		public void SubscribeAllItems()
		{
			// Unsubscribing first keeps a handler from being attached twice; useful after
			// deserialization, when item subscriptions must be rebuilt.
			int count = Count;
			for (int i = 0; i < count; i++)
			{
				UnsubscribeItemEvents(this[i]);
				SubscribeItemEvents(this[i]);
			}
		}

		private void SubscribeItemEvents(T item)
		{
			item.PropertyChanged += OnItemPropertyChanged;
		}

		private void UnsubscribeItemEvents(T item)
		{
			item.PropertyChanged -= OnItemPropertyChanged;
		}

		private static string EmptyNameErrorMessage()
		{
			Type type = typeof(T);

			string msg = type.GetLocalizedName();
			if (string.IsNullOrEmpty(msg)) msg = type.ToString();
			msg += " ";
			msg += TALBERO.Base.Resources.EmptyName;

			return msg;
		}

		protected override void RemoveItem(int index)
		{
			// Unsubscribe happens before the base call, which may dispose the item when
			// DisposeItems is set.
			UnsubscribeItemEvents(this[index]);
			base.RemoveItem(index);
		}

		private void OnItemPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			T senderItem = sender as T;
			// The rename has already happened when this throws, so the duplicate name stays on the
			// item; the exception only reaches the code that set the property.
			if (string.Equals(e.PropertyName, PropertyExpression.GetName(() => senderItem.Name)))
			{
				foreach (T item in this)
				{
					if (!item.Equals(senderItem) && item.Name.Equals(senderItem.Name))
					{
						throw new InvalidOperationException(PrepareErrorMessage(senderItem.Name));
					}
				}
			}
		}

		/// <summary>
		/// Prepares error message
		/// </summary>
		/// <param name="name"></param>
		/// <returns></returns>
		public string PrepareErrorMessage(string name)
		{
			Type type = typeof(T);

			string msg = type.GetLocalizedName();
			if (string.IsNullOrEmpty(msg))
			{
				msg = TALBERO.Base.Resources.Object;
			}
			msg += " ";
			msg += string.Format(CultureInfo.CurrentCulture, TALBERO.Base.Resources.NameExist, name);

			return msg;
		}

		/// <summary>
		/// Generates a name without conflict.
		/// </summary>
		/// <param name="name">Base name</param>
		/// <param name="suffix">Text placed between the name and the index</param>
		/// <returns></returns>
		public string GenerateUniqueName(string name, string suffix)
		{
			// The base name itself is used when it is free; blank names always get a suffix and
			// index.
			if (!string.IsNullOrWhiteSpace(name) && FindByName(name) == null)
			{
				return name;
			}

			// Tries name+suffix+1, name+suffix+2, and so on; for example with "Line", "_" and
			// existing "Line" and "Line_1" it returns "Line_2".
			int index = 1;
			bool bFlag = false;
			string newName = name + suffix + index.ToString(CultureInfo.InvariantCulture);

			while (!bFlag)
			{
				bFlag = true;
				newName = name + suffix + index.ToString(CultureInfo.InvariantCulture);
				index++;
				foreach (T item in this)
				{
					if (item.Name == newName)
					{
						bFlag = false;
						break;
					}
				}
			}
			return newName;
		}

	}
	#pragma warning restore 693
}
