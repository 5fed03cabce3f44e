using System;
using NRTE;

namespace FEM.Core
{
	/// <summary>
	/// Exposes the set of the results and their association to specific set of elements.
	/// </summary>
	/// <typeparam name="T">Type of the element result.</typeparam>
	public class ResultAssembly<T> : TemplateData<T> where T : ElementResult
	{
		protected ElementAssembly<BaseElements> elements;

		/// <summary>
		/// Every added result is tied to this assembly's elements as it stands at add time.
		/// </summary>
		protected override void ElementAdded(T item)
		{
			item.Elements = elements;
		}

		public ElementAssembly<BaseElements> Elements
		{
			get { return elements; }
			// Changing this later does not retarget results that were already added.
			set { elements = value; }
		}

		public ResultAssembly() : base() { }

		public ResultAssembly(ElementAssembly<BaseElements> edata) : this()
		{
			elements = edata;
		}
	}

	/// <summary>
	/// Basic result assembly.
	/// </summary>
	public class BaseResultAssembly : ResultAssembly<ElementResult>
	{
		public BaseResultAssembly() : base() { }

		public BaseResultAssembly(BaseElementAssembly edata) : base(edata) { }
	}

}
