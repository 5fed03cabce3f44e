using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace TALBERO.Base.Algorithms
{
    /// <summary>
    /// Provides static methods for simple operations with arrays.
    /// </summary>
    public static class Arrays
    {
        #region Compare extensions

        /// <summary>
        /// Deviation relative to the mathematical expectation.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <returns>Deviation.</returns>
        public static double Dispersion(this IEnumerable<double> source)
        {
            // Population standard deviation with NaN values ignored. For example, {1, 3} gives 1.
            // The sequence is enumerated twice.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            double result = double.NaN;

            // NaN values are left out of the mean as well; a sequence with no other value gives NaN.
            double mean = source.Where(value => !double.IsNaN(value)).DefaultIfEmpty(double.NaN).Average();
            double summInNaN = 0;

            if (!double.IsNaN(mean))
            {
                int count = 0;
                double currentValue;
                foreach (double item in source)
                {
                    currentValue = (double)item;
                    if (!double.IsNaN(currentValue))
                    {
                        summInNaN += (currentValue - mean) * (currentValue - mean);
                        count++;
                    }
                }

                if (count > 0)
                {
                    result = System.Math.Sqrt(summInNaN / count);
                }
            }

            return result;
        }

        /// <summary>
        /// Sum of the array elements.
        /// </summary>
        /// <param name="source">Source array.</param>
        /// <returns>Sum.</returns>
        public static double SumAbs(this IEnumerable<double> source)
        {
            // Sum of the absolute values with NaN values skipped. An empty input gives 0.
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            double result = 0;

            int count = 0;

            double currentValue;
            foreach (double item in source)
            {
                currentValue = item;
                if (!double.IsNaN(currentValue))
                {
                    result += MathUtils.Abs(currentValue);
                    count++;
                }
            }

            return result;
        }
        #endregion

        #region Fill extensions

        /// <summary>
        /// Fills an array.
        /// </summary>
        /// <typeparam name="T">The type of elements.</typeparam>
        /// <param name="arraySegment">The array segment.</param>
        /// <param name="value">The value.</param>
        public static void Fill<T>(ArraySegment<T> arraySegment, T value)
        {
            // Writes through to the array underlying the segment, over indices Offset to Offset +
            // Count - 1.
            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count; ++i)
            {
                arraySegment.Array[i] = value;
            }
        }

        /// <summary>
        /// Fills an array.
        /// </summary>
        /// <typeparam name="T">The type of elements.</typeparam>
        /// <param name="array">The array.</param>
        /// <param name="value">The value.</param>
        public static void Fill<T>(T[] array, T value)
        {
            if (array == null)
                throw new ArgumentNullException("array");

            for (int i = 0; i < array.Length; ++i)
            {
                array[i] = value;
            }
        }

        /// <summary>
        /// Linears the interpolation.
        /// </summary>
        /// <param name="arraySegment">The array segment.</param>
        public static void LineInterpolation(this ArraySegment<double> arraySegment)
        {
            // Fills the segment with a straight line between the elements just before and just
            // after it. The segment is left untouched when either neighbour is outside the array
            // or is NaN.
            int index1 = arraySegment.Offset - 1;
            int index2 = arraySegment.Offset + arraySegment.Count;
            if ((index1 < 0) || (index2 >= arraySegment.Array.Length) ||
                (double.IsNaN(arraySegment.Array[index2])) ||
                (double.IsNaN(arraySegment.Array[index1])))
            {
                return;
            }

            Algorithms.Interpolation.Line line = new Algorithms.Interpolation.Line(
                new Point(index1, arraySegment.Array[index1]),
                new Point(index2, arraySegment.Array[index2]));

            for (int i = index1 + 1; i < index2; ++i)
            {
                arraySegment.Array[i] = line.GetY(i);
            }
        }
        #endregion

        #region Maximum extensions

        /// <summary>
        /// Calculates the specified percent value.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <param name="percent">The percent.</param>
        /// <returns></returns>
        public static double PercentFromMaximum(this double[] source, double percent)
        {
            if (source == null)
            {
                throw new ArgumentNullException("source");
            }

            // Sizes a sorted buffer of the k most extreme values. Below 50 percent it keeps the
            // largest values and returns the smallest of them. From 50 percent up it keeps the
            // smallest values and returns the largest of them. For example, 10 percent of 100
            // items keeps 11 values.
            int percentCount = 1;
            bool isLess = percent < 50;
            if (percent > 0 && percent < 50)
            {
                percentCount = System.Convert.ToInt32((percent * source.Length) / 100);                
            }
            else if (percent >= 50 && percent < 100)
            {
                percentCount = System.Convert.ToInt32(((100 - percent) * source.Length) / 100);
            }

            // The extra slot makes the kept value the boundary element rather than one inside the
            // tail.
            percentCount++;

            SortedCollection<double> percentMaxArray = new SortedCollection<double>(percentCount);

            double currentValue;
            foreach (double item in source)
            {
                currentValue = (double)item;
                if (!double.IsNaN(currentValue))
                {
                    if (percentMaxArray.Count < percentCount)
                    {
                        percentMaxArray.Add(currentValue);
                    }
                    else
                    {
                        if (isLess)
                        {
                            if (percentMaxArray.First() < currentValue)
                            {
                                percentMaxArray.RemoveAt(0);
                                percentMaxArray.Add(currentValue);
                            }
                        }
                        else
                        {
                            if (percentMaxArray.Last() > currentValue)
                            {
                                percentMaxArray.RemoveAt(percentMaxArray.Count - 1);
                                percentMaxArray.Add(currentValue);
                            }
                        }
                    }
                }
            }

            // Gives 0 when there are no non-NaN values.
            if (percentMaxArray.Count == 0)
            {
                return 0;
            }
            else
            {
                if (isLess) return percentMaxArray.First();
                else return percentMaxArray.Last();
            }
        }

        /// <summary>
        /// Gets the maximum value by the absolute value.
        /// </summary>
        /// <param name="arraySegment">The array segment.</param>
        /// <returns>The maximum value by the absolute value.</returns>
        public static double MaximumByAbs(this ArraySegment<double> arraySegment)
        {
            // Starts at 0, so an empty segment gives 0. NaN is never selected, because comparisons
            // with NaN are false.
            double maximum = 0;

            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count; ++i)
            {
                double tempValue = MathUtils.Abs(arraySegment.Array[i]);
                if (tempValue > maximum)
                {
                    maximum = tempValue;
                }
            }

            return maximum;
        }

        /// <summary>
        /// Gets the maximum value by the absolute value.
        /// </summary>
        /// <param name="array">The array.</param>
        /// <returns>The maximum value by the absolute value.</returns>
        public static double MaximumByAbs(this double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            double result = 0;

            double currentValue, maxValue;
            foreach (double item in array)
            {
                currentValue = (double)item;
                maxValue = MathUtils.Abs(currentValue);
                if (maxValue > result)
                {
                    result = maxValue;
                }
            }

            return result;
        }
        #endregion

        #region Other extensions

        /// <summary>
        /// Energy of the signal.
        /// </summary>
        /// <param name="arraySegment">Array segment.</param>
        /// <returns>Energy of the signal.</returns>
        public static double Energy(this ArraySegment<double> arraySegment)
        {
            // Sum of squares over the segment. An empty segment gives 0.
            double result = 0;
            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count; ++i)
            {
                result += arraySegment.Array[i] * arraySegment.Array[i];
            }

            return result;
        }

        /// <summary>
        /// Energy of the signal.
        /// </summary>
        /// <param name="array">Signal.</param>
        /// <returns>Energy of the signal.</returns>
        public static double Energy(this double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            ArraySegment<double> arraySegment = new ArraySegment<double>(array);
            return Energy(arraySegment);
        }

        /// <summary>
        /// Linear interpolates the signal. All NaN's are replaced by calculated values also.
        /// </summary>
        /// <param name="array">The signal.</param>
        /// <returns>The interpolated signal.</returns>
        public static double[] Interpolate(this double[] array)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            // Linear interpolation across interior runs of NaN. Leading and trailing NaN values
            // become 0 rather than being extrapolated. For example, [NaN, 1, NaN, 3, NaN] gives
            // [0, 1, 2, 3, 0].
            double[] target = new double[array.Length];
            if (array.Length == 0)
            {
                return target;
            }

            int index1 = 0;
            for (; index1 < array.Length; ++index1)
            {
                if (!double.IsNaN(array[index1]))
                {
                    break;
                }
                else
                {
                    target[index1] = 0;
                }
            }

            // When the array is all NaN, lastNumber equals Length and the whole target stays 0.
            int lastNumber = index1; // The last number index.
            if (lastNumber < array.Length)
            {
                target[index1] = array[index1];
            }

            for (++index1; index1 < array.Length; ++index1)
            {
                if (!double.IsNaN(array[index1]))
                {
                    if (lastNumber < index1 - 1)
                    {
                        // It is required interpolation.
                        Algorithms.Interpolation.Line line = new Algorithms.Interpolation.Line(
                            new Point(lastNumber, array[lastNumber]),
                            new Point(index1, array[index1]));

                        for (int i = lastNumber + 1; i < index1; ++i)
                        {
                            target[i] = line.GetY(i);
                        }
                    }

                    target[index1] = array[index1];
                    lastNumber = index1;
                }
            }

            for (int i = lastNumber + 1; i < array.Length; ++i)
            {
                target[i] = 0;
            }

            return target;
        }

        /// <summary>
        /// To swap two values in the collection.
        /// </summary>
        /// <typeparam name="T">Type of values.</typeparam>
        /// <param name="array">An array.</param>
        /// <param name="index1">Index of first value in the collection.</param>
        /// <param name="index2">Index of second value in the collection.</param>
        public static void Swap<T>(T[] array, int index1, int index2)
        {
            if (array == null)
            {
                throw new ArgumentNullException("array");
            }

            T buffer = array[index1];
            array[index1] = array[index2];
            array[index2] = buffer;
        }

        /// <summary>
        /// Determines whether the sequence behave equally. The sequences behave equally when the all elements of first sequence have the equal elements in the second sequence. The elements can have the equal positions or equal indexes.
        /// </summary>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <param name="delta">The maximum difference between compared elements.</param>
        /// <returns>
        /// <c>true</c> if the sequences are equally; otherwise, <c>false</c>.
        /// </returns>
        public static bool SequenceEqual(this IEnumerable<double> first, IEnumerable<double> second,
            double delta)
        {
            if (first == null)
            {
                throw new ArgumentNullException("first");
            }

            if (second == null)
            {
                throw new ArgumentNullException("second");
            }

            if (delta < 0)
            {
                throw new ArgumentOutOfRangeException("delta");
            }

            // Count and ElementAt can enumerate a sequence that is not a list many times, which
            // makes the comparison O(n²). The comparison is positional.
            int count = first.Count();
            if (count != second.Count())
            {
                return false;
            }

            for (int i = 0; i < count; ++i)
            {
                if (System.Math.Abs(first.ElementAt(i) - second.ElementAt(i)) > delta)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Determines whether the sequence behave equally. The sequences behave equally when the all elements of first sequence have the equal elements in the second sequence. The elements can have the equal positions or equal indexes. For comparison of the elements, <see cref="object.Equals"/> method is used.
        /// </summary>
        /// <param name="first">The first sequence.</param>
        /// <param name="second">The second sequence.</param>
        /// <returns>
        /// <c>true</c> if the sequences are equally; otherwise, <c>false</c>.
        /// </returns>
        public static bool SequenceContentEqual(IList first, IList second)
        {
            if (first == null)
            {
                throw new ArgumentNullException("first");
            }

            if (second == null)
            {
                throw new ArgumentNullException("second");
            }

            if (first.Count != second.Count)
            {
                return false;
            }

            for (int i = 0; i < first.Count; ++i)
            {
                // Two nulls at the same position count as equal. Elements are compared by
                // position.
                if (first[i] == null && second[i] == null) continue;
                if ((first[i] == null && second[i] != null) || 
                    (first[i] != null && second[i] == null))
                {
                    return false;
                }

                if (!first[i].Equals(second[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Check equality of two list collections. For comparison of the elements, <see cref="object.Equals"/> method is used.
        /// </summary>
        /// <typeparam name="T">Type of elements collection.</typeparam>
        /// <param name="first">First collection.</param>
        /// <param name="second">Second collection.</param>
        /// <returns>
        /// <c>true</c> if the elements in both collection are hooked up; otherwise, <c>false</c>.
        /// </returns>
        public static bool ContentEqual<T>(IList<T> first, IList<T> second)
        {
            // Order-insensitive, but duplicates are not counted, so {1, 1, 2} equals {1, 2, 2}.
            // Neither argument is checked for null.
            if (first.Count != second.Count)
            {
                return false;
            }

            for (int i = 0; i < first.Count; ++i)
            {
                if (!second.Contains(first[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < second.Count; ++i)
            {
                if (!first.Contains(second[i]))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion

        #region Set extensions

        /// <summary>
        /// Determines whether instance of sets are hooked up.
        /// </summary>
        /// <param name="first">Frst collection to compare.</param>
        /// <param name="second">Second collection to compare.</param>
        /// <returns>
        /// <c>true</c> if the instances are hooked up; otherwise, <c>false</c>.
        /// </returns>
        public static bool IsSetEqual(this IList first, IList second)
        {
            // Same multiset caveat as ContentEqual. The counts must match, but duplicate counts
            // are not compared.
            if (first.Count != second.Count)
            {
                return false;
            }

            for (int i = 0; i < first.Count; ++i)
            {
                if (!second.Contains(first[i]))
                {
                    return false;
                }
            }

            for (int i = 0; i < second.Count; ++i)
            {
                if (!first.Contains(second[i]))
                {
                    return false;
                }
            }

            return true;
        }
        #endregion
        #region To self inverse

        /// <summary>
        /// To self invert the array.
        /// </summary>
        /// <typeparam name="T">Type of array element.</typeparam>
        /// <param name="data">Array.</param>
        public static void SelfInverse<T>(T[] data)
        {
            // Reverses the array in place. For an odd length the middle element stays where it is.
            int middleIndex = data.Length / 2;
            int lastIndex = data.Length - 1;
            for (int i = 0; i < middleIndex; ++i)
            {
                Swap(data, i, lastIndex);
                lastIndex--;
            }
        } 
        #endregion

        #region To nullable
        /// <summary>
        /// Copies to the nullable collection.
        /// </summary>
        /// <typeparam name="T">Collection value type.</typeparam>
        /// <param name="data">The collection.</param>
        /// <returns></returns>
        public static Nullable<T>[] ToNullable<T>(this IEnumerable<T> data)
            where T: struct
        {
            // The input is enumerated twice, once by Count and once by foreach.
            Nullable<T>[] result = new Nullable<T>[data.Count()];
            int index = 0;
            foreach (T val in data)
            {
                result[index] = val;
                index++;
            }

            return result;
        } 
        #endregion

        #region Conversion to two-dimensional array
        /// <summary>
        /// Converts this one-dimensional array to two-dimensional.
        /// </summary>
        /// <typeparam name="T">The type of the array item.</typeparam>
        /// <param name="data">The array.</param>
        /// <param name="columnCount">The column count.</param>
        /// <returns>The item array.</returns>
        public static T[,] ToTwoDimensional<T>(this T[] data, int columnCount)
        {
            // Row-major. Trailing items that do not fill a whole row are dropped. For example, 7
            // items with 3 columns give 2 rows.
            int rowCount = data.Length / columnCount;
            T[,] result = new T[rowCount, columnCount];
            int index = 0;
            for (int row = 0; row < rowCount; ++row)
            {
                for (int column = 0; column < columnCount; ++column) 
                {
                    result[row, column] = data[index];
                    index++;
                }
            }

            return result;
        }

        /// <summary>
        /// Converts this one-dimensional array to two-dimensional.
        /// </summary>
        /// <typeparam name="T">The type of the array item.</typeparam>
        /// <param name="data">The array.</param>
        /// <param name="columnCount">The column count.</param>
        /// <param name="elementSize">The size of one array element in bytes.</param>
        /// <returns>The item array.</returns>
        public static T[,] ToTwoDimensional<T>(this T[] data, int columnCount, int elementSize)
        {
            int rowCount = data.Length / columnCount;
            T[,] result = new T[rowCount, columnCount];
            // BlockCopy works only for arrays of primitive types. elementSize must equal the
            // element size in bytes, because the count passed is in bytes.
            System.Buffer.BlockCopy(data, 0, result, 0, elementSize * rowCount * columnCount);
            return result;
        }
        #endregion

        #region Conversion to one dimensional array from two dimensional array
        /// <summary>
        /// Converts to one-dimensional.
        /// </summary>
        /// <typeparam name="T">The type of the array item.</typeparam>
        /// <param name="data">The array.</param>
        /// <returns></returns>
        public static T[] ToOneDimensional<T>(this T[,] data)
        {
            // Enumerates in row-major order.
            return data.Cast<T>().ToArray();
        }
        #endregion

        #region Conversion to jagged array
        /// <summary>
        /// Converts this one-dimensional array to jagged array.
        /// </summary>
        /// <typeparam name="T">The type of the array item.</typeparam>
        /// <param name="data">The array.</param>
        /// <param name="columnCount">The column count.</param>
        /// <returns>The item array.</returns>
        public static T[][] To2DArray<T>(this T[] data, int columnCount)
        {
            // Chunks into rows of columnCount. The last row can be shorter, so no item is dropped.
            return data.
                    Select((it, ix) => new { item = it, index = ix }).
                    GroupBy(it => it.index / columnCount, it => it.item).
                    Select(it => it.ToArray()).
                    ToArray();
        }

        /// <summary>
        /// Converts this jagged array to one-dimensional array.
        /// </summary>
        /// <typeparam name="T">The type of the array item.</typeparam>
        /// <param name="data">The array.</param>
        /// <returns></returns>
        public static T[] From2DArray<T>(this T[][] data)
        {
            return data.SelectMany(x => x).ToArray();
        }
        #endregion
    }
}
