/*
 * A property-grid wrapper for curves. It adds an editable, trimmed and non-empty-validated Name
 * entry to the inherited channel entries.
 */
using System;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.WPF;
using TALBERO.WPF.Bindings;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.WPF
{
    [Name(typeof(DataResources), "Canal")]
    class CurvePropertiesWrapper : CanalPropertiesWrapper
    {
        internal CurvePropertiesWrapper(object instance)
            : base(instance)
        {
        }

        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "CanalName")]
        [Name(typeof(DataResources), "Name")]
        [Validator(typeof(EmptyStringValidationRule))]
        [Converter(typeof(StringTrimConverter))]
        public string Name
        {
            // Reads through a Channel cast; if the wrapped object is not a Channel, the cast
            // yields null and the access throws NullReferenceException.
            get { return GetTypedInstance<Channel>().Name; }
            set { this.GetTypedInstance<Channel>().Name = value; }
        }

    }
}
