/*
 * Holds a read-only, ordered list of Depth points. It can be built from a list of depths, from
 * meter values, from values in another unit, from an interval with a step, or from a start, step
 * and count. It checks that the points ascend and finds point indices for a given depth. Each
 * search uses FindApproximateDepthIndex to guess a start by linear interpolation, then walks from
 * there. DepthSetMonotoneException carries the ascending-order errors.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Runtime.Serialization;
using TALBERO.Base;
using TALBERO.Base.Units;

namespace TALBERO.Data 
{
    /// <summary>
    /// Коллекция значений координаты (типа Depth) доступная только для чтения
    /// </summary>
    [Serializable]
    public class DepthCollection : ReadOnlyCollection<Depth> 	
    {

        #region constructors
        //пустой DepthSet
        public DepthCollection() : base (new List<Depth>()) { }

        // из готового списка глубин
        public DepthCollection(IList<Depth> depthSet) : base(depthSet) 
        {
            if (depthSet == null) throw new ArgumentNullException("depthSet");
            // Rejecting an empty list means every collection built this way has at least one
            // point, so First, Last and the index searches have data.
            if (depthSet.Count == 0) throw new EmptyCollectionException();
        }

        // массив с координатами в м
        public DepthCollection(double[] meters) : base(CreateDepthList(meters)) 
        {
            if (meters == null) throw new ArgumentNullException("meters");
            if (meters.Length == 0) throw new EmptyCollectionException();
        }
        // массив с координатами в каких-то других отличных от м единицах измерения
        public DepthCollection(double[] values, LengthUnit unit) : base(CreateDepthList(values, unit)) 
        {
            // Each value is turned into meters with unit.ToMeters before it becomes a Depth.
            if (values == null) throw new ArgumentNullException("values");
            if (values.Length == 0) throw new EmptyCollectionException();
        }

        // заполняет координатами интервал с шагом step
        public DepthCollection(DepthInterval interval, Depth step) : base(CreateDepthList(interval, step)) 
        {
            // The interval helper returns an empty list when the step's sign contradicts the
            // interval's direction, so such input ends here with EmptyCollectionException.
            if(Count == 0) throw new EmptyCollectionException();            
        }
        public DepthCollection(Depth start, Depth step, int count) : base (CreateDepthList(start, step, count)) 
        {
            if (Count == 0) throw new EmptyCollectionException();
        }
        #endregion

        /// <summary>
        /// Point i is start + step * i. For example, start 100, step 0.5 and count 3 give 100,
        /// 100.5 and 101. A count of zero or less gives an empty list, which the constructor
        /// rejects.
        /// </summary>
        private static IList<Depth> CreateDepthList(Depth start, Depth step, int count)
        {
            var depths = new List<Depth>();
            for (int i = 0; i < count; ++i)
            {
                depths.Add(start + step * i);
            }
            return depths;
        }
        private static List<Depth> CreateDepthList(DepthInterval interval, Depth step)
        {
            var depths = new List<Depth>();
            Depth d = new Depth(0);
            // A positive step with a negative interval length, or the reverse, could never reach
            // the bottom, so no points are produced.
            if ((step > d && interval.Length < d) || (step < d && interval.Length > d))
                return depths;
            // A zero step or a zero-length interval yields only Top here, and Bottom is appended
            // below, which gives two points. These are equal when the length is zero.
            if (step == d)
                depths.Add(interval.Top);
            else if (interval.Length == d)
                depths.Add(interval.Top);
            else
            {
                // чтобы количество интервалов между нижней и верхней точкой получалось целым
                int pointqty = Convert.ToInt32((interval.Length / step));
                for (int i = 0; i < pointqty; i++)
                {
                    depths.Add(interval.Top + i * step);
                }
            }
                // Bottom is appended in every non-empty case, so the last point equals the
                // interval bottom exactly even when the length is not a multiple of the step.
                depths.Add(interval.Bottom);
            return depths;
        }
        private static List<Depth> CreateDepthList(double[] meters)
        {
            var depths = new List<Depth>();
            for (int i = 0; i < meters.Length; ++i)
                depths.Add(new Depth(meters[i]));
            return depths;
        }
        private static List<Depth> CreateDepthList(double[] values, LengthUnit unit)
        {
            var depths = new List<Depth>();
            for (int i = 0; i < values.Length; ++i)
                depths.Add(new Depth(unit.ToMeters(values[i])));
            return depths;
        }

        /// <summary>
        /// проверка на возрастание
        /// </summary>
        /// <returns></returns>
        public bool CheckMonotone()
        {
            // Equal neighbours are allowed, but the first point must be strictly below the last.
            // So [1, 1, 2] passes and [1, 1] fails.
            if (this.Count == 0) return false;
            if (Count == 1) return true;
            if (this[0] >= this[Count - 1]) return false;
            for (int i = 1; i < Count; i++ )
            {
                if (this[i] < this[i-1]) return false;
            }
            return true;
        }
        /// <summary>
        /// выбрасывание исключения при проверке возрастания 
        /// чтобы пользователь мог видеть всю информацию по ошибке
        /// </summary>
        public void TestMonotone()
        {
            // Applies the same rules as CheckMonotone, but throws instead of returning false. For
            // the first pair that descends, the message gives both indices and their depths in
            // millimeters.
            if (this.Count == 0) throw new DepthSetMonotoneException(Resources.NullDepthCount);
            if (Count == 1) return;
            if (this[0] >= this[Count - 1]) 
                throw new DepthSetMonotoneException(Resources.AllDepthsAreEqual);
            for (int  i= 1; i < Count; i++)
            {
                if (this[i] < this[i - 1]) 
                    throw new DepthSetMonotoneException(String.Format(System.Globalization.CultureInfo.InvariantCulture, 
                        TALBERO.Data.Resources.CompareDepthsFormatStr, 
                        (i), this[i].Millimeter, (i - 1), this[i - 1].Millimeter));
            }
        }
        /// <summary>
        /// Поиск ближайшего верхнего индекса глубины, для которого строка точная глубина DepthSetPosition ><= точная глубина выбранного индекса
        /// </summary>
        /// <param name="depth">Значение глубины</param>
        /// <returns>Индекс полученной точки в DepthSet</returns>
        public int FindBottomDepthIndex(Depth depth)
        {
            // Returns the first index whose depth is at or below-and-after the target, i.e. the
            // smallest index with this[i] >= depth, clamped to the ends. For points 0, 1, 2, 3 and
            // depth 1.4, the guess is 1, and 1.4 > 1, so the walk up stops at index 2.
            int x = 0;
            if (FindApproximateDepthIndex(depth, out x)) return x; //если это было попадание точное, то выходим
            
            if (depth > this[x]) 
            {
                for (int i = x+1; i <= Count - 1; ++i)
                {
                    if (this[i] >= depth) return i;
                }
                return Count - 1;
            }
            else
            {
                // The guess lies above the target, so the walk goes upward toward index 0.
                for (int i = x - 1; i >= 0; --i)
                {
                    // Stops at the first point <= depth going up, so the answer is that point if it
                    // equals depth, else the point just after it, the first one >= depth.
                    if (this[i] <= depth) return this[i] == depth ? i : i+1;
                }
                return 0;
            }
        }
        /// <summary>
        /// Поиск ближайшего нижнего индекса глубины, для которого строка точная глубина DepthSetPosition <=>= точная глубина выбранного индекса
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public int FindTopDepthIndex(Depth depth)
        {
            // Returns the largest index with this[i] <= depth, clamped to the ends. For points 0,
            // 1, 2, 3 and depth 1.4, the guess is 1, and at index 2 the value 2 is not equal to
            // 1.4, so index 1 is returned.
            int x = 0;
            if (FindApproximateDepthIndex(depth, out x)) return x; //если попали точно, то выходим

            if (depth > this[x])
            {
                for (int i = x + 1; i <= Count - 1; ++i)
                {
                    if (this[i] >= depth) return this[i] == depth ? i : i - 1;
                }
                return Count - 1;
            }
            else
            {
                for (int i = x - 1; i >= 0; --i)
                {
                    if (this[i] <= depth) return i;
                }
                return 0;
            }
        }

        /// <summary>
        /// Поиск ближайшего индекса глубины для точки
        /// </summary>
        /// <param name="depth"></param>
        /// <returns></returns>
        public int FindNearestDepthIndex(Depth depth)
        {
            // Starts from the top index and compares the distances to it and to the next point. A
            // tie goes to the next point. For points 0, 1, 2, 3 and depth 1.5, top is 1, and 0.5 <
            // 0.5 is false, so 2 is returned.
            int top = FindTopDepthIndex(depth);
            if (depth == this[top] || top == this.Count - 1) 
                return top;
            if (depth - this[top] < this[top + 1] - depth)
                return top;
            return top + 1;
        }
        /// <summary>
        /// Шаг по координате
        /// </summary>
        public Depth Step 
        {
            get
            {
                // This is the mean spacing, not a checked uniform step. For points 0, 0.5 and 1.5
                // it is 1.5 / 2 = 0.75. With fewer than two points it is zero.
                if (Count <= 1) return new Depth(0);
                return ((this.Last() - this.First())/(this.Count - 1));
            }
        }

        public double[] ToArray()
        {
            var arr = new double[Count];
            for (int i = 0; i < Count; ++i)
                arr[i] = this[i].Meter;
            return arr;
        }

        public double[] ToArray(int from, int to)
        {
            // Both from and to are inclusive, so from 2 to 4 yields three meter values.
            int count = to - from + 1;
            var arr = new double[count];
            for (int i = 0; i < count; ++i)
                arr[i] = this[i + from].Meter;
            return arr;
        }

        #region private

        /// <summary>
        /// Returns true when index is already the final answer. That holds with fewer than two
        /// points, when the depth is at or beyond either end, or when the interpolated guess hits a
        /// point exactly. The callers then skip their walk.
        /// </summary>
        private bool FindApproximateDepthIndex(Depth depth, out int index)
        {
            if (Count < 2) 
            { 
                index = 0;  
                return true;
            }
            if (depth <= this[0]) 
            { 
                index = 0;  
                return true;
            }
            int max = Count - 1;
            if (depth >= this[max]) 
            { 
                index = max;  
                return true;
            }
            // The guess assumes even spacing. For first 100, last 110, 11 points and depth 103.4,
            // (3.4 * 10) / 10 = 3.4 rounds to 3. Equal first and last values never reach this
            // division, because the two bounds checks above already catch every depth.
            index = Convert.ToInt32((depth - this[0]) * max / (this[max] - this[0]));
            return depth == this[index];
        }
        #endregion
        
        /// <summary>
        /// интервал
        /// </summary>
        public DepthInterval Interval
        {
            get
            {
                // The interval runs from the first point to the last point, so it follows the
                // stored order.
                return new DepthInterval(this.First(), this.Last());
            }
        }

        #region operators
        /// <summary>
        /// Two nulls are equal. A single null is unequal. Otherwise the collections must have the
        /// same count and equal depths at every index.
        /// </summary>
        public static bool operator ==(DepthCollection left, DepthCollection right)
        {
            if (Object.ReferenceEquals(left, null) && Object.ReferenceEquals(right, null)) 
                return true;
            if (Object.ReferenceEquals(left, null) && !Object.ReferenceEquals(right, null) || 
                !Object.ReferenceEquals(left, null) && Object.ReferenceEquals(right, null))
                return false;

            if (left.Count != right.Count) 
                return false;
            
            for( int i = 0; i < left.Count; i++ )
            {
                if (left[i] != right[i])
                    return false;
            }
            return true;
        }
        public static bool operator !=(DepthCollection left, DepthCollection right)
        {
            return !(left == right);
        }
        public override bool Equals(object obj)
        {
            return this == (obj as DepthCollection);
        }
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }

    /// <summary>
    /// Исключение при проверке монотонности множества глубин
    /// </summary>
    [Serializable]
    public class DepthSetMonotoneException : System.Exception
    {
        /// <summary>
        /// The message is the resource text for non-ascending depths, followed by a space and the
        /// given detail.
        /// </summary>
        public DepthSetMonotoneException(string message) 
            : base(Resources.NonMonotoneDepths + " " + message) { }
        protected DepthSetMonotoneException(SerializationInfo info, StreamingContext context)
            : base(info, context) { }
    }
}
