using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Data assembly object.
	/// </summary>
	/// <typeparam name="AT">Assembly data type.</typeparam>
	/// <typeparam name="T">Item type.</typeparam>
	public abstract class DataAssembly<AT, T> : TemplateData<AT> where AT : TemplateData<T>
	{
		/// <summary>
		/// A list of data sets that each hold items of type T.
		/// </summary>
		protected DataAssembly() : base() { }
	}
}
