/*
 * Backs each data collection with a list created on demand. Count reads 0 while the list is null,
 * and setting it truncates or pads with default values. Add creates the list if needed, then calls
 * the ElementAdded hook. CopyData fills a new instance of the runtime type item by item by
 * assignment.
 */
using System.Collections.Generic;
using NRTE;
using System.ComponentModel;

namespace FEM.Core
{
	/// <summary>
	/// Template data class
	/// </summary>
	/// <typeparam name="T">Data type</typeparam>
	public abstract class TemplateData<T> : BaseData
	{
		protected List<T> data;

		/// <summary>
		/// Number of data.
		/// </summary>
		[ReadOnly(true)]
		public int Count 
		{
			get
			{
				if (data == null) return 0;
				return data.Count;
			}
			set 
			{
				int oc = Count;
				int nc = value;
				if (oc == nc) return;
				// With a null list oc is 0, so this builds nc default items; setting 0 already
				// returned above and leaves the list null.
				if (data == null)
				{
					data = new List<T>(new T[nc]);
					return;
				}
				// For example, going from 5 to 3 keeps items 0 to 2, and going from 3 to 5 appends
				// two defaults.
				if (nc < oc)
				{
					data = new List<T>(data.GetRange(0, nc));
				}
				else
				{
					data.AddRange(new T[nc - oc]);
				}
			}
		}

		public T this[int index]
		{
			get { return data[index]; }
			set { data[index] = value; }
		}

		[Browsable(false)]
		public List<T> Data { get { return data; } }

		#region Root-like functions.

		/// <summary>
		/// Event fired after adding an element to collection.
		/// </summary>
		/// <param name="item">Element added.</param>
		protected virtual void ElementAdded(T item) 
		{ 
		}

		public virtual void Add(T item) 
		{
			if (data == null)
			{
				data = new List<T>();
			}
			data.Add(item);
			ElementAdded(item);
		}

		#endregion

		public override BaseData CopyData()
		{
			TemplateData<T> rdata = (TemplateData<T>)ClassFinder.InstantiateClass(this.GetType());
			int count = Count;
			rdata.Count = count;
			for (int i = 0; i < count; i++)
			{
				rdata[i] = data[i];
			}
			return rdata;
		}

		public TemplateData() { }
	}
}
