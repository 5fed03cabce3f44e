using System;
using System.Collections.Generic;
using System.Linq;
using TALBERO.Base;
using TALBERO.Base.Algorithms;

namespace TALBERO.Data
{
    /// <summary>
    /// Object contains channel values
    /// </summary>
    /// <remarks>
    /// Represents channel data unit in memory. Each canal values contains interval attribute, array of double values and methods
    /// to manipulate this double values.
    /// </remarks>
    [Serializable]
    public class ChannelValues
    {
        /// <summary>
        /// Values of the channel
        /// </summary>
        private DoubleArray values;

        /// <summary>
        /// Getting values set of channel
        /// </summary>
        /// <returns></returns>
        public IEnumerable<double> GetValueSet()
        {
            return new CanalValueSetEnumerable(this);
        }

        /// <summary>
        /// Leaves values null; callers must assign storage before any access, or Size and indexers
        /// throw.
        /// </summary>
        protected ChannelValues(bool notInitialized)
        {
        }

        protected ChannelValues()
        {
            values = new DoubleArray();
        }

        protected ChannelValues(DoubleArray values)
        {
            this.values = values;
        }
      
        /// <summary>
        /// Invokes when canal values be changed
        /// </summary>
        [NonSerialized]
        private EventHandler theValuesChanged;

        /// <summary>
        /// Invokes when canal values be changed
        /// </summary>
        public event EventHandler ValuesChanged
        {
            add { theValuesChanged += value; }
            remove { theValuesChanged -= value; }
        }

        /// <summary>
        /// Raises the values changed event.
        /// </summary>
        public void RaiseValuesChangedEvent()
        {
            // Handlers are marked NonSerialized, so a deserialized instance starts with none.
            if (theValuesChanged != null)
                theValuesChanged(this, new EventArgs());
        }

        /// <summary>
        /// Reverses this instance.
        /// </summary>
        public void Reverse()
        {
            // Listeners are notified only after the whole reversal is complete.
            DoReverse();
            RaiseValuesChangedEvent();
        }

        // Добавить значение в конец
        protected void AddValue(double value)
        {
            values.Add(value);
        }

        /// <summary>
        /// Adds the range of values to end of curve.
        /// </summary>
        /// <param name="data">The data.</param>
        protected void AddValueRange(double[] data)
        {
            values.Add(data);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <returns></returns>
        protected double GetValue(long rowIndex)
        {
            return values[rowIndex];
        }

        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="index">Index of the value</param>
        /// <param name="value">The value to set</param>
        protected void SetValue(long index, double value)
        {
            values[index] = value;
        }
               
        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="startIndex">Index of the start row.</param>
        /// <param name="count">Index of the value.</param>
        /// <returns></returns>
        protected double[] GetValues(long startIndex, int count)
        {
            return values.GetValues(startIndex, count);
        }
        
        /// <summary>
        /// Sets the value.
        /// </summary>
        /// <param name="rowIndex">Index of the row to write</param>
        /// <param name="data">The data to set</param>
        protected void SetValues(long rowIndex, double[] data)
        {
            values.SetValues(rowIndex, data);
        }

        /// <summary>
        /// Делает реверс канала.
        /// </summary>
        protected virtual void DoReverse()
        {
            // Swaps pairs from both ends inward; for an odd size the middle value stays put.
            // Example: size 5 swaps 0 with 4 and 1 with 3.
            for (int i = 0; i < Size / 2; i++)
            {
                double temp = GetValue(i);

                double next = GetValue(Size - 1 - i);

                SetValue(i, next);

                SetValue(Size - 1 - i, temp);
            }
        }

        /// <summary>
        /// Gets count of the curve. Returns samples count for 1D and Counts for 2D.
        /// </summary>
        /// <value>The count.</value>
        public virtual long Count
        {
            get
            {
                return Size;
            }
        }

        /// <summary>
        /// Размер канала.
        /// </summary>
        public long Size
        {
            get { return values.Count; }
        }

        protected internal bool IsFixedSize
        {
            get;
            set;
        }

        #region Пересчитывание свойств

        /// <summary>
        /// Вычисляет минимум канала.
        /// </summary>
        /// <returns>Минимум канала.</returns>
        public double ComputeMinimum()
        {            
            // Min and Max throw on an empty channel; NaN values take part in the comparison.
            return GetValueSet().Min();
        }

        /// <summary>
        /// Вычисляет максимум канала.
        /// </summary>
        /// <returns>Максимум канала.</returns>
        public double ComputeMaximum()
        {
            return GetValueSet().Max();
        }

        private static double[] EmptyValues(long count)
        {
            // Array of count values all set to NaN, which stands for missing.
            double[] result = new double[count];

            result.Fill(double.NaN);

            return result;
        }

        /// <summary>
        /// Класс итератор по всем значениям данных канала.
        /// </summary>
        internal class CanalValueSetEnumerable : IEnumerable<double>
        {
            // Канал
            private ChannelValues canalValues;

            // Конструктор.
            internal CanalValueSetEnumerable(ChannelValues canalValues)
            {
                this.canalValues = canalValues;
            }

            #region Implements IEnumerable<double>

            public IEnumerator<double> GetEnumerator()
            {
                // The size is read on every step, so values added while enumerating are included.
                for (int i = 0; i < canalValues.Size; i++)
                {
                    yield return canalValues.GetValue(i);
                }

                yield break;
            }

            #endregion

            #region Implements IEnumerable

            System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
            {
                return GetEnumerator();
            }

            #endregion
        }

        #endregion
    }
}
