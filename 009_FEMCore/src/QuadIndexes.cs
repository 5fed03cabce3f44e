using System;

namespace FEM.Core
{
	/// <summary>
	/// Indexes for elements with quad shape.
	/// </summary>
	public class QuadIndexes : Indexes
	{
		/// <summary>
		/// Each quad element row holds exactly 4 node indexes.
		/// </summary>
		protected sealed override int GetVertexCount()
		{
			return 4;
		}

		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			string s = string.Format("Quads, Count={0:D} Vertex={1:D}", Count, VertexCount);
			return s;
		}
	}
}
