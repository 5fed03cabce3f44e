/*
 * Presents a WellLog in the property grid through attributed wrapper properties. The constructor
 * subscribes to the log's DepthChannelChanged event and OnUnsubscribeInstanceEvents removes that
 * handler, so each wrapper needs both calls. When the depth channel or SourceDepth changes, the
 * wrapper raises change and visibility notifications so the grid refreshes. SourceDepthInterval is
 * shown only when it differs from DepthInterval.
 */
using System;
using System.ComponentModel;
using System.Linq.Expressions;
using TALBERO.Base;
using TALBERO.Data;
using TALBERO.WPF.Bindings;
using TALBERO.WPF.Properties;
using TALBERO.WPF.PropertyGrid;

namespace TALBERO.WPF
{
    [Name(typeof(DataResources), "Observation")]
    internal class ObservationPropertiesWrapper : ObjectPropertyWrapper
    {
        internal ObservationPropertiesWrapper(object instance) : base(instance)
        {
            var prop = GetTypedInstance<WellLog>();
            prop.DepthChannelChanged += OnObservationDepthCanalChanged;
        }

        [Converter(typeof(StringTrimConverter))]
        [Name(typeof(DataResources), "Name")]
        [Validator(typeof(EmptyStringValidationRule))]
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "ObservationName")]
        public string Name
        {
            get { return GetTypedInstance<WellLog>().Name; }
            set { GetTypedInstance<WellLog>().Name = value; }
        }

        [Converter(typeof(DepthIntervalConverter))]
        [Wrapper]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "DepthInterval")]
        [DescriptionProperty(typeof(DataResources), "ObservationDepthInterval")]
        public DepthInterval DepthInterval
        {
            get { return (Instance as WellLog).DepthInterval; }
        }

        [DepthPropertyConverter("M", "F3")]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "DepthStep")]
        [Wrapper]
        public Depth Step
        {
            get { throw new NotSupportedException(); }
        }

        [Converter(typeof(DepthIntervalConverter))]
        [CategoryProperty(typeof(DataResources), "MeasurementCategory")]
        [Name(typeof(DataResources), "SourceDepthInterval")]
        [DescriptionProperty(typeof(DataResources), "ObservationSourceDepthInterval")]
        public DepthInterval SourceDepthInterval
        {
            get
            {
                // A log without SourceDepth reports Empty, which IsVisibleProperty then uses to
                // hide this property.
                var prop = GetTypedInstance<WellLog>();
                if (prop.SourceDepth != null)
                    return prop.SourceDepth.Interval;
                else
                    return DepthInterval.Empty;
            }
        }

        private void OnObservationDepthCanalChanged(object sender, EventArgs e)
        {
            // Visibility is refreshed because whether SourceDepthInterval is shown depends on both
            // it and DepthInterval. Step and DepthInterval then get plain change notifications.
            this.NotifyPropertyVisibleChanged(() => SourceDepthInterval);
            RaisePropertyChanged(() => Step);
            RaisePropertyChanged(() => DepthInterval);
        }

        protected override void OnPropertyChanged(string propertyName)
        {
            var observation = GetTypedInstance<WellLog>();

            // Reacts only when the changed name matches the name taken from the SourceDepth
            // expression; all other names are ignored here.
            if (propertyName == PropertyExpression.GetName(() => observation.SourceDepth))
            {
                this.NotifyPropertyVisibleChanged(() => SourceDepthInterval);
                RaisePropertyChanged(() => SourceDepthInterval);
            }
        }

        public override bool IsVisibleProperty(PropertyDescriptor property)
        {
            // Hidden when there is no source interval or when it equals DepthInterval. For
            // example, source 0-100 with interval 0-100 is hidden, while source 0-100 with
            // interval 10-50 is shown. All other properties use the base rule.
            if (property != null && property.Name == PropertyExpression.GetName(() => SourceDepthInterval))
                return !(SourceDepthInterval == DepthInterval.Empty || DepthInterval == SourceDepthInterval);
            else
                return base.IsVisibleProperty(property);
        }

        protected override void OnUnsubscribeInstanceEvents()
        {
            // Removes the handler added in the constructor; while it stays attached, the log's
            // event keeps this wrapper reachable.
            var prop = GetTypedInstance<WellLog>();
            prop.DepthChannelChanged -= OnObservationDepthCanalChanged;
        }

        /// <summary>
        /// Links this wrapper to the WellLog type: InstanceType names the handled type, and Build
        /// wraps a given instance.
        /// </summary>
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
    }
}
