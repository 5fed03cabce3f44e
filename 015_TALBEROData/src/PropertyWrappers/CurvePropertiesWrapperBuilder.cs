/*
 * Registers CurvePropertiesWrapper as the property-grid wrapper built for Curve instances.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using TALBERO.WPF.PropertyGrid;

    class CurvePropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
    {
        public override ObjectPropertyWrapper Build(object instance)
        {
            return new CurvePropertiesWrapper(instance);
        }

        public override Type InstanceType
        {
            get { return typeof(Curve); }
        }
    }
}
