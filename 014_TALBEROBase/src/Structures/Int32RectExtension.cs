using System;
using System.Collections.Generic;
using System.Windows;

namespace TALBERO.Base.Structures
{
    /// <summary>
    /// Extension for integer <see cref="System.Windows.Int32Rect"/>
    /// </summary>
    public static class Int32RectExtension
    {
        /// <summary>
        /// Returns a value that indicates whether the sourceRect rectangle contains the specified rectangle.
        /// </summary>
        /// <param name="sourceRect">Source rect</param>
        /// <param name="rect">The rectangle to test</param>
        /// <returns>True if the sourceRect rectangle contains the specified rectangle; otherwise, false.</returns>
        public static bool Contains(this Int32Rect sourceRect, Int32Rect rect)
        {
            // Edges may coincide; an empty rect inside the source counts as contained.
            return
                sourceRect.X <= rect.X &&
                sourceRect.Y <= rect.Y &&
                (rect.X + rect.Width) <= (sourceRect.X + sourceRect.Width) &&
                (rect.Y + rect.Height) <= (sourceRect.Y + sourceRect.Height);
        }

        /// <summary>
        /// Offset rectangle on the appointed distance.
        /// </summary>
        /// <param name="source">Source rectangle</param>
        /// <param name="x">Х-offset</param>
        /// <param name="y">Y-offset</param>
        /// <returns>New rectangle</returns>
        public static Int32Rect Offset(this Int32Rect source, int x, int y)
        {
            return new Int32Rect(source.X + x, source.Y + y, source.Width, source.Height);
        }

        /// <summary>
        /// Forms a rectangle that represents the intersection this rectangle with the specified rectangle.
        /// </summary>
        /// <param name="source">Source rectangle</param>
        /// <param name="rect">The rectangle to intersect</param>
        /// <returns>The result intersection rectangle or Empty if rectangles have no inetersection.</returns>
        public static Int32Rect Intersect(this Int32Rect source, Int32Rect rect)
        {
            Int32Rect result = new Int32Rect();

            // Uses the WPF Rect intersection; touching edges give a zero-size result, which
            // IsEmpty below treats as empty.
            Rect s = new Rect(source.X, source.Y, source.Width, source.Height);
            Rect r = new Rect(rect.X, rect.Y, rect.Width, rect.Height);

            s.Intersect(r);

            if (!s.IsEmpty)
            {
                // Coordinates are integers already, so the casts lose nothing.
                result.X = (int)s.X;
                result.Y = (int)s.Y;
                result.Width = (int)s.Width;
                result.Height = (int)s.Height;
            }

            return result;
        }

        /// <summary>
        /// Determines whether this rectangle is empty or not
        /// </summary>
        /// <param name="rect">Source rect</param>
        /// <returns>True, if rectangle is empty;otherwise - false.</returns>
        public static bool IsEmpty(this Int32Rect rect)
        {
            // Only zero width or height counts as empty, not the position.
            return rect.Width == 0 || rect.Height == 0;
        }

        /// <summary>
        /// Returns remains of rectangles after subtraction.
        /// </summary>
        /// <param name="source">Source rectangle</param>
        /// <param name="rect">Rectangle to subtract</param>
        /// <returns>Remains</returns>
        public static IEnumerable<Int32Rect> Subtract(this Int32Rect source, Int32Rect rect)
        {
            List<Int32Rect> retVal = new List<Int32Rect>();
            Int32Rect intersect = source.Intersect(rect);

            // No overlap leaves the source whole.
            if (intersect.IsEmpty())
            {
                retVal.Add(source);
                return retVal;
            }

            // Source rect contains rect
            if (intersect.Equals(source))
            {
                return retVal;
            }

            // Part above the intersection
            if (intersect.Y > source.Y)
            {
                retVal.Add(new Int32Rect(
                                source.X,
                                source.Y,
                                source.Width,
                                intersect.Y - source.Y));
            }

            // Part to the left of the intersection
            if (intersect.X > source.X)
            {
                retVal.Add(new Int32Rect(source.X, intersect.Y, intersect.X - source.X, intersect.Height));
            }

            if ((source.Width + source.X) > (intersect.X + intersect.Width))
            {
                retVal.Add(new Int32Rect(
                                intersect.X + intersect.Width,
                                intersect.Y,
                                source.X + source.Width - intersect.X - intersect.Width,
                                intersect.Height));
            }

            if ((source.Height + source.Y) > (intersect.Y + intersect.Height))
            {
                retVal.Add(new Int32Rect(
                                source.X,
                                intersect.Y + intersect.Height,
                                source.Width,
                                source.Y + source.Height - intersect.Y - intersect.Height));
            }

            return retVal;
        }
    }
}
