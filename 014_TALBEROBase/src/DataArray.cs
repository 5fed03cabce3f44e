/*
 * Keeps a growable list of values behind a long-indexed API, with its own element count that both
 * Add overloads raise and the range methods check against. Indexes are cast to int before they
 * reach the list, and DoubleArray is the double-typed form.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace TALBERO.Base
{
    public abstract class DataArray<T>
    {
        List<T> data;
        protected DataArray()
        {
            data = new List<T>();
        }
        /// <summary>
        /// Only the Add overloads change this count, so it matches the number of stored items.
        /// </summary>
        private long count;
        public long Count 
        { 
            get 
            {
                return count;
            } 
        }

        /// <summary>
        /// The long index is narrowed to int, so reachable positions are limited to the int range
        /// of the list.
        /// </summary>
        public T this[long index]
        {
            get {
                return data[(int)index];
            }
            set
            {
                data[(int)index] = value;
            }
        }
        public void Add(T value)
        {
            data.Add(value);
            count++;
        }
        public void Add(T[] data)
        {
            this.data.AddRange(data);
            this.count += data.Length;
        }
        public T[] GetValues(long index, int length)
        {
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            // With Count 10, index 8 and length 3, the end 11 passes Count and the call throws.
            if ((index + length > this.count))
            {
                throw new ArgumentOutOfRangeException("length");
            }

            T[] result = data.GetRange((int)index, length).ToArray();

            return result;
        }
        /// <summary>
        /// Overwrites existing items in place and never grows the array, so Count stays the same.
        /// </summary>
        public void SetValues(long index, T[] values)
        {
            int length = values.Length;
            if (index < 0)
            {
                throw new ArgumentOutOfRangeException("index");
            }

            if ((index + length > this.count))
            {
                throw new ArgumentOutOfRangeException("values");
            }
            int i = (int)index;
            for (int j = 0; j < length; j++)
            {
                data[i + j] = values[j];
            }
        }
        static object lockObject = new object();
    }

    public class DoubleArray : DataArray<double>
    {
        public DoubleArray(bool notInitialized)
        {

        }
        public DoubleArray()
        {
        }
    }
}
