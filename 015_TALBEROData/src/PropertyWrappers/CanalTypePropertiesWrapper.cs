/*
 * Abstract base for property-grid wrappers of channel kinds. It only passes the wrapped instance
 * on to ObjectPropertyWrapper.
 */
using System.Diagnostics.CodeAnalysis;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.Data.PropertyWrappers
{
    /// <summary>
    /// Обертка типа канала
    /// </summary>
    public abstract class CanalTypePropertiesWrapper : ObjectPropertyWrapper
    {
        #region Construction

        protected CanalTypePropertiesWrapper(object instance) :
            base(instance)
        {
        }

        #endregion
    }
}
