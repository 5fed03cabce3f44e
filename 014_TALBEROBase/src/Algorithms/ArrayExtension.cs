using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using TALBERO.Base.Algorithms.Interpolation;

namespace TALBERO.Base.Algorithms {
    /// <summary>
    /// Расширения для одномерных массивов (<see cref="IEnumerable"/>).
    /// </summary>
    public static class ArrayExtension {
        #region Methods

        /// <summary>
        /// Дисперсия элементов массива.
        /// </summary>
        /// <param name="source">Массив элементов.</param>
        /// <returns>
        /// Дисперсия элементов массива.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Массив не задан.
        /// </exception>
        public static double? Dispersion(this IEnumerable<double?> source) {
            // The source is enumerated twice, once by Average and once by the loop, so a lazy
            // sequence runs twice.
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            // Average skips nulls and returns null when there are no non-null values, which makes
            // the result null as well.
            double? avrg = source.Average();
            double? result = null;
            double sum = 0;
            if (avrg != null) {
                int i = 0;
                foreach (var it in source) {
                    if (it != null) {
                        // The value is taken at once; it cannot be null because both operands are
                        // non-null at this point.
                        sum = sum + ((it - avrg) * (it - avrg)).Value;
                        i = i + 1;
                    }
                }
                if (i > 0) {
                    // This divides by the count and takes the square root, so it is the population
                    // standard deviation; for example, 1 and 3 give sqrt((1+1)/2) = 1.
                    result = Math.Sqrt(sum / i);
                }
            }
            return result;
        }

        /// <summary>
        /// Сумма модулей элементов массива.
        /// </summary>
        /// <param name="source">Массив.</param>
        /// <returns>
        /// Сумма модулей элементов массива.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Массив не задан.
        /// </exception>
        public static double? SumAbs(this IEnumerable<double?> source) {
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            double sum = 0;
            int i = 0;
            foreach (var it in source) {
                if (it != null) {
                    sum = sum + MathExt.Abs(it).Value;
                    i = i + 1;
                }
            }
            // The result is null only when every element is null or the source is empty; all zeros
            // still give 0.
            return i > 0 ? sum : null;
        }

        /// <summary>
        /// Заполняет дуги ункциональными значениями.
        /// </summary>
        /// <typeparam name="T">Тип данных массива.</typeparam>
        /// <param name="arraySegment">Дуга массива.</param>
        /// <param name="value">Функциональное значение.</param>
        public static void Fill<T>(this ArraySegment<T> arraySegment, T value){
            // The segment bounds are trusted; a default ArraySegment has a null Array, so that
            // call throws NullReferenceException.
            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count; i++){
                arraySegment.Array[i] = value;
            }
        }

        /// <summary>
        /// Заполняет массив функциональными значениями.
        /// </summary>
        /// <typeparam name="T">Тип данных массива.</typeparam>
        /// <param name="array">Массив данных.</param>
        /// <param name="value">Функциональное значение.</param>
        public static void Fill<T>(this T[] array, T value) {
            if (array == null) {
                throw new ArgumentNullException("array");
            }

            for (int i = 0; i < array.Length; i++) {
                array[i] = value;
            }
        }

        /// <summary>
        /// Заполняет дугу массива в линейном представлении значениями между ее концами.
        /// </summary>        
        /// <param name="arraySegment">Дуга в линейном представлении.</param>
        public static void LineInterpolation(this ArraySegment<double?> arraySegment) {
            // The two points used are the neighbours just outside the segment, not elements inside
            // it.
            int indexBegin = arraySegment.Offset - 1;
            int indexEnd = arraySegment.Offset + arraySegment.Count;
            // Nothing is changed when either neighbour lies outside the array or is null, so a
            // segment at either end is left as it is.
            if (indexBegin < 0 || indexEnd >= arraySegment.Array.Length || arraySegment.Array[indexEnd] == null
                || arraySegment.Array[indexBegin] == null) {
                return;
            }
            var line = new Line(new Point(indexBegin, arraySegment.Array[indexBegin].Value),
                new Point(indexEnd, arraySegment.Array[indexEnd].Value));
            // Each inner index gets the straight-line value; for example, neighbours 2 at index 1
            // and 8 at index 4 give 4 and 6 at indices 2 and 3.
            for (int i = indexBegin + 1;i<indexEnd;i++)
                arraySegment.Array[i] = line.GetY(i);
        }

        /// <summary>
        /// Выбор верхней (или нижней) floor(N*<paramref name="percent"/>/100) выборки из массива, где N -
        /// длина массива.
        /// </summary>
        /// <param name="source">Массив значений.</param>
        /// <param name="percent">Процент выборки [%].</param>
        /// <returns>
        /// Избранное значение.
        /// </returns>
        public static double? PercentFromMaximum(this double?[] source, double percent) {
            if (source == null) {
                throw new ArgumentNullException("source");
            }

            var n = 1;
            // At 50 percent and above the search switches to the smallest values and is mirrored,
            // so 90 percent works like 10 percent from the bottom.
            bool isMaximum = percent < 50.0;
            if ((percent > 0.0) && (percent < 50.0)) {
                // Convert.ToInt32 rounds half to even, not toward zero; for example, 10 percent of
                // 25 gives 2.5, which rounds to 2.
                n = Convert.ToInt32(percent * source.Length / 100);
            } else if ((percent >= 50.0) && (percent < 100)) {
                n = Convert.ToInt32((100.0 - percent) * source.Length / 100.0);
            }
            // One more value than the count is kept, so the returned edge value is the (n+1)-th
            // from the extreme.
            n++;
            // The collection stays sorted in ascending order, so First is the smallest value kept
            // and Last the largest.
            var outEnv = new SortedCollection<double>(n);
            foreach (var it in source) {
                if (it != null) {
                    if (outEnv.Count < n) {
                        outEnv.Add(it.Value);
                    } else {
                        if (isMaximum) {
                            // In maximum mode the smallest kept value is replaced, so the
                            // collection ends up holding the largest n values seen.
                            if ((outEnv.First() < it.Value) && (it != null)) {
                                outEnv.RemoveAt(0);
                                outEnv.Add(it.Value);
                            }
                        } else {
                            // In minimum mode the largest kept value is replaced, so the
                            // collection ends up holding the smallest n values seen.
                            if ((outEnv.Last() > it.Value) && (it != null)) {
                                outEnv.RemoveAt(outEnv.Count - 1);
                                outEnv.Add(it.Value);
                            }
                        }
                    }
                }
            }
            // An array of only nulls, or an empty one, gives null.
            if (outEnv.Count == 0) {
                return null;
            }
            // When fewer than n non-null values exist, this returns the overall minimum or maximum
            // of all of them.
            return isMaximum ? outEnv.First() : outEnv.Last();
        }

        /// <summary>
        /// Нахождение максимального по модулю значения.
        /// </summary>
        /// <param name="arraySegment">Массив входных значений.</param>
        /// <returns>
        /// Максимальное по модулю значение.
        /// </returns>
        public static double? MaximumByAbs(this ArraySegment<double?> arraySegment) {
            double? tempMax = null;
            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count; i++) {
                // Nullable.Compare treats null as less than any value, so null elements never
                // replace the current maximum, and an all-null range gives null.
                if (Nullable.Compare(tempMax, MathExt.Abs(arraySegment.Array[i])) < 0)
                    tempMax = MathExt.Abs(arraySegment.Array[i]);
            }
            return tempMax;
        }

        /// <summary>
        /// Нахождение максимального по модулю значения.
        /// </summary>
        /// <param name="array">Массив входных значений.</param>
        /// <returns>
        /// Максимальное по модулю значение.
        /// </returns>
        public static double? MaximumByAbs(this double?[] array) {
            // The array overload checks for null; the segment overload above does not.
            if (array == null) {
                throw new ArgumentNullException("array");
            }

            double? tempMax = null;
            foreach (var it in array) {
                if (Nullable.Compare(tempMax, MathExt.Abs(it)) < 0) {
                    tempMax = MathExt.Abs(it);
                }
            }
            return tempMax;
        }

        /// <summary>
        /// Энергия массива.
        /// </summary>
        /// <param name="arraySegment">Дуга массива.</param>
        /// <returns>
        /// Энергия массива.
        /// </returns>
        public static double Energy(this ArraySegment<double> arraySegment) {
            double @out = 0;
            for (int i = arraySegment.Offset; i < arraySegment.Offset + arraySegment.Count;i++){
                // Energy is the sum of squares; for example, 3 and 4 give 25. An empty segment
                // gives 0.
                @out += arraySegment.Array[i] * arraySegment.Array[i];
            }
            return @out;
        }

        /// <summary>
        /// Энергия массива.
        /// </summary>
        /// <param name="array">Массив.</param>
        /// <returns>
        /// Энергия массива.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Массив не задан.
        /// </exception>
        public static double Energy(this double[] array) {
            if (array == null) {
                throw new ArgumentNullException("array");
            }

            // The segment covers the whole array, so both overloads share one loop.
            var arr = new ArraySegment<double>(array);
            return Energy(arr);
        }

        /// <summary>
        /// Интерполирует массив.
        /// </summary>
        /// <remarks>
        /// Интерполирует значения массива <paramref name="array"/> линейными отрезками. Если первые элементы
        /// не заданы, то все значения левее равны нулю, за исключением случая, когда все значения не заданы,
        /// - тогда все элементы равны null. Аналогично, если последние элементы не определены, то все значения
        /// правее равны нулю.
        /// </remarks>
        /// <param name="array">Массив значений.</param>
        /// <returns>
        /// Проинтерполированный массив.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Массив не задан.
        /// </exception>
        public static double[] Interpolate(this double?[] array) {
            if (array == null) {
                throw new ArgumentNullException("array");
            }

            var result = new double[array.Length];
            // An empty array gives an empty result before any index is read.
            if (array.Length == 0) {
                return result;
            }

            int i = 0;
            // Leading nulls become 0; if every element is null the whole result stays 0, not null.
            for (; (i < array.Length) && (array[i] == null); i++) {
                result[i] = 0;
            }

            int j = i;
            if (j < array.Length) {
                // j marks the last known index; when the array is all null, j equals Length and
                // the loops below do nothing.
                result[i] = array[i].Value;
            }

            i++;
            for (; i < array.Length; i++) {
                if (array[i] != null) {
                    // Only a real gap is filled; next to each other, j and i need no points in
                    // between.
                    if (j < i - 1) {
                        // For example, known 1 at index 0 and 7 at index 3 give 3 at index 1 and 5
                        // at index 2.
                        var line = new Line(new Point(j, array[j].Value), new Point(i, array[i].Value));
                        for (int k = j + 1; k < i; k++) {
                            result[k] = line.GetY(k);
                        }
                    }
                    result[i] = array[i].Value;
                    j = i;
                }
            }

            // Trailing nulls after the last known value become 0 instead of being extrapolated.
            for (int k = j + 1; k < array.Length; k++) {
                result[k] = 0;
            }
            return result;
        }

        /// <summary>
        /// Обмен местами элементов массива с заданными индексами.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="array">Массив данных.</param>
        /// <param name="index1">Индекс первого элемента.</param>
        /// <param name="index2">Индекс второго элемента.</param>
        /// <exception cref="ArgumentNullException">
        /// Массив не задан.
        /// </exception>
        public static void Swap<T>(this T[] array, int index1, int index2) {
            if (array == null) {
                throw new ArgumentNullException("array");
            }

            // Out-of-range indices throw IndexOutOfRangeException; equal indices leave the array
            // unchanged.
            T swapValue = array[index1];
            array[index1] = array[index2];
            array[index2] = swapValue;
        }

        /// <summary>
        /// Сравнение массивов с точностью до <paramref name="delta"/>.
        /// </summary>
        /// <param name="first">Первый массив.</param>
        /// <param name="second">Второй массив.</param>
        /// <param name="delta">Величина погрешности.</param>
        /// <returns>
        /// <c>true</c> - если значения массивов <paramref name="first"/> и <paramref name="second"/>
        /// попарно отличаются не более чем на <paramref name="delta"/>, иначе <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Либо первый массив, либо второй массив не задан.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Параметр <paramref name="delta"/> меньше нуля.
        /// </exception>
        public static bool SequenceEqual(this IEnumerable<double> first, IEnumerable<double> second,
            double delta)
        {
            if (first == null){
                throw new ArgumentNullException("first");
            }

            if (second == null){
                throw new ArgumentNullException("second");
            }

            if (delta < 0){
                throw new ArgumentOutOfRangeException("delta");
            }

            // Both sequences are counted first, so a length mismatch returns false before any
            // value is compared.
            int firstCount = first.Count();
            if (firstCount != second.Count()){
                return false;
            }

            for (int i = 0; i < firstCount; i++) {
                // ElementAt on a plain IEnumerable walks from the start each time, so this is
                // quadratic for non-list sources; a NaN difference is never greater than delta.
                if (Math.Abs(first.ElementAt(i) - second.ElementAt(i)) > delta) {
                    return false;
                }             
            }
            return true;
        }

        /// <summary>
        /// Сравнение списков с точностью до объекта.
        /// </summary>
        /// <param name="first">Первый список.</param>
        /// <param name="second">Второй список.</param>
        /// <returns>
        /// <c>true</c> - объекты списоков равны, иначе <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Хотя бы один входной список не задан.
        /// </exception>
        public static bool SequenceContentEqual(this global::System.Collections.IList first,
            global::System.Collections.IList second) {
            if (first == null) {
                throw new ArgumentNullException("first");
            }

            if (second == null) {
                throw new ArgumentNullException("second");
            }

            if (first.Count != second.Count) {
                return false;
            }

            for (int i = 0; i < first.Count; i++) {
                // Two nulls at the same place count as equal.
                if (first[i] == null && second[i] == null) {
                    continue;
                }

                if (first[i] == null && second[i] != null || first[i] != null && second[i] == null) {
                    return false;
                }

                // The left element's Equals decides the result, so for reference types without an
                // override this compares references.
                if (!first[i].Equals(second[i])) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Сравнение списков с точностью до объекта.
        /// </summary>
        /// <typeparam name="T">Тип данных списка.</typeparam>
        /// <param name="first">Первый список.</param>
        /// <param name="second">Второй список.</param>
        /// <returns>
        /// <c>true</c> - списки содержат одни и те же элементы, иначе <c>false</c>.
        /// </returns>
        public static bool ContentEqual<T>(this IList<T> first, IList<T> second) {
            // Both directions are checked, but duplicates are not counted; for example, [a,a,b]
            // and [a,b,b] compare equal.
            if (first.Count != second.Count) {
                return false;
            }

            for (int i = 0; i < first.Count; i++) {
                if (!second.Contains(first[i])) {
                    return false;
                }
            }

            for (int i = 0; i < second.Count; i++) {
                if (!first.Contains(second[i])) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Сравнение множества с точностью до объекта.
        /// </summary>
        /// <param name="first">Первый список.</param>
        /// <param name="second">Второй список.</param>
        /// <returns>
        /// <c>true</c> - списки содержат одни и те же элементы, иначе <c>false</c>.
        /// </returns>
        public static bool IsSetEqual(this global::System.Collections.IList first, global::System.Collections.IList second) {
            // No null checks are made here, so a null list throws NullReferenceException.
            if (first.Count != second.Count) {
                return false;
            }

            for (int i = 0; i < first.Count; i++) {
                if (!second.Contains(first[i])) {
                    return false;
                }
            }

            for (int i = 0; i < second.Count; i++) {
                if (!first.Contains(second[i])) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Сравнение списков с точностью до <paramref name="delta"/>.
        /// </summary>
        /// <param name="first">Первый список.</param>
        /// <param name="second">Второй список.</param>
        /// <param name="delta">Величина погрешности.</param>
        /// <returns>
        /// <c>true</c> - списки равны с точностью до <paramref name="delta"/>, иначе <c>false</c>.
        /// </returns>
        /// <exception cref="ArgumentNullException">
        /// Хотя бы один входной список не задан.
        /// </exception>
        /// <exception cref="ArgumentOutOfRangeException">
        /// Параметр <paramref name="delta"/> не является неотрицательным.
        /// </exception>
        public static bool SequenceEqual(this IEnumerable<double?> first, IEnumerable<double?> second,
            double delta) {
            if (first == null) {
                throw new ArgumentNullException("first");
            }

            if (second == null) {
                throw new ArgumentNullException("second");
            }

            if (delta < 0) {
                throw new ArgumentOutOfRangeException("delta");
            }

            int firstCount = first.Count();
            if (firstCount != second.Count()) {
                return false;
            }

            for (int i = 0; i < firstCount; i++) {
                double? firstElement = first.ElementAt(i);
                double? secondElement = second.ElementAt(i);
                // Null matches only null; a null against a number returns false.
                if (firstElement != null && secondElement != null) {
                    if (MathExt.Abs(firstElement - secondElement).Value > delta) {
                        return false;
                    }
                } else if (firstElement != secondElement) {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Обращение массива.
        /// </summary>
        /// <typeparam name="T">Тип элементов массива.</typeparam>
        /// <param name="data">Исходный массив.</param>
        public static void SelfInverse<T>(this T[] data) {
            // The middle element of an odd-length array stays in place; empty and one-element
            // arrays are left unchanged.
            int median = data.Length / 2;
            int indexEnd = data.Length - 1;
            for (int i = 0; i < median; i++) {
                data.Swap(i, indexEnd);
                indexEnd--;
            }
        }

        /// <summary>
        /// Конвертация массива непустых элементов в массив изменяемых типов.
        /// </summary>
        /// <typeparam name="T">Тип элементов исходного массива.</typeparam>
        /// <param name="data">Массив непустых элементов.</param>
        /// <returns>
        /// Массив изменяемых элементов.
        /// </returns>
        public static Nullable<T>[] ToNullable<T>(this IEnumerable<T> data)
            where T : struct {
            // The data is enumerated twice, once for Count and once for the copy, so the source
            // must give the same items both times.
            var result = new Nullable<T>[data.Count()];
            int k = 0;
            foreach (T it in data)
            {
                result[k] = it;
                k++;
            }
            return result;
        }

        /// <summary>
        /// Представление одномерного массива в виде двухмерного.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="data">Одномерный массив данных.</param>
        /// <param name="columnCount">Количество столбцов.</param>
        /// <returns>
        /// Эквивалентный двухмерный массив.
        /// </returns>
        public static T[,] ToTwoDimensional<T>(this T[] data, int columnCount) {
            // Integer division drops a last partial row; for example, 7 items with 3 columns give
            // 2 rows and item 7 is dropped. A column count of 0 throws.
            int rowCount = data.Length / columnCount;
            var output = new T[rowCount,columnCount];
            int k = 0;
            for (int i = 0; i < rowCount; i++){
                for (int j = 0; j < columnCount; j++){
                    output[i, j] = data[k];
                    k++;
                }
            }
            return output;
        }

        /// <summary>
        /// Представление одномерного массива в виде двухмерного.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="data">Одномерный массив данных.</param>
        /// <param name="columnCount">Количество столбцов.</param>
        /// <param name="elementSize">Размер элемента <paramref name="data"/>.</param>
        /// <returns>
        /// Эквивалентный двухмерный массив.
        /// </returns>
        public static T[,] ToTwoDimensional<T>(this T[] data, int columnCount, int elementSize) {
            int rowCount = data.Length / columnCount;
            var output = new T[rowCount, columnCount];
            // The copy length is elementSize * rowCount * columnCount, so it must match the real byte size of
            // T and only works for primitive element types.
            Buffer.BlockCopy(data, 0, output, 0, elementSize * rowCount * columnCount);
            return output;
        }

        /// <summary>
        /// Представление двухмерного массива в виде одномерного.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="data">Двухмерный массив.</param>
        /// <returns>
        /// Одномерный массив.
        /// </returns>
        public static T[] ToOneDimensional<T>(this T[,] data) {
            // A rectangular array is enumerated in row-major order, so this undoes
            // ToTwoDimensional when no items were dropped.
            return data.Cast<T>().ToArray();
        }

        /// <summary>
        /// Преобразует одномерный массив в двухмерный.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="data">Одномерный массив.</param>
        /// <param name="columnCount">Количество столбцов.</param>
        /// <returns>
        /// Двухмерный массив.
        /// </returns>
        public static T[][] To2DArray<T>(this T[] data, int columnCount) {
            // Unlike ToTwoDimensional, the last row keeps the leftover items and can be shorter;
            // for example, 7 items with 3 columns give rows of 3, 3 and 1.
            return data.Select((it, ix) => new {item = it, index = ix})
                .GroupBy(it => it.index / columnCount, it => it.item)
                .Select(it => it.ToArray()).ToArray();
        }

        /// <summary>
        /// Преобразует двухмерный массив в одномерный.
        /// </summary>
        /// <typeparam name="T">Тип данных.</typeparam>
        /// <param name="data">Двухмерный массив.</param>
        /// <returns>
        /// Одномерный массив.
        /// </returns>
        public static T[] From2DArray<T>(this T[][] data) {
            return data.SelectMany(x => x).ToArray();
        }
        #endregion
    }
}
