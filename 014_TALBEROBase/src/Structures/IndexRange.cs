using System;
using System.Globalization;

namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Range structure.
    /// It is desigrned for index of selected ranges.
    /// </summary>
    public struct IndexRange
    {
        /// <summary>
        /// Empty is (0, 0). That range is normalized and has a Count of 1, so it is not
        /// zero-length.
        /// </summary>
        public static readonly IndexRange Empty = new IndexRange(0, 0);

        /// <summary>
        /// Range constructor.
        /// </summary>
        /// <param name="start">Range start.</param>
        /// <param name="end">Range end.</param>
        public IndexRange(int start, int end)
        {
            this.start = start;
            this.end = end;
        }


        private int start;
        /// <summary>
        /// Range start.
        /// </summary>
        public int Start
        {
            get { return start; }
            set { start = value; }
        }


        private int end;
        /// <summary>
        /// Range end.
        /// </summary>
        public int End
        {
            get { return end; }
            set { end = value; }
        }


        /// <summary>
        /// Range middle point.
        /// </summary>
        public int Middle
        {
            // Integer division truncates toward zero: (1 + 4) / 2 = 2 and (-3 + 0) / 2 = -1. The
            // sum is an int, so Start and End near int.MaxValue wrap in an unchecked context.
            get { return ( Start + End ) / 2; }
        }


        /// <summary>
        /// Range intersect.
        /// </summary>
        /// <param name="range">Intersect range.</param>
        /// <param name="intersectRange">Out intersect range.</param>
        /// <returns>Return owner value.</returns>
        public bool Intersect(IndexRange range, out IndexRange intersectRange)
        {
            // When either range is reversed, the out value is left at (0, 0).
            intersectRange = new IndexRange();

            if (!IsNormalize || !range.IsNormalize)
            {
                return false;
            }
                
            // Takes the later start and the earlier end, with both ends inclusive. (0, 5) and (5,
            // 9) give (5, 5) and true. (0, 3) and (5, 9) give (5, 3) and false, and that reversed
            // value is still written out.
            intersectRange.Start = Start < range.Start ? range.Start : Start;
            intersectRange.End = End < range.End ? End : range.End;
            
            return intersectRange.IsNormalize;
        }
        
        
        /// <summary>
        /// Range length.
        /// </summary>
        public int Count
        {
            // Both ends count, so (2, 5) has Count 4. Abs makes a reversed (5, 2) count 4 as well.
            get { return Math.Abs(End- Start) + 1; }
            // Keeps Start and moves End. Start 10 with Count 3 gives End 12, and Count 0 gives End
            // 9, which is a reversed range.
            set { End = Start + (value  - 1); }
        }


        /// <summary>
        /// Check is range normalize.
        /// </summary>
        public bool IsNormalize
        {
            get { return ( Start <= End ); }
        }


        /// <summary>
        /// Normolize range (if start greater end swap values).
        /// </summary>
        public void Normalize()
        {
            // Mutates in place. Called on a copy, such as a struct returned from a property or a
            // readonly field, it leaves the original unchanged.
            if (!IsNormalize)
            {
                int temp = Start;
                Start = End;
                End = temp;
            }
        }


        /// <summary>
        /// Check range include other range.
        /// </summary>
        /// <param name="range">Other range.</param>
        /// <returns>True if range includes.</returns>
        public bool Include(IndexRange range)
        {
            // A reversed argument is never included. A reversed this range includes nothing,
            // because Include(int) then fails for every value.
            if (!range.IsNormalize)
                return false;

            return Include(range.Start) && Include(range.End);
        }


        /// <summary>
        /// Check range include value.
        /// </summary>
        /// <param name="value">Value.</param>
        /// <returns>True if range includes value.</returns>
        public bool Include(int value)
        {
            return Start <= value && value <= End;
        }


        /// <summary>
        /// Check ranges not equal.
        /// </summary>
        /// <param name="left">Left compare range.</param>
        /// <param name="right">Right compare range.</param>
        /// <returns>True if ranges not equals.</returns>
        public static bool operator !=(IndexRange left, IndexRange right)
        {
            return (left.Start != right.Start) || (left.End != right.End);
        }
        
        
        /// <summary>
        /// Check ranges equal.
        /// </summary>
        /// <param name="left">Left compare range.</param>
        /// <param name="right">Right compare range.</param>
        /// <returns>True if ranges equals.</returns>
        public static bool operator ==(IndexRange left, IndexRange right)
        {
            return (left.Start == right.Start) && (left.End == right.End);
        }
        
        /// <summary>
        /// SubRange to string representation.
        /// </summary>
        /// <returns>String representation.</returns>
        public override string ToString()
        {
            return start.ToString(CultureInfo.CurrentCulture) + " - " + end.ToString(CultureInfo.CurrentCulture);
        }


        /// <summary>
        /// Equals object.
        /// </summary>
        /// <param name="obj">Compare object.</param>
        /// <returns>True if objects equals.</returns>
        public override bool Equals(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) 
            {
                return false;
            }

            // The GetType check above ensures obj is a boxed IndexRange, so this unboxing cast
            // cannot fail.
            IndexRange t = (IndexRange)obj;
            return (this == t);
        }
        
        
        /// <summary>
        /// Get object hash code.
        /// </summary>
        /// <returns>Hash code.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }


        /// <summary>
        /// Returns a new range and leaves this one unchanged: (2, 5).Shift(3) is (5, 8).
        /// </summary>
        public IndexRange Shift(int value)
        {
            return new IndexRange(Start + value, End + value);
        }

    }
}
