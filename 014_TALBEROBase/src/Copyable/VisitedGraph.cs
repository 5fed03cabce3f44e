/*
 * Object-to-object dictionary in which a null key counts as present and reads back as null.
 */
using System.Collections.Generic;

namespace TALBERO.Base.Copyable {
    internal class VisitedGraph
        : Dictionary<object, object>
    {
        public bool ContainsKey(object key) {
            // The base dictionary throws on null keys, so null is answered here before reaching
            // it.
            if (key == null)
                return true;

            return base.ContainsKey(key);
        }

        public new object this[object key] {
            get {
                if (key == null)
                    return null;

                return base[key];
            }
        }
    }
}
