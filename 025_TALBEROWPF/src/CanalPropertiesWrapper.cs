/*
 * The base property-grid wrapper for channel objects. It declares the common entries: description,
 * units, depth count, data count, depth interval and depth step. Each entry carries a
 * resource-localized name and category and the Wrapper attribute, and every accessor throws
 * NotSupportedException when called directly. Read-only status is decided by the base rule, and
 * the change hook is left empty, so notifications forwarded from the instance stop here unless a
 * subclass overrides the hook.
 */
using System;
using System.ComponentModel;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.WPF;
using TALBERO.WPF.Bindings;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.WPF
{
    [Name(typeof(DataResources), "Canal")]
    class CanalPropertiesWrapper : ObjectPropertyWrapper
    {
        internal CanalPropertiesWrapper(object instance) : base(instance)
        {
        }


        [Name(typeof(DataResources), "Description")]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        public string Description
        {
            // Both accessors throw, so a direct read or write never reaches the instance through
            // this wrapper.
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "Units")]
        [Wrapper]
        [Converter(typeof(StringTrimConverter))]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        public string Units
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "DepthCount")]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        public int DepthCount
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// The member is named Size, but the grid label comes from the "DataCount" resource key.
        /// </summary>
        [Name(typeof(DataResources), "DataCount")]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        public int Size
        {
            get { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "DepthInterval")]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Converter(typeof(DepthIntervalConverter))]
        public DepthInterval DepthInterval
        {
            get { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "DepthStep")]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [DepthPropertyConverter("M", "F3")]
        public Depth Step
        {
            get { throw new NotSupportedException(); }
        }
        
        /// <summary>
        /// Returns the base answer unchanged, which is the descriptor's own IsReadOnly.
        /// </summary>
        public override bool IsReadOnlyProperty(PropertyDescriptor property)
        {
            return base.IsReadOnlyProperty(property);
        }
        
        /// <summary>
        /// Change notifications from the instance arrive here through the base class and are
        /// dropped. Canal2DPropertiesWrapper calls this after its own work.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
        }
    }
}
