/*
 * Holds element sets that share one node list and one normal list. Setting either assembly
 * property pushes that same reference into every element set held at that moment. CopyData copies
 * each element set and both lists, then assigns the lists so the copied sets point at them.
 */
using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Implementation of the element assembly.
	/// </summary>
	public class ElementAssembly<T> : TemplateData<T> where T : BaseElements
	{
		protected Vectors nodes;
		protected Vectors normals;

		public Vectors AssemblyNodes
		{
			get { return nodes; }
			set
			{
				// Only a different reference runs the loop, which overwrites each held element's
				// Nodes with this shared list.
				if (nodes != value)
				{
					nodes = value;
					int count = Count;
					for (int i = 0; i < count; i++)
					{
						T e = this[i];
						e.Nodes = nodes;
					}
				}
			}
		}

		public Vectors AssemblyNormals
		{
			get { return normals; }
			set
			{
				if (normals != value)
				{
					normals = value;
					int count = Count;
					for (int i = 0; i < count; i++)
					{
						T e = this[i];
						e.Normals = normals;
					}
				}
			}
		}

		public ElementAssembly() : base() { }

		public ElementAssembly(Vectors ndata, Vectors nldata) : this()
		{
			nodes = ndata;
			normals = nldata;
		}

		public override string ToString()
		{
			string s = string.Format("Element Assembly, Count={0:D}", Count);
			return s;
		}

		public override BaseData CopyData()
		{
			ElementAssembly<T> rdata = (ElementAssembly<T>)ClassFinder.InstantiateClass(this.GetType());
			int count = Count;
			rdata.Count = count;
			for (int i = 0; i < count; i++)
			{
				rdata[i] = (T)data[i].CopyData();
			}
			// Done after the element loop so the setters pass the copied lists on to each copied
			// element set.
			rdata.AssemblyNodes = (Vectors)AssemblyNodes.CopyData();
			rdata.AssemblyNormals = (Vectors)AssemblyNormals.CopyData();
			return rdata;
		}

		/// <summary>
		/// Sums index rows over all sets; for example, sets with 10 triangles and 4 quads give 14.
		/// </summary>
		public int TotalElementCount() 
		{
			int result = 0;
			int count = Count;
			for (int i = 0; i < count; i++)
			{
				result += this[i].Elements.Count;
			}
			return result;
		}
	}

	/// <summary>
	/// Basic implementation of the element assembly.
	/// </summary>
	public class BaseElementAssembly : ElementAssembly<BaseElements>
	{
		public BaseElementAssembly() : base() { }

		public BaseElementAssembly(Vectors ndata, Vectors nldata) : base(ndata, nldata) { }
	}

}
