/*
 * Passes the LoadResources resource manager to ResourceEnumConverter for the given enum type.
 */
using TALBERO.Base;

namespace TALBERO.RW
{
    class RWEnumConverter : ResourceEnumConverter
    {
        public RWEnumConverter(System.Type type)
            : base(type, LoadResources.ResourceManager)
        { }
    }
}
