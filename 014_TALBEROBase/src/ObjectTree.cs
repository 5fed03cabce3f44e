using System.Collections.ObjectModel;

namespace TALBERO.Base
{
    namespace Structures
    {
   		/// <summary>
		/// Class for hierarchical structure
		/// </summary>
        public class ObjectTree
        {
            public ObjectTree(object data)
            {
                Data = data;
            }

            /// <summary>
            /// Assigned data
            /// </summary>
            public object Data { get; set; }

            /// <summary>
            /// Created once per node. The property has no setter, so the collection can be changed
            /// but not replaced.
            /// </summary>
            private Collection<ObjectTree> childs = new Collection<ObjectTree>();

            /// <summary>
            /// Collection of childs
            /// </summary>
			public Collection<ObjectTree> Childs
			{
				get { return childs; }
			}
        }
    }
}
