/*
 * Property-grid wrapper for Channel2D objects. It inherits the shared channel properties and adds
 * an editable Name and a SampleCount entry. The nested builder tells the grid which instance type
 * this wrapper serves.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using System.Windows.Controls;
    using TALBERO.Base;
    using TALBERO.WPF.Bindings;
    using TALBERO.WPF.PropertyGrid;

    [Name(typeof(DataResources), "Canal2D")]
    class Canal2DPropertiesWrapper : CanalPropertiesWrapper
    {
        internal Canal2DPropertiesWrapper(object instance)
            : base(instance)
        {
        }

        #region overridden

        protected override void OnPropertyChanged(string propertyName)
        {
            this.GetTypedInstance<Channel>();
            base.OnPropertyChanged(propertyName);
        }
        #endregion
        #region properties

        [Name(typeof(DataResources), "Name")]
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "CanalName")]
        [Converter(typeof(StringTrimConverter))]
        [Validator(typeof(EmptyStringValidationRule))]
        public string Name
        {
            // Reads the name from the wrapped instance cast to Channel.
            get
            {
                return this.GetTypedInstance<Channel>().Name;
            }
            set
            {
                // Renaming goes through CanalValidator; any result other than ValidResult becomes
                // an InvalidOperationException carrying the error text, which the grid can show.
                ValidationResult validationResult = CanalValidator.SetName(this.GetTypedInstance<Channel>(), value);
                if (validationResult != ValidationResult.ValidResult)
                {
                    throw new InvalidOperationException(validationResult.ErrorContent.ToString());
                }
            }
        }

        [Name(typeof(DataResources), "SampleCount")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [WPF.PropertyGrid.Wrapper]
        public int SampleCount
        {
            // Invoking this getter always throws NotSupportedException; the property carries
            // display metadata through its attributes.
            get { throw new NotSupportedException(); }
        }
        #endregion

        /// <summary>
        /// Pairs the Channel2D type with Canal2DPropertiesWrapper for whatever builds property
        /// wrappers.
        /// </summary>
        private class Canal2DPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            public override ObjectPropertyWrapper Build(object instance)
            {
                return new Canal2DPropertiesWrapper(instance);
            }

            public override Type InstanceType
            {
                get { return typeof(Channel2D); }
            }
        }
    }
}
