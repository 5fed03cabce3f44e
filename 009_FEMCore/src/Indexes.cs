using System;
using NRTE;
using Mathematics.LA;

namespace FEM.Core
{
	/// <summary>
	/// Represents topology of the elements.
	/// The int[] size depends on the element shape.
	/// </summary>
	public abstract class Indexes : TemplateData<int[]>
	{
		/// <summary>
		/// Each item is one element's vertex indexes; its length should equal VertexCount.
		/// </summary>
		protected Indexes() : base() { }

		/// <summary>
		/// Returns the number of vertex indexes for this shape.
		/// </summary>
		protected abstract int GetVertexCount();

		/// <summary>
		/// Number of vertex indexes for this shape.
		/// </summary>
		public int VertexCount 
		{ 
			get { return GetVertexCount(); } 
		}

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Indexes, Count={0:D} Vertex={1:D}", Count, VertexCount);
			return s;
		}

		/// <summary>
		/// Every row is deep-copied, so the copy never shares arrays with the source.
		/// </summary>
		public override BaseData CopyData()
		{
			Indexes rdata = (Indexes)ClassFinder.InstantiateClass(this.GetType());
			int count = Count;
			int vcount = VertexCount;
			rdata.Count = count;
			for (int i = 0; i < count; i++)
			{
				int[] it = new int[vcount];
				// Throws when a row is null or shorter than VertexCount; extra entries are
				// dropped.
				Array.Copy(data[i], it, vcount);
				rdata[i] = it;
			}
			return rdata;
		}
	}

	/// <summary>
	/// Indexes for elements with triangular shape.
	/// </summary>
	public class TriangleIndexes : Indexes
	{
		#region Implementation of the Elements.

		/// <summary>
		/// Each triangle element row holds exactly 3 node indexes.
		/// </summary>
		protected sealed override int GetVertexCount()
		{
			return 3;
		}

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Triangles, Count={0:D} Vertex={1:D}", Count, VertexCount);
			return s;
		}

		#endregion
	}
}
