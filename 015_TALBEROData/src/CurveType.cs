/*
 * Abstract base for curve channel types; it adds no members.
 */
using TALBERO.Base;

namespace TALBERO.Data
{    
    public abstract class CurveType : ChannelType
    {
        protected CurveType()
        {
        }
    }
}
