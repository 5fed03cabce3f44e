using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace TALBERO.Base
{
	/// <summary>
	/// Sorted collection
	/// </summary>
	/// <typeparam name="T"></typeparam>
	[Serializable]
	public class SortedCollection<T> : List<T>
	{
		/// <summary>
		///
		/// </summary>
		/// <exception cref="InvalidOperationException">Comparer not defined</exception>
		public SortedCollection()
			: base()
		{
			// Comparer<T>.Default is never null, so this check never throws; a missing IComparable
			// surfaces on the first comparison instead.
			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}
		}
		/// <summary>
		///
		/// </summary>
		/// <param name="array"></param>
		/// <exception cref="InvalidOperationException">Comparer not defined</exception>
		public SortedCollection(IEnumerable<T> array)
			: base(array)
		{
			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}
			// The base constructor copied in input order, so sorting restores the invariant that
			// the list is ascending.
			Sort();
		}
		/// <summary>
		///
		/// </summary>
		/// <param name="capacity"></param>
		/// <exception cref="InvalidOperationException">Comparer not defined</exception>
		public SortedCollection(int capacity)
			: base(capacity)
		{
			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}
		}

		/// <summary>
		/// Adds an object to the end of the List(Of T).
		/// </summary>
		/// <param name="item"></param>
		/// <exception cref="ArgumentException"></exception>
		public new void Add(T item)
		{
			// Fast path for input known to be ascending: strictly greater items are appended; an
			// equal or smaller item throws, so duplicates are refused in this mode.
			if (AlreadySorted)
			{
				Comparer<T> comparer = Comparer<T>.Default;
				if (Count != 0 && comparer.Compare(this.Last(), item) >= 0)
				{
					string s = item.ToString() + "<" + this.Last().ToString();
					throw new ArgumentException(s, "item");
				}
				base.Add(item);
			}
			else
			{
				// BinarySearch returns the bitwise complement of the insertion point when no match
				// exists, e.g. -3 means insert at 2; duplicates are inserted next to an equal
				// item.
				int index = BinarySearch(item);
				if (index < 0)
				{
					base.Insert(~index, item);
				}
				else
				{
					base.Insert(index, item);
				}
			}
		}

		/// <summary>
		/// Adds the elements of the specified collection to the end of the List(Of T).
		/// </summary>
		/// <param name="collection"></param>
		public void AddRange(IEnumerable<T> collection)
		{
			foreach (T item in collection)
			{
				Add(item);
			}
		}

		/// <summary>
		/// Determines whether an element is in the List(Of T).
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public new bool Contains(T item)
		{
			// Relies on the list being sorted by Comparer<T>.Default; items placed through
			// base-class members that are not hidden here, such as the indexer, can break that.
			return BinarySearch(item) >= 0;
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within entire the List(Of T).
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public new int IndexOf(T item)
		{
			// With duplicates this is any matching index, not necessarily the first.
			int index = BinarySearch(item);
			if (index < 0)
			{
				return (-1);
			}
			else
			{
				return index;
			}
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the range of elements in the List(Of T) that extends from the specified index to the last element.
		/// </summary>
		/// <param name="item"></param>
		/// <param name="index"></param>
		/// <returns></returns>
		public new int IndexOf(T item, int index)
		{
			return IndexOf(item, index, Count - index);
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within the range of elements in the List(Of T) that starts at the specified index and contains the specified number of elements.
		/// </summary>
		/// <param name="item">The object to locate in the List(Of T). The value can be null reference (Nothing in Visual Basic) for reference types.</param>
		/// <param name="startIndex">The zero-based starting index of the search. 0 (zero) is valid in an empty list.</param>
		/// <param name="count">The number of elements in the section to search.</param>
		/// <returns>The zero-based index of the first occurrence of item within the range of elements in the List(Of T) that starts at index and contains count number of elements, if found; otherwise, –1.</returns>
		/// <exception cref="ArgumentOutOfRangeException">startIndex is outside the range of valid indexes for the List(Of T).-or-count is less than 0.-or-startIndex and count do not specify a valid section in the List(Of T).</exception>
		///
		public new int IndexOf(T item, int startIndex, int count)
		{
			if (startIndex < 0 || startIndex > Count)
			{
				throw new ArgumentOutOfRangeException("startIndex");
			}
			// A negative count passes this check and then returns -1 below instead of throwing.
			if (startIndex + count > Count)
			{
				throw new ArgumentOutOfRangeException("count");
			}

			if (count <= 0)
			{
				return -1;
			}

			int _left = startIndex;
			int _right = startIndex + count - 1;

			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}

			// Bisection keeps the midpoint as a bound, so the loop narrows until left and right
			// meet or are adjacent; the adjacent case checks the right element explicitly because
			// the midpoint rounds down to left.
			while (true)
			{
				int i = (_left + _right) / 2;
				int comp = comparer.Compare(item, this[i]);
				if (comp == 0)
				{
					return i;
				}
				else
				{
					if (_left == _right)
					{
						return -1;
					}
					else if (_left == _right - 1)
					{
						if (comparer.Compare(item, this[_right]) == 0)
						{
							return _right;
						}
						else
						{
							return -1;
						}
					}
					else
					{
						if (comp > 0)
						{
							_left = i;
						}
						else
						{
							_right = i;
						}
					}
				}
			}
		}

		/// <summary>
		/// Inserts an element into the List(Of T) at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="item"></param>
		/// <returns></returns>
		/// <exception cref="NotSupportedException"></exception>
		public new void Insert(int index, T item)
		{
			// Positional inserts would break the sort order, so they are refused.
			throw new NotSupportedException();
		}

		/// <summary>
		/// Inserts the elements of a collection into the List(Of T) at the specified index.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="collection"></param>
		/// <exception cref="NotSupportedException"></exception>
		public new void InsertRange(int index, IEnumerable<T> collection)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reverses the order of the elements in the entire List(Of T).
		/// </summary>
		/// <exception cref="NotSupportedException"></exception>
		public new void Reverse()
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Reverses the order of the elements in the specified range.
		/// </summary>
		/// <param name="index"></param>
		/// <param name="count"></param>
		/// <exception cref="NotSupportedException"></exception>
		public new void Reverse(int index, int count)
		{
			throw new NotSupportedException();
		}

		/// <summary>
		/// Removes the first occurrence of a specific object from the List(Of T).
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public new bool Remove(T item)
		{
			int index = IndexOf(item);
			if (index >= 0)
			{
				RemoveAt(index);
				return true;
			}
			return false;
		}

		/// <summary>
		/// Удаляет все элементы из списка равные item
		/// </summary>
		/// <param name="item"></param>
		/// <returns>Количество удаленных элементов</returns>
		public new int RemoveAll(T item)
		{
			// Starts from any matching index and expands both ways, because equal items form one
			// contiguous run in a sorted list.
			int _left = IndexOf(item);
			if(_left<0)
				return 0;
			int n=1;
			int pos = _left - 1;
			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}
			while ((pos >= 0) && (comparer.Compare(item, this[pos]) == 0))
				pos--;
			pos++;
			while (_left + n < Count && comparer.Compare(item, this[_left + n]) == 0)
				n++;
			// n counted the matches from _left upwards; adding _left - pos adds those below it.
			// E.g. run at 3..6 found at 5: pos = 3, n = 2 + 5 - 3 = 4.
			n = n + _left - pos;
			RemoveRange(pos, n);
			return n;
		}

		/// <summary>
		/// Переменная указывает, что коллекция уже отсортирована и можно добавить объекты без проверок на больший/меньший.
		/// Ускоряет добавление, но если не отсортировано то будет искючение.
		/// </summary>
		public bool AlreadySorted { get; set; }

		/// <summary>
		/// The method returns the equivalent read-only ReadOnlySortedCollection(Of T).
		/// </summary>
		/// <returns>
		/// A read-only ReadOnlySortedCollection(Of T) of the current SortedCollection(Of T) object.
		///</returns>
		public ReadOnlySortedCollection<T> AsReadOnly()
		{
			// Wraps this list without copying, so later changes to it are visible through the
			// read-only view.
			return new ReadOnlySortedCollection<T>(this);
		}
	}

	/// <summary>
	/// This class represents a read-only version of the SortedCollection(Of T).
	/// </summary>
	/// <typeparam name="T"></typeparam>
	public class ReadOnlySortedCollection<T> : ReadOnlyCollection<T>
	{
		/// <summary>
		/// To create an instance of ReadOnlyCollection
		/// </summary>
		/// <param name="list">List to copy items from</param>
		public ReadOnlySortedCollection(IList<T> list)
			: base(list)
		{
		}

		/// <summary>
		/// Determines whether an element is in the ReadOnlySortedCollection(Of T).
		/// </summary>
		/// <param name="item"></param>
		/// <returns></returns>
		public new bool Contains(T item)
		{
			return IndexOf(item) >= 0;
		}

		/// <summary>
		/// Searches for the specified object and returns the zero-based index of the first occurrence within entire the ReadOnlySortedCollection(Of T). If items is a list (SortedCollection(Of T) or List(Of T)) it will use very efficient list.BinarySearch method.
		/// </summary>
		/// <param name="item">Item to check</param>
		public new int IndexOf(T item)
		{
			// The wrapped list is assumed sorted; for a plain List the BinarySearch result is
			// unspecified when it is not.
			SortedCollection<T> sorted = Items as SortedCollection<T>;
			if (sorted != null)
			{
				return sorted.IndexOf(item);
			}

			List<T> list = Items as List<T>;
			if (list != null)
			{
				int index = list.BinarySearch(item);
				if (index < 0)
				{
					return -1;
				}
				else
				{
					return index;
				}
			}

			// Fallback bisection over any IList, same scheme as SortedCollection.IndexOf.
			return IndexOfInner(item);
		}

		private int IndexOfInner(T item)
		{
			int _left = 0;
			int _right = Items.Count - 1;

			if (_right < 0)
			{
				return -1;
			}

			Comparer<T> comparer = Comparer<T>.Default;
			if (comparer == null)
			{
				string s = "Comparer not found for type: " + typeof(T).Name;
				throw new InvalidOperationException(s);
			}

			while (true)
			{
				int i = (_left + _right) / 2;

				int comp = comparer.Compare(item, this[i]);
				if (comp == 0)
				{
					return i;
				}
				else
				{
					if (_left == _right)
					{
						return -1;
					}
					else if (_left == _right - 1)
					{
						if (comparer.Compare(item, this[_right]) == 0)
						{
							return _right;
						}
						else
						{
							return -1;
						}
					}
					else
					{
						if (comp > 0)
						{
							_left = i;
						}
						else
						{
							_right = i;
						}
					}
				}
			}
		}
	}

}
