/*
 * Groups angle units under LinearUnit and adds no members of its own.
 */
using TALBERO.Base;

namespace TALBERO.Base.Units
{
    public abstract class Angle : LinearUnit
    {
    }
}
