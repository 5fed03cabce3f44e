/*
 * A property-grid wrapper for two-dimensional channel objects. It adds an editable, trimmed and
 * non-empty-validated Name and a read-only SampleCount entry to the channel entries it inherits.
 * The nested builder reports Channel2D as its instance type and wraps a given instance in a new
 * Canal2DPropertiesWrapper.
 */
using System;
using TALBERO.Data;
using TALBERO.WPF;
using TALBERO.WPF.Bindings;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.WPF
{
    [Name(typeof(DataResources), "Canal2D")]
    class Canal2DPropertiesWrapper : CanalPropertiesWrapper
    {
        internal Canal2DPropertiesWrapper(object instance)
            : base(instance)
        {
        }
         
        protected override void OnPropertyChanged(string propertyName)
        {
            GetTypedInstance<Channel>();

            base.OnPropertyChanged(propertyName);
        }


        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "CanalName")]
        [Name(typeof(DataResources), "Name")]
        [Validator(typeof(EmptyStringValidationRule))]
        [Converter(typeof(StringTrimConverter))]
        public string Name
        {
            // GetTypedInstance casts with "as", so if the wrapped object is not a Channel it
            // returns null and both accessors throw NullReferenceException.
            get { return GetTypedInstance<Channel>().Name; }
            set { this.GetTypedInstance<Channel>().Name = value; }
        }

        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "SampleCount")]
        [Wrapper]
        public int SampleCount
        {
            // Calling this getter directly always throws NotSupportedException; the entry's name
            // and category come only from the attributes.
            get { throw new NotSupportedException(); }
        }

        private class Canal2DPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            public override ObjectPropertyWrapper Build(object instance)
            {
                return new Canal2DPropertiesWrapper(instance);
            }

            public override Type InstanceType
            {
                // CreateWrapper looks builders up by the instance's exact runtime type, so a
                // subclass of Channel2D does not match this entry.
                get { return typeof(Channel2D); }
            }

        }
    }
}
