using System;
using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Base class for all data types.
	/// </summary>
	public abstract class BaseData
	{
		protected string name;

		/// <summary>
		/// Creates a deep copy of the data.
		/// </summary>
		/// <returns>Deep copy of the data.</returns>
		public abstract BaseData CopyData();

		/// <summary>
		/// Name of the data.
		/// </summary>
		public string Name
		{
			get { return name; }
			set
			{
				if (name != value)
				{
					name = value;
				}
			}
		}

		/// <summary>
		/// Parameterless constructor is kept so CopyData can instantiate subclasses by type through
		/// ClassFinder.
		/// </summary>
		public BaseData() { }

		public override String ToString()
		{
			string s = string.Empty;
			// Falls back to the type name when Name is null, empty or whitespace only.
			if (!string.IsNullOrWhiteSpace(Name))
			{
				s = Name;
			}
			else
			{
				s = base.ToString();
			}
			return s;
		}
	}
}
