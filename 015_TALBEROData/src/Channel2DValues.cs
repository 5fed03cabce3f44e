using System;
using System.Collections.Generic;
using TALBERO.Base;

namespace TALBERO.Data
{
    /// <summary>
    /// Object contains channel2d values
    /// </summary>
    /// <remarks>
    /// Represents 2D channel data unit in memory. Each Canal2D values contains interval attribute, array of double values and methods
    /// to manipulate this double values.
    /// </remarks>
    [Serializable]
    public class Channel2DValues : ChannelValues
    {
        /// <summary>
        /// Values are stored row after row, each row being SampleCount long, in one flat array.
        /// </summary>
        private readonly int sampleCount;

        public Channel2DValues(bool notInitialized)
            : base(notInitialized)
        {
        }

        /// <summary>
        /// These two constructors leave SampleCount at zero, so Count and reversal divide by zero
        /// until rows of a set width are used.
        /// </summary>
        public Channel2DValues()
        {
        }

        public Channel2DValues(int sampleCount)
        {
            this.sampleCount = sampleCount;
        }

        public Channel2DValues(int sampleCount, DoubleArray values)
            : base(values)
        {
            this.sampleCount = sampleCount;
        }
      
        /// <summary>
        /// Adds the range of values to end of curve.
        /// </summary>        
        public void Add(double[] data)
        {            
            // Data is appended as is; its length should be a multiple of SampleCount to keep the
            // rows aligned.
            AddValueRange(data);
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="columnIndex">Index of the column.</param>
        /// <returns></returns>
        public double GetValue(long rowIndex, long columnIndex)
        {            
            // Flat index is row * SampleCount + column; example: with 8 samples, row 2 column 3 is
            // index 19.
            return GetValue(rowIndex * SampleCount + columnIndex);
        }

        public double[] GetSamples(long index)
        {
            return GetSamples(index, 0, SampleCount);
        }

        /// <summary>
        /// Sets the samples.
        /// </summary>
        /// <param name="index">Index of the samples to write</param>
        /// <param name="values">The values to set</param>
        public void SetSamples(long index, double[] values)
        {
            SetValues(index * SampleCount, values);
        }

        /// <summary>
        /// Gets the samples.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        /// <param name="startColumnIndex">Index of the start column.</param>
        /// <param name="count">The count.</param>
        /// <returns></returns>
        public double[] GetSamples(long rowIndex, long startColumnIndex, int count)
        {
            // The column range is not checked against SampleCount, so a read past the row end runs
            // into the next row.
            return GetValues(rowIndex * SampleCount + startColumnIndex, count);
        }                
       
        /// <summary>
        /// Gets count of the curve curves.
        /// </summary>
        /// <value>The count.</value>
        public override long Count { get { return Size / SampleCount; }}

        /// <summary>
        /// Делает реверс канала.
        /// </summary>
        protected override void DoReverse()
        {
            // Whole rows are swapped, so the samples inside each row keep their order.
            for (int i = 0; i < Count / 2; i++)
            {
                double[] temp = GetSamples(i);

                double[] next = GetSamples(Count - 1 - i);

                SetSamples(i, next);

                SetSamples(Count - 1 - i, temp);
            }
        }

        /// <summary>
        /// Gets the sample count.
        /// </summary>
        /// <value>The sample count.</value>
        public int SampleCount { get { return sampleCount; } }

        /// <summary>
        /// Gets the values by sample.
        /// </summary>
        /// <param name="sampleIndex">Index of the sample.</param>
        /// <returns></returns>
        public IEnumerable<double> GetValuesBySample(int sampleIndex)
        {
            return new Canal2DValuesBySampleEnumerable(this, sampleIndex);
        }

        /// <summary>
        /// Класс итератор по всем значениям данных канала.
        /// </summary>
        private class Canal2DValuesBySampleEnumerable : IEnumerable<double>
        {
            private Channel2DValues canalValues;
            private int columnIndex;

            internal Canal2DValuesBySampleEnumerable(Channel2DValues canalValues, int columnIndex)
            {
                this.canalValues = canalValues;
                this.columnIndex = columnIndex;
            }

            #region Implements IEnumerable<double>

            public IEnumerator<double> GetEnumerator()
            {
                // Yields one value per row, taking the given column from each.
                for (int i = 0; i < canalValues.Count; i++)
                {
                    yield return canalValues.GetValue(i, columnIndex);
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
    }
}
