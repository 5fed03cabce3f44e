using NRTE;
using Mathematics.LA;

namespace FEM.Core
{
	/// <summary>
	/// Base class for all elements.
	/// </summary>
	public abstract class BaseElements : BaseData
	{
		/// <summary>
		/// Nodes and normals are shared with the assembly and are not owned by this set.
		/// </summary>
		protected Vectors nodes;
		protected Vectors normals;
		protected Indexes elements;

		/// <summary>
		/// Stores the shared nodes on which elements are based.
		/// </summary>
		public Vectors Nodes
		{
			get { return nodes; }
			set { nodes = value; }
		}

		/// <summary>
		/// Stores the shared normals on which elements nodes are based.
		/// </summary>
		public Vectors Normals
		{
			get { return normals; }
			set { normals = value; }
		}

		/// <summary>
		/// Indexes.
		/// </summary>
		public Indexes Elements
		{
			get { return elements; }
			protected set { elements = value; }
		}

		/// <summary>
		/// Called from the base constructor before subclass constructors run, so overrides must not
		/// use subclass fields.
		/// </summary>
		protected abstract void CreateElementData();

		public BaseElements()
		{
			// Makes sure every element set starts with a non-null, empty index list.
			CreateElementData();
		}

		public BaseElements(Vectors ndata) : this()
		{
			nodes = ndata;
		}

		public override BaseData CopyData()
		{
			// Only the indexes are deep-copied; nodes and normals stay shared with the source.
			BaseElements rdata = (BaseElements)ClassFinder.InstantiateClass(this.GetType());
			rdata.Elements = (Indexes)Elements.CopyData();
			rdata.Nodes = Nodes;
			rdata.Normals = Normals;
			return rdata;
		}
	}
}
