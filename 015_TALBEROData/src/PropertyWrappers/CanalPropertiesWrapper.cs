/*
 * Base property-grid wrapper for channels. It declares the shared description, units, counts,
 * depth interval and depth step entries, with their names, categories and converters given by
 * attributes. Each accessor throws NotSupportedException if invoked directly, so the attributes
 * are the only content these properties supply. Subclasses for curves and 2D channels add an
 * editable Name.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using System.ComponentModel;
    using TALBERO.Base;
    using TALBERO.WPF.Bindings;
    using TALBERO.WPF.PropertyGrid;

    [Name(typeof(DataResources), "Canal")]
    class CanalPropertiesWrapper : ObjectPropertyWrapper
    {
        internal CanalPropertiesWrapper(object instance)
            : base(instance)
        {
        }

        #region properties

        [Name(typeof(DataResources), "Description")]
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [WPF.PropertyGrid.Wrapper]
        public string Description
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }


        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "Units")]
        [WPF.PropertyGrid.Wrapper]
        [Converter(typeof(StringTrimConverter))]
        public string Units
        {
            get { throw new NotSupportedException(); }
            set { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "DepthCount")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [WPF.PropertyGrid.Wrapper]
        public int DepthCount
        {
            get { throw new NotSupportedException(); }
        }

        [Name(typeof(DataResources), "DataCount")]
        [WPF.PropertyGrid.Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        public int Size
        {
            get { throw new NotSupportedException(); }
        }

        [Converter(typeof(DepthIntervalConverter))]
        [Name(typeof(DataResources), "DepthInterval")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [WPF.PropertyGrid.Wrapper]
        public DepthInterval DepthInterval
        {
            get { throw new NotSupportedException(); }
        }

        /// <summary>
        /// Depth step is shown through DepthConverter in the unit with symbol M and with three
        /// decimal places.
        /// </summary>
        [Name(typeof(DataResources), "DepthStep")]
        [DepthPropertyConverter("M", "F3")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [WPF.PropertyGrid.Wrapper]
        public Depth Step
        {
            get { throw new NotSupportedException(); }
        }
        #endregion

        /// <summary>
        /// Defers entirely to the base rule for which properties are read-only.
        /// </summary>
        public override bool IsReadOnlyProperty(PropertyDescriptor property)
        {
            return base.IsReadOnlyProperty(property);
        }

        #region overridden

        /// <summary>
        /// Empty override, so property changes on this wrapper reach no base handling unless a
        /// subclass calls base itself.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
        }
        #endregion

    }
}
