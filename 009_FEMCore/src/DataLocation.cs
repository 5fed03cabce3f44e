using Mathematics.LA;
using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Location of the data measurement point.
	/// </summary>
	public struct DataLocation
	{
		/// <summary>
		/// Pairs a point in space with a time value.
		/// </summary>
		private Vector3D position;
		private double time;

		/// <summary>
		/// Positon in the space.
		/// </summary>
		public Vector3D Position
		{
			get { return position; }
			set { position = value; }
		}

		/// <summary>
		/// The thime step.
		/// </summary>
		public double Time
		{
			get { return time; }
			set { time = value; }
		}

		public DataLocation(Vector3D where, double when)
		{
			position = where;
			time = when;
		}
	}

	/// <summary>
	/// Represents a data value associated to given time and space.
	/// </summary>
	/// <typeparam name="T">Value provided.</typeparam>
	public abstract class DataValue<T>
	{
		/// <summary>
		/// Couples a value with where and when it was taken.
		/// </summary>
		protected T value;
		protected DataLocation location;

		public T Value
		{
			get { return value; }
			set { this.value = value; }
		}

		public DataLocation Location
		{
			get { return location; }
			set { location = value; }
		}

		public DataValue() { }

		/// <summary>
		/// The location is a struct, so the stored value is a copy of the argument.
		/// </summary>
		public DataValue(T v, DataLocation loc)
		{
			value = v;
			location = loc;
		}
	}
}
