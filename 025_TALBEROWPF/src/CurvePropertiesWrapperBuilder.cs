/*
 * A builder that maps instances whose exact type is Curve to a new CurvePropertiesWrapper.
 */
using System;
using TALBERO.Data;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.WPF
{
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
