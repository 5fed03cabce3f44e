using System;
using System.Globalization;

namespace TALBERO.Base
{
	/// <summary>
	/// Represents the index range of two interposed elements.
	/// </summary>
	public struct IndexRange
	{
		/// <summary>
		/// The range with zero <see cref="Start"/> and <see cref="End"/>.
		/// </summary>
		public static readonly IndexRange Empty = new IndexRange(0, 0);

		/// <summary>
		/// Start index.
		/// </summary>
		private int start;

		/// <summary>
		/// End index.
		/// </summary>
		private int end;

		/// <summary>
		/// Initializes a new instance of the <see cref="IndexRange" /> structure.
		/// </summary>
		/// <param name="start">
		/// Start index.
		/// </param>
		/// <param name="end">
		/// The end index.
		/// </param>
		public IndexRange(int start, int end)
		{
			this.start = start;
			this.end = end;
		}

		/// <summary>
		/// Gets or sets the start index.
		/// </summary>
		public int Start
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
		/// Gets or sets the end index.
		/// </summary>
		public int End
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
		/// Gets middle index.
		/// </summary>
		public int Middle
		{
			get
			{
				// Integer division rounds the midpoint toward zero.
				return (this.Start + this.End) / 2;
			}
		}

		/// <summary>
		/// Determines whether the <see cref="IndexRange"/> is intersected with other <see cref="IndexRange"/>
		/// </summary>
		/// <param name="range">
		/// The <see cref="IndexRange"/> to check of intersecting.
		/// </param>
		/// <param name="intersectRange">
		/// The instersection range.
		/// </param>
		/// <returns>
		/// <c>true</c> if the <see cref="IndexRange"/> are intersected; otherwise, <c>false</c>.
		/// </returns>
		public bool Intersect(IndexRange range, out IndexRange intersectRange)
		{
			intersectRange = new IndexRange();
			// Ranges that are not normalized never intersect. The out value is then the default
			// range from 0 to 0.
			if (!this.IsNormalize || !range.IsNormalize)
			{
				return false;
			}

			// The intersection runs from the larger start to the smaller end. It is valid only
			// when the start is not past the end.
			intersectRange.Start = Start < range.Start ? range.Start : Start;
			intersectRange.End = End < range.End ? End : range.End;
			return intersectRange.IsNormalize;
		}

		/// <summary>
		/// Gets or sets indexes count.
		/// </summary>
		public int Count
		{
			get
			{
				// Ends are inclusive, so the range 2 to 5 gives a count of 4. Abs also covers
				// reversed ranges.
				return Math.Abs(this.End - this.Start) + 1;
			}

			set
			{
				// Sets End relative to Start, which assumes the range is normalized.
				this.End = this.Start + (value - 1);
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
				int temp = this.Start;
				this.Start = this.End;
				this.End = temp;
			}
		}

		/// <summary>
		/// Checks whether a range includes another range.
		/// </summary>
		/// <param name="range">
		/// IndexRange to be checked.
		/// </param>
		/// <returns>
		/// <c>true</c> when given value is inside, otherwise <c>false</c>.
		/// </returns>
		public bool Include(IndexRange range)
		{
			if (!range.IsNormalize)
			{
				return false;
			}

			// A range that is not normalized is never included, even when its ends are.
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
		public bool Include(int value)
		{
			// Both bounds are inclusive. A range that is not normalized includes nothing.
			return (this.Start <= value) && (value <= this.End);
		}

		/// <summary>
		/// Determines whether specified IndexRanges are not equal.
		/// </summary>
		/// <param name="left">
		/// The first IndexRange.
		/// </param>
		/// <param name="right">
		/// The second IndexRange.
		/// </param>
		/// <returns>
		/// <c>true</c> when the left IndexRange don't equal to the right, otherwise <c>false</c>.
		/// </returns>
		public static bool operator !=(IndexRange left, IndexRange right)
		{
			return left.Start != right.Start || left.End != right.End;
		}

		/// <summary>
		/// Determines whether specified IndexRanges are equal.
		/// </summary>
		/// <param name="left">
		/// The first IndexRange.
		/// </param>
		/// <param name="right">
		/// The second IndexRange.
		/// </param>
		/// <returns>
		/// <c>true</c> when the left IndexRange equals to the right, otherwise <c>false</c>.
		/// </returns>
		public static bool operator ==(IndexRange left, IndexRange right)
		{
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

			IndexRange range = (IndexRange)obj;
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
			// Uses the default hash of the value type. Equal ranges give equal hashes.
			return base.GetHashCode();
		}

		/// <summary>
		/// Shifts the range by the given value.
		/// </summary>
		/// <param name="value">The given value.</param>
		/// <returns>The shifted range value.</returns>
		public IndexRange Shift(int value)
		{
			return new IndexRange(this.Start + value, this.End + value);
		}
	}
}
