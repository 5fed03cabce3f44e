using System;
using NRTE;
using Mathematics.LA;

namespace FEM.Core
{
	#region Exceptions.

	/// <summary>
	/// Exception exposes invalid limits specification.
	/// </summary>
	public class InvalidLimitException : BaseFEMException
	{
		/// <summary>
		/// Calls ToString on both bounds, so null bounds throw here instead.
		/// </summary>
		public InvalidLimitException(object min, object max) : 
			base(string.Format("Minimum '{0}' must be less or equal to Maximum '{1}'", min.ToString(), max.ToString())) { }
	}

	#endregion

	/// <summary>
	/// Base class for data limits for all different types of data.
	/// </summary>
	/// <typeparam name="T">Data type.</typeparam>
	public abstract class DataLimits<T>
	{
		protected T min;
		protected T max;
		/// <summary>
		/// Cached max minus min, refreshed only through AfterLimitChanged.
		/// </summary>
		protected T length;

		/// <summary>
		/// Checks whether the specified minimum and maximum are valid.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Maximum.</param>
		/// <returns>True if valid.</returns>
		protected abstract bool CheckLimits(T min, T max);

		protected abstract void AfterLimitChanged();

		/// <summary>
		/// Provides validation for limits.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Maximum.</param>
		protected void ValidateLimits(T min, T max)
		{
			if (!CheckLimits(min, max))
			{
				throw new InvalidLimitException(min, max);
			}
		}

		/// <summary>
		/// Includes the value into both min and max if not falls into this limit range.
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns>True if value falls out of range.</returns>
		public abstract bool Add(T value);

		/// <summary>
		/// Mimimum value supported by data.
		/// </summary>
		public T Minimum 
		{ 
			get { return min; }
			set
			{
				// Setting an equal value skips validation and the length refresh.
				if (!min.Equals(value))
				{
					// Validation runs before the assignment, so a rejected value leaves the limits
					// unchanged.
					ValidateLimits(value, max);
					min = value;
					AfterLimitChanged();
				}
			}
		}

		/// <summary>
		/// Maximum value supported by data.
		/// </summary>
		public T Maximum 
		{ 
			get { return max; }
			set
			{
				if (!max.Equals(value))
				{
					ValidateLimits(min, value);
					max = value;
					AfterLimitChanged();
				}
			}
		}

		/// <summary>
		/// Length of the interval (Maximum - Minimum).
		/// </summary>
		public T Length { get { return length; } }

		/// <summary>
		/// Subclass defaults fill min, max and length with NaN, meaning empty limits.
		/// </summary>
		public DataLimits() { }

		/// <summary>
		/// Creates limits.
		/// </summary>
		/// <param name="vmin">Minimum value.</param>
		/// <param name="vmax">Maximum value.</param>
		public DataLimits(T vmin, T vmax)
		{
			// Construction throws InvalidLimitException when min is greater than max.
			ValidateLimits(vmin, vmax);
			min = vmin;
			max = vmax;
			AfterLimitChanged();
		}

		/// <summary>
		/// Recalculates the limit length()
		/// </summary>
		public void Update()
		{
			AfterLimitChanged();
		}

		/// <summary>
		/// Checks if the value is within range, if not then modifies current range.
		/// </summary>
		/// <param name="value">Value</param>
		/// <returns>True if range was modified.</returns>
		public bool Include(T value) 
		{
			// Add changes min and max directly; the length is recomputed only when something
			// changed.
			bool result = Add(value);
			if (result) 
			{ 
				Update(); 
			}
			return result;
		}
	}

	/// <summary>
	/// Limits of scalar data.
	/// </summary>
	public class ScalarLimits : DataLimits<double>
	{
		#region Implementation of the DataLimits<double>.

		/// <summary>
		/// Recalculates the limits interval length when Min or Max
		/// are changed.
		/// </summary>
		protected override void AfterLimitChanged()
		{
			// With NaN limits the length stays NaN; for min 2 and max 5 it is 3.
			length = max - min;
		}

		/// <summary>
		/// Checks the limits.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Maximum.</param>
		/// <returns>True if limits are consistent.</returns>
		protected override bool CheckLimits(double min, double max)
		{
			// NaN marks an unset bound, so any pair containing one is accepted.
			if (Double.IsNaN(min) || Double.IsNaN(max)) return true;
			return min <= max;
		}

		/// <summary>
		/// Includes the value in [Min:Max].
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>True if the range was modified.</returns>
		public override bool Add(double value)
		{
			bool result = false;
			// An unset minimum takes the first value added; the same holds for the maximum.
			if (!Double.IsNaN(min)) 
			{
				// Comparisons with a NaN value are false, so NaN values never widen set bounds.
				if (value < min)
				{
					min = value;
					result = true;
				}
			}
			else
			{
				min = value;
				result = true;
			}
			if (!Double.IsNaN(max))
			{
				if (value > max)
				{
					max = value;
					result = true;
				}
			}
			else
			{
				max = value;
				result = true;
			}
			return result;
		}

		public override string ToString()
		{
			string s = string.Format("Min={0:E5} Max={1:E5}", Minimum, Maximum);
			return s;
		}
		#endregion

		public ScalarLimits() { min = Double.NaN; max = Double.NaN; length = Double.NaN; }

		public ScalarLimits(double vmin, double vmax) : base(vmin, vmax) { }
	}

	/// <summary>
	/// Limits used for the vector type data.
	/// </summary>
	public class VectorLimits : DataLimits<Vector3D>
	{
		#region Implementation of the DataLimits<Vector3D>.

		/// <summary>
		/// Recalculates the limits interval length when Min or Max
		/// are changed.
		/// </summary>
		protected override void AfterLimitChanged()
		{
			// Works per component, so each component of the length is that component's span.
			length = max - min;
		}

		/// <summary>
		/// Checks limits.
		/// </summary>
		/// <param name="min">Minimum.</param>
		/// <param name="max">Maximum.</param>
		/// <returns>True if limits are consistent.</returns>
		protected override bool CheckLimits(Vector3D min, Vector3D max)
		{
			// Each component is checked on its own; a NaN on either side skips that component.
			if (!double.IsNaN(min.X1) && !double.IsNaN(max.X1))
			{
				if (min.X1 > max.X1) return false;
			}
			if (!double.IsNaN(min.X2) && !double.IsNaN(max.X2))
			{
				if (min.X2 > max.X2) return false;
			}
			if (!double.IsNaN(min.X3) && !double.IsNaN(max.X3))
			{
				if (min.X3 > max.X3) return false;
			}
			return true;
		}

		/// <summary>
		/// Includes the value in [Min:Max].
		/// </summary>
		/// <param name="value">Value.</param>
		/// <returns>True if the range was modified.</returns>
		public override bool Add(Vector3D value)
		{
			bool result = false;
			// Indexing runs from 1 to 3, matching Vector3D component indexes.
			for (int i = 1; i <= 3; i++)
			{
				// Each component widens on its own, so min and max can be built from different
				// samples.
				if (!Double.IsNaN(min[i]))
				{
					if (value[i] < min[i])
					{
						min[i] = value[i];
						result = true;
					}
				}
				else
				{
					min[i] = value[i];
					result = true;
				}
				if (!Double.IsNaN(max[i]))
				{
					if (value[i] > max[i])
					{
						max[i] = value[i];
						result = true;
					}
				}
				else
				{
					max[i] = value[i];
					result = true;
				}
			}
			return result;
		}

		#endregion

		/// <summary>
		/// The all-NaN defaults make the first Add set every component.
		/// </summary>
		public VectorLimits() { min = Vector3D.NaN; max = Vector3D.NaN; length = Vector3D.NaN; }

		public VectorLimits(Vector3D vmin, Vector3D vmax): base(vmin, vmax) { }

		public override string ToString()
		{
			string s = string.Format("Min={0} Max={1}", Minimum.ToString(), Maximum.ToString());
			return s;
		}
	}

	/// <summary>
	/// Limits used for the tensor type data.
	/// </summary>
	public class TensorLimits : DataLimits<Tensor3D>
	{
		#region Implementation of the DataLimits<Tensor3D>.
		
		/// <summary>
		/// Same per-component length as the vector limits, over all nine entries.
		/// </summary>
		protected override void AfterLimitChanged()
		{
			length = max - min;
		}
		/// <summary>
		/// Each of the nine entries is compared on its own, with the same NaN skip.
		/// </summary>
		protected override bool CheckLimits(Tensor3D min, Tensor3D max)
		{
			if (!double.IsNaN(min.X11) && !double.IsNaN(max.X11))
			{
				if (min.X11 > max.X11) return false;
			}
			if (!double.IsNaN(min.X12) && !double.IsNaN(max.X12))
			{
				if (min.X12 > max.X12) return false;
			}
			if (!double.IsNaN(min.X13) && !double.IsNaN(max.X13))
			{
				if (min.X13 > max.X13) return false;
			}
			if (!double.IsNaN(min.X21) && !double.IsNaN(max.X21))
			{
				if (min.X21 > max.X21) return false;
			}
			if (!double.IsNaN(min.X22) && !double.IsNaN(max.X22))
			{
				if (min.X22 > max.X22) return false;
			}
			if (!double.IsNaN(min.X23) && !double.IsNaN(max.X23))
			{
				if (min.X23 > max.X23) return false;
			}
			if (!double.IsNaN(min.X31) && !double.IsNaN(max.X31))
			{
				if (min.X31 > max.X31) return false;
			}
			if (!double.IsNaN(min.X32) && !double.IsNaN(max.X32))
			{
				if (min.X32 > max.X32) return false;
			}
			if (!double.IsNaN(min.X33) && !double.IsNaN(max.X33))
			{
				if (min.X33 > max.X33) return false;
			}
			return true;
		}
		public override bool Add(Tensor3D value)
		{
			bool result = false;
			// Indexing runs from 1 to 3 in both dimensions.
			for (int i = 1; i <= 3; i++)
			{
				for (int j = 1; j <= 3; j++)
				{
					if (!Double.IsNaN(min[i, j]))
					{
						if (value[i, j] < min[i, j])
						{
							min[i, j] = value[i, j];
							result = true;
						}
					}
					else
					{
						min[i, j] = value[i, j];
						result = true;
					}
					if (!Double.IsNaN(max[i, j]))
					{
						if (value[i, j] > max[i, j])
						{
							max[i, j] = value[i, j];
							result = true;
						}
					}
					else
					{
						max[i, j] = value[i, j];
						result = true;
					}
				}
			}
			return result;
		}

		#endregion

		/// <summary>
		/// All-NaN defaults make the first Add set every entry.
		/// </summary>
		public TensorLimits() { min = Tensor3D.NaN; max = Tensor3D.NaN; length = Tensor3D.NaN; }
		public TensorLimits(Tensor3D vmin, Tensor3D vmax) : base(vmin, vmax) { }
		public override string ToString()
		{
			string s = string.Format("Min={0} Max={1}", Minimum.ToString(), Maximum.ToString());
			return s;
		}
	}
}
