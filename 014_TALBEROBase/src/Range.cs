using System;
using System.Globalization;

namespace TALBERO.Base
{
	/// <summary>
	/// Represents the range of the two values.
	/// </summary>
	public struct Range
	{
		/// <summary>
		/// Start value.
		/// </summary>
		private double start;

		/// <summary>
		/// End value.
		/// </summary>
		private double end;

		/// <summary>
		/// Initializes a new instance of the <see cref="Range" /> structure.
		/// </summary>
		/// <param name="start">
		/// Start value.
		/// </param>
		/// <param name="end">
		/// The end value.
		/// </param>
		public Range(double start, double end)
		{
			this.start = start;
			this.end = end;
		}

		/// <summary>
		/// Gets or sets the start value.
		/// </summary>
		public double Start
		{
			get
			{
				return this.start;
			}

			set
			{
				this.start = value;
			}
		}

		/// <summary>
		/// Gets or sets the end value.
		/// </summary>
		public double End
		{
			get
			{
				return this.end;
			}

			set
			{
				this.end = value;
			}
		}

		/// <summary>
		/// Gets middle value.
		/// </summary>
		public double Middle
		{
			get
			{
				return (this.Start + this.End) / 2;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="Range"/> is intersected with other <see cref="Range"/>.
		/// </summary>
		/// <param name="range">
		/// The <see cref="Range"/> to check of intersecting.
		/// </param>
		/// <param name="intersectRange">The instersection range.</param>
		/// <returns> <c>true</c> if the <see cref="Range"/> are intersected; otherwise, <c>false</c>. </returns>
		public bool Intersect(Range range, out Range intersectRange)
		{
			// Ranges that are not normalized never intersect. The out value is then the default
			// range from 0 to 0.
			intersectRange = new Range();
			if (!this.IsNormalize || !range.IsNormalize)
			{
				return false;
			}

			// The intersection runs from the larger start to the smaller end. Ranges that only
			// touch intersect with zero length.
			intersectRange.Start = Start < range.Start ? range.Start : Start;
			intersectRange.End = End < range.End ? End : range.End;
			return intersectRange.IsNormalize;
		}

		/// <summary>
		/// Gets or sets range length.
		/// </summary>
		public double Length
		{
			get
			{
				// Signed length, which is negative for a range that is not normalized. Unlike
				// IndexRange.Count, no 1 is added.
				return this.End - this.Start;
			}

			set
			{
				this.End = this.Start + value;
			}
		}

		/// <summary>
		/// Gets flag, which indicates whether <see cref="Start"/> is less than <see cref="End"/> value.
		/// </summary>
		public bool IsNormalize
		{
			get
			{
				return this.Start <= this.End;
			}
		}

		/// <summary>
		/// Normalizes range.
		/// </summary>
		public void Normalize()
		{
			if (this.IsNormalize == false)
			{
				double temp = this.Start;
				this.Start = this.End;
				this.End = temp;
			}
		}

		/// <summary>
		/// Checks whether a range includes another range.
		/// </summary>
		/// <param name="range">
		/// Range to be checked.
		/// </param>
		/// <returns>
		/// <c>true</c> when given value is inside, otherwise <c>false</c>.
		/// </returns>
		public bool Include(Range range)
		{
			if (!range.IsNormalize)
			{
				return false;
			}

			return this.Include(range.Start) && this.Include(range.End);
		}

		/// <summary>
		/// Checks whether a range includes a value.
		/// </summary>
		/// <param name="value">
		/// Value to be checked.
		/// </param>
		/// <returns>
		/// <c>true</c> when given value is inside, otherwise <c>false</c>.
		/// </returns>
		public bool Include(double value)
		{
			// Both bounds are inclusive. A NaN bound makes every check false.
			return (this.Start <= value) && (value <= this.End);
		}

		/// <summary>
		/// Determines whether specified ranges are not equal.
		/// </summary>
		/// <param name="left">
		/// The first Range.
		/// </param>
		/// <param name="right">
		/// The second Range.
		/// </param>
		/// <returns>
		/// <c>true</c> when the left range don't equal to the right, otherwise <c>false</c>.
		/// </returns>
		public static bool operator !=(Range left, Range right)
		{
			return left.Start != right.Start || left.End != right.End;
		}

		/// <summary>
		/// Determines whether specified ranges are equal.
		/// </summary>
		/// <param name="left">
		/// The first Range.
		/// </param>
		/// <param name="right">
		/// The second Range.
		/// </param>
		/// <returns>
		/// <c>true</c> when the left range equals to the right, otherwise <c>false</c>.
		/// </returns>
		public static bool operator ==(Range left, Range right)
		{
			// Exact floating-point equality with no tolerance. A range with a NaN bound is never
			// equal to itself.
			return left.Start == right.Start && left.End == right.End;
		}

		/// <summary>
		/// Converts this object to string representation.
		/// </summary>
		/// <returns>
		/// String representation.
		/// </returns>
		public override string ToString()
		{
			return this.start.ToString(CultureInfo.CurrentCulture) + " - " + this.end.ToString(CultureInfo.CurrentCulture);
		}

		/// <summary>
		/// Determines whether the specified <see cref="object"/> is equal to the current instance.
		/// </summary>
		/// <param name="obj">
		/// The <see cref="object"/> to compare with the current instance.
		/// </param>
		/// <returns>
		/// <c>true</c> if the instances are hooked up; otherwise, <c>false</c>.
		/// </returns>
		public override bool Equals(object obj)
		{
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}

			Range range = (Range)obj;
			return this == range;
		}

		/// <summary>
		/// Serves as a hash function for a particular type.
		/// </summary>
		/// <returns>
		/// A hash code for the current <see cref="object"/>.
		/// </returns>
		public override int GetHashCode()
		{
			return base.GetHashCode();
		}
	}
}
