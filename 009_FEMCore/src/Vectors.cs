using System;
using Mathematics.LA;

namespace FEM.Core
{
	/// <summary>
	/// Vector data.
	/// </summary>
	public class Vectors : TemplateData<Vector3D>
	{
		/// <summary>
		/// Gets string representation of the instance.
		/// </summary>
		/// <returns>String representation.</returns>
		public override string ToString()
		{
			// A list of 3D vectors used for nodes and normals.
			string s = string.Format("Vectors, Count={0:D}", Count);
			return s;
		}
	}
}
