/*
 * Presents a WaveSignal in the property grid through two wrapped properties, Delay and Sample,
 * whose attributes supply names, descriptions and validation. A nested builder maps the WaveSignal
 * type to this wrapper.
 */
using System;
using TALBERO.Base;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.Validators;

namespace TALBERO.Data.PropertyWrappers
{
    [NameAttribute(typeof(DataResources), "WaveSignal")]
    public class WaveSignalPropertiesWrapper : CanalTypePropertiesWrapper
    {
        internal WaveSignalPropertiesWrapper(object instance)
            : base(instance)
        {
        }

        public WaveSignalPropertiesWrapper()
            : base(new WaveSignal())
        {
        }

        [Wrapper]
        [Name(typeof(DataResources), "Delay")]
        [DescriptionProperty(typeof(DataResources), "WaveSignalDelayDescription")]
        public double Delay
        {
            // Both accessors throw NotSupportedException, so any direct read or write on the
            // wrapper fails; the property exists to carry its attributes.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Sample, unlike Delay, is checked by a positive-value validator.
        /// </summary>
        [Validator(typeof(PositiveValueValidator))]
        [DescriptionProperty(typeof(DataResources), "WaveSignalSampleDescription")]
        [Wrapper]
        [Name(typeof(DataResources), "Sample")]
        public double Sample
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }


        /// <summary>
        /// Build goes through the internal constructor to wrap the given instance; the
        /// parameterless constructor instead wraps a new WaveSignal.
        /// </summary>
        private class WaveSignalPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            public override ObjectPropertyWrapper Build(object instance)
            {
                return new WaveSignalPropertiesWrapper(instance);
            }

            public override Type InstanceType
            {
                get { return typeof(WaveSignal); }
            }
        }
    }
}
