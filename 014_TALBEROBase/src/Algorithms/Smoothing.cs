/*
 * Cleans and smooths a series of nullable doubles. ApplyFor copies the input and can replace
 * outliers found by a sliding-window test, then can replace each non-null value with the mean of a
 * window centred on it. Outliers are first set to their window average. Runs of adjacent outliers
 * are then overwritten from neighbouring values or by interpolation. Before smoothing, the cleaned
 * series is padded at both ends with mirrored values so edge points also get a centred window.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace TALBERO.Base.Algorithms
{
    public class Smoothing
    {
        /// <summary>
        /// Selects the smoothing pass. Only AverageArithmetic is handled; any other value returns
        /// the cleaned copy unchanged. The one-argument constructor leaves it at the enum's
        /// default.
        /// </summary>
        private SmoothMethod _smoothMethod;
        /// <summary>
        /// Selects the outlier pass. Only DispersionInWindow is handled, and only the four-argument
        /// constructor sets it.
        /// </summary>
        private DeleteRejectMethod _deleteRejectMethod;
        /// <summary>
        /// Window width used by both passes.
        /// </summary>
        private int pointCount = 5;
        /// <summary>
        /// Multiplier on the dispersion in IsReject; it stays 2.0 unless the four-argument
        /// constructor sets it.
        /// </summary>
        private double rejectCoeff = 2.0;

        public Smoothing(int pointCount)
        {
            if (pointCount < 0) throw new ArgumentException("Point's count must be greater 0", "pointCount");

            this.pointCount = pointCount;

            // An even width has no centre point, so it is raised by one: 4 becomes 5 and 0 becomes
            // 1.
            if ((this.pointCount % 2) == 0) { this.pointCount++; }
        }

        public Smoothing(int pointCount, SmoothMethod smoothMethod)
            : this(pointCount)
        {
            _smoothMethod = smoothMethod;
        }

        public Smoothing(int pointCount, SmoothMethod smoothMethod, DeleteRejectMethod deleteRejectMethod, double rejectCoefficient)
            : this(pointCount, smoothMethod)
        {
            _deleteRejectMethod = deleteRejectMethod;
            rejectCoeff = rejectCoefficient;
        }

        public double?[] ApplyFor(ReadOnlyCollection<double?> sourceArray)
        {
            if (sourceArray == null) throw new ArgumentNullException("sourceArray");
            if (sourceArray.Count == 0) return new double?[0];

            double?[] outputArray = new double?[sourceArray.Count];
            // The input is read-only, so all work happens in this copy, which is also the result.
            sourceArray.CopyTo(outputArray, 0);

            // Padding is built from the already cleaned copy, so outliers do not reach the
            // mirrored edges used by smoothing.
            DeleteReject(outputArray);
            double?[] expandedSourceArray = CreateExpandedArray(Array.AsReadOnly(outputArray));
            DoSmooth(expandedSourceArray, outputArray);

            return outputArray;
        }

        private void DoSmooth(double?[] expandedSourceArray, double?[] outputArray)
        {
            // windowLast is twice the padding per side; for width 5 on a long input it is 4.
            int i, windowLast = expandedSourceArray.Length - outputArray.Length;

            switch (_smoothMethod)
            {
                case SmoothMethod.AverageArithmetic:
                    // Seeds the sliding window with the first windowLast padded items (twice the
                    // actual padding); each pass adds one item, averages, then drops the oldest.
                    List<double?> pointsOfWindow = expandedSourceArray.AsEnumerable().Where((value, index) => (index < windowLast)).ToList();

                    // The window holds expanded[i..i+windowLast], which is centred on output index
                    // i because the padding shifts indexes by windowLast/2.
                    for (i = 0; i < outputArray.Length; i++)
                    {
                        pointsOfWindow.Add(expandedSourceArray[i + windowLast]);
                        // Average skips nulls, and a null position is never written, so gaps stay
                        // gaps.
                        if (outputArray[i].HasValue) outputArray[i] = pointsOfWindow.Average();
                        pointsOfWindow.RemoveAt(0);
                    }
                    break;
            }
        }

        private void DeleteReject(double?[] array)
        {
            if (array.Length == 0) return;

            switch (_deleteRejectMethod)
            {
                case DeleteRejectMethod.DispersionInWindow:
                    // The first window is the first pointCount items, or the whole array if it is
                    // shorter. Its statistics also judge the leading half-window.
                    List<double?> pointsOfWindow = array.AsEnumerable().Where((value, index) => (index < pointCount)).ToList();

                    List<int> rejectIndexes = new List<int>();
                    // staticPointCount is the half-width. Items 0..staticPointCount cannot be
                    // window centres, so they are tested against the first window.
                    int staticPointCount = pointsOfWindow.Count / 2, i;

                    double? average = pointsOfWindow.Average();
                    double? dispersion = null;

                    if (average.HasValue)
                    {
                        dispersion = pointsOfWindow.Dispersion();

                        if (dispersion.HasValue)
                        {
                            for (i = 0; i <= staticPointCount; i++)
                            {
                                if (array[i].HasValue && IsReject(array[i].Value, average.Value, dispersion.Value))
                                {
                                    rejectIndexes.Add(i);
                                    // Writing the average into both the window and the array keeps
                                    // the outlier out of later window statistics.
                                    pointsOfWindow[i] = average;
                                    array[i] = average;
                                }
                            }
                        }
                    }

                    // Each index with a full half-window on both sides becomes a window centre in
                    // turn.
                    for (i = staticPointCount + 1; i < array.Length - staticPointCount; i++)
                    {
                        pointsOfWindow.RemoveAt(0);
                        // After RemoveAt the count is one less than the width. For width 5 this
                        // adds array[i + 2], so the window stays at array[i-2..i+2]. The slide
                        // runs even when array[i] is null, which keeps the window aligned.
                        pointsOfWindow.Add(array[i - staticPointCount + pointsOfWindow.Count]);

                        if (array[i].HasValue)
                        {
                            average = pointsOfWindow.Average();

                            if (average.HasValue)
                            {
                                dispersion = pointsOfWindow.Dispersion();

                                if (dispersion.HasValue && IsReject(array[i].Value, average.Value, dispersion.Value))
                                {
                                    rejectIndexes.Add(i);
                                    // Count / 2 is the centre slot, which holds array[i].
                                    pointsOfWindow[pointsOfWindow.Count / 2] = average;
                                    array[i] = average;
                                }
                            }
                        }
                    }

                    // The trailing half-window reuses the most recently computed average and
                    // dispersion, and is skipped if either is null.
                    if (average.HasValue && dispersion.HasValue)
                    {
                        for (i = array.Length - staticPointCount; i < array.Length; i++)
                        {
                            if (array[i].HasValue && IsReject(array[i].Value, average.Value, dispersion.Value))
                            {
                                rejectIndexes.Add(i);
                                array[i] = average;
                            }
                        }
                    }
                    RemoveReject(array, rejectIndexes);
                    break;
            }
        }

        private bool IsReject(double value, double average, double dispersion)
        {
            // The test is strictly greater: with average 10, dispersion 1.5 and coefficient 2 the
            // limit is 3, so 13.5 is rejected and 13 is kept.
            return (Math.Abs(value - average) > dispersion * rejectCoeff);
        }

        private static void RemoveReject(double?[] array, List<int> rejectIndexes)
        {
            // Groups consecutive indexes into runs. For example, 3, 4, 5, 9 gives segments 3..5
            // and 9..9, and the inner loop advances i past each run.
            for (int i = 0; i < rejectIndexes.Count; i++)
            {
                int start = rejectIndexes[i], end = start;

                for (; (((i < rejectIndexes.Count - 1) && ((end + 1) == rejectIndexes[i + 1]))); end++, i++) { }

                ArraySegment<double?> segment = new ArraySegment<double?>(array, start, end - start + 1);

                RemoveRejectSegment(segment);
            }
        }

        private static void RemoveRejectSegment(ArraySegment<double?> arraySegment)
        {
            int prev = arraySegment.Offset - 1, next = arraySegment.Offset + arraySegment.Count;

            // For a run at the array start, the first value after it is handed to Fill, if
            // present.
            if (arraySegment.Offset == 0)
            {
                if ((next < arraySegment.Array.Length) && (arraySegment.Array[next].HasValue))
                {
                    arraySegment.Fill(arraySegment.Array[next]);
                    return;
                }
            }
            else if (next == arraySegment.Array.Length)
            {
                // For a run at the array end, the last value before it is handed to Fill, if
                // present.
                if (arraySegment.Array[prev].HasValue)
                {
                    arraySegment.Fill(arraySegment.Array[prev]);
                    return;
                }
            }
            else
            {
                // For an interior run, the non-null neighbour is used, and the run is interpolated
                // when both neighbours exist. With no usable neighbour, the averages written by
                // DeleteReject remain.
                if (!arraySegment.Array[prev].HasValue)
                {
                    if (arraySegment.Array[next].HasValue)
                    {
                        arraySegment.Fill(arraySegment.Array[next]);
                        return;
                    }
                }
                else
                {
                    if (!arraySegment.Array[next].HasValue)
                    {
                        arraySegment.Fill(arraySegment.Array[prev]);
                        return;
                    }
                    arraySegment.LineInterpolation();
                }
            }
        }

        private double?[] CreateExpandedArray(ReadOnlyCollection<double?> sourceArray)
        {
            if (sourceArray.Count == 0) return new double?[0];

            // Padding is half the width, capped at Count - 1 so the mirror never reads past the
            // source. For example, width 5 on 2 items gives 1 item per side.
            int countOfAdditionalItems = Math.Min(pointCount / 2, sourceArray.Count - 1);
            double?[] expandedSourceArray = new double?[sourceArray.Count + countOfAdditionalItems * 2];
            sourceArray.CopyTo(expandedSourceArray, countOfAdditionalItems);

            // Mirrors each edge without repeating the edge value: with padding 2, [a,b,c,d]
            // becomes [c,b,a,b,c,d,c,b].
            for (int i = 0; i < countOfAdditionalItems; i++)
            {
                expandedSourceArray[i] = sourceArray[countOfAdditionalItems - i];
                expandedSourceArray[expandedSourceArray.Length - i - 1] = sourceArray[sourceArray.Count - 1 - countOfAdditionalItems + i];
            }

            return expandedSourceArray;
        }
    }
}
