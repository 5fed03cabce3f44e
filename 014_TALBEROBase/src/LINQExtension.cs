using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Linq.Expressions;
using System.Windows;

namespace TALBERO.Base
{
	/// <summary>
	/// Методы расширения для коллекций
	/// </summary>
	public static class CollectionExtension
    {
        public static bool Remove<TSource>(this ICollection<TSource> source, Func<TSource, bool> predicate)
        {
            // The matches are copied to a list first so the source is not modified while Where
            // enumerates it.
            List<TSource> temp = source.Where(predicate).ToList();
            foreach (var item in temp) source.Remove(item);
            return temp.Count > 0;
        }

		/// <summary>
		/// Переместить элемент в коллекции
		/// </summary>
		/// <typeparam name="T">Тип элемента</typeparam>
		/// <param name="collection">Коллекция</param>
		/// <param name="indexFrom">Индекс исходный</param>
		/// <param name="indexTo">Ицдекс назначения</param>
		public static void Move<T>(this IList<T> collection, int indexFrom, int indexTo)
		{
			if (collection == null)	throw new ArgumentNullException("collection");
			// indexTo refers to positions after the removal; on an ObservableCollection this
			// raises a remove and an add rather than a move.
			T item = collection[indexFrom];
			collection.RemoveAt(indexFrom);
			collection.Insert(indexTo, item);
		}

		/// <summary>
		/// Поменять местами элементы списка
		/// </summary>
		/// <typeparam name="T">Тип элемента</typeparam>
		/// <param name="list">Список</param>
		/// <param name="index1">Индекс 1го элемента</param>
		/// <param name="index2">Индекс 2го элемента</param>
		public static void Swap<T>(this IList<T> list, int index1, int index2)
		{
			if (list == null) throw new ArgumentNullException("list");
			if (index1 == index2) return; //ничего не меняется

			T temp = list[index1];
				list[index1] = list[index2];
				list[index2] = temp;
		}

		/// <summary>
		/// Copy collection items.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="source"></param>
		/// <param name="destination"></param>
		public static void Copy<T>(this ICollection<T> source, ICollection<T> destination)
		{
			// If source and destination are the same object, Clear empties both and nothing is
			// copied back.
			destination.Clear();
			foreach (T item in source)
			{
				destination.Add(item);
			}
		}

		/// <summary>
		/// Adds a list of items to the collection.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="collection"></param>
		/// <param name="items"></param>
		public static void AddRange<T>(this ICollection<T> collection, IEnumerable<T> items)
		{
			// Each item raises its own notification on observable collections; there is no
			// batching.
			foreach (T item in items)
			{
				collection.Add(item);
			}
		}
	}

	public static class StringCollectionExtension
	{
		/// <summary>
		/// Добавить список строк
		/// </summary>
		/// <param name="collection"></param>
		/// <param name="appendedCollection"></param>
		public static void AddRange(this StringCollection collection, IEnumerable<string> appendedCollection)
		{
			foreach (string txt in appendedCollection)
				collection.Add(txt);
		}

	    /// <summary>
	    /// Adds a range of strings into the list
	    /// </summary>
	    /// <param name="collection"></param>
	    /// <param name="appendedCollection"></param>
		public static void AddRange(this IList<string> collection, StringCollection appendedCollection)
		{
			foreach (string txt in appendedCollection)
				collection.Add(txt);
		}
	}
}
