/*
 * Pairs a wrapped instance type with a factory for its property-grid wrapper.
 */
using System;

namespace TALBERO.WPF.PropertyGrid
{
    public abstract class ObjectPropertyWrapperBuilder
    {
        public abstract ObjectPropertyWrapper Build(object instance);

        public abstract Type InstanceType { get; }
    }
}
