/*
 * Presents a WellLog in the property grid, showing its name, depth interval, step and source depth
 * interval. The constructor subscribes to DepthCanalChanged, and OnUnsubscribeInstanceEvents
 * removes that handler. When the depth channel or SourceDepthSet changes, the wrapper recomputes
 * whether SourceDepthInterval is visible and raises change notifications for the affected values.
 * SourceDepthInterval is shown only when it is non-empty and differs from DepthInterval.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;
using TALBERO.Base;
using TALBERO.WPF.Controls;
using TALBERO.WPF.PropertyGrid;
using TALBERO.WPF.Bindings;
using System.Xml.Serialization;
using System.Linq.Expressions;

namespace TALBERO.Data.PropertyWrappers
{
    /// <summary>
    /// Показывает свойства обсервации
    /// </summary>
    [Name(typeof(DataResources), "Observation")]    
    internal class ObservationPropertiesWrapper : ObjectPropertyWrapper
    {
        #region ObservationPropertiesWrapperBuilder

        private class ObservationPropertiesWrapperBuilder : ObjectPropertyWrapperBuilder
        {
            public override ObjectPropertyWrapper Build(object instance)
            {
                return new ObservationPropertiesWrapper(instance);
            }

            public override Type InstanceType
            {
                get { return typeof(WellLog); }
            }
        }

        #endregion

        #region Construction

        internal ObservationPropertiesWrapper(object instance) : 
            base(instance)
        {
            // The well log holds a reference to this wrapper until OnUnsubscribeInstanceEvents
            // detaches the handler.
            WellLog observation = GetTypedInstance<WellLog>();
            observation.DepthCanalChanged += OnObservationDepthCanalChanged;                            
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets name
        /// </summary>
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "ObservationName")]
        [Validator(typeof(EmptyStringValidationRule))]
        [Name(typeof(DataResources), "Name")]
        [Converter(typeof(StringTrimConverter))]
        public string Name
        {
            get { return GetTypedInstance<WellLog>().Name; }
            set
            {
                // Validation and assignment are delegated to ObservationValidator. A result other
                // than ValidResult is turned into an InvalidOperationException carrying the error
                // content as its message.
                ValidationResult result = ObservationValidator.SetName(GetTypedInstance<WellLog>(), value);
                if (result != ValidationResult.ValidResult)
                    throw new InvalidOperationException(result.ErrorContent.ToString());
            }
        }

        /// <summary>
        /// Gets depth interval
        /// </summary>
        [DescriptionProperty(typeof(DataResources), "ObservationDepthInterval")]
        [Name(typeof(DataResources), "DepthInterval")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Wrapper]
        [Converter(typeof(DepthIntervalConverter))]
        public DepthInterval DepthInterval
        {
            get
            {
                WellLog observation = Instance as WellLog;
                return observation.DepthInterval;
            }
        }

        /// <summary>
        /// Gets step
        /// </summary>
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "DepthStep")]
        [DepthPropertyConverter("M", "F3")]
        public Depth Step
        {
            get { throw new NotSupportedException(); }
        }
      
        /// <summary>
        /// Gets source depth interval
        /// </summary>
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [DescriptionProperty(typeof(DataResources), "ObservationSourceDepthInterval")]
        [Name(typeof(DataResources), "SourceDepthInterval")]
        [Converter(typeof(DepthIntervalConverter))]        
        public DepthInterval SourceDepthInterval
        {
            get
            {                                
                WellLog observation = GetTypedInstance<WellLog>();
                // SourceDepthSet may be null. Empty is returned in that case, and
                // IsVisibleProperty treats Empty as hidden.
                if (observation.SourceDepthSet != null)
                    return observation.SourceDepthSet.Interval;

                return DepthInterval.Empty;
            }            
        }

        #endregion

        #region Methods

        /// <summary>
        /// A new depth channel can change every depth-related value. So the source interval's
        /// visibility is recomputed, and Step and DepthInterval are raised again.
        /// </summary>
        private void OnObservationDepthCanalChanged(object sender, EventArgs e)
        {
            NotifyPropertyVisibleChanged(() => SourceDepthInterval);            
            RaisePropertyChanged(() => Step);
            RaisePropertyChanged(() => DepthInterval);
        }

        /// <summary>
        /// Only a change to SourceDepthSet is handled; every other property name is ignored here.
        /// The name is derived from an expression, so it follows a rename of the property.
        /// </summary>
        protected override void OnPropertyChanged(string propertyName)
        {
            WellLog observation = GetTypedInstance<WellLog>();

            if (propertyName == PropertyExpression.GetName<DepthCollection>(() => observation.SourceDepthSet))
            {
                NotifyPropertyVisibleChanged(() => SourceDepthInterval);
                RaisePropertyChanged(() => SourceDepthInterval);
            }
        }
       
        public override bool IsVisibleProperty(PropertyDescriptor property)
        {
            // If SourceDepthInterval equals DepthInterval, or is Empty, it is hidden; otherwise it
            // is shown. Any other property falls through to the base rule.
            if (property != null && property.Name == PropertyExpression.GetName<DepthInterval>(() => SourceDepthInterval))
                return SourceDepthInterval != DepthInterval.Empty && DepthInterval != SourceDepthInterval;
            
            return base.IsVisibleProperty(property);
        }

        protected override void OnUnsubscribeInstanceEvents()
        {
            base.GetTypedInstance<WellLog>().DepthCanalChanged -= OnObservationDepthCanalChanged;
        }

        #endregion

    }
}
