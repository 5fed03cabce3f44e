/*
 * Property-level attributes for a property grid. WrapperAttribute carries a wrapper name and
 * TemplateAttribute a template name. ConverterAttribute and ValidatorAttribute create an
 * IValueConverter or a ValidationRule from a type through TypeUtils.CreateInstance and expose
 * single-argument convert and validate calls. FlatAttribute returns either the instance itself or
 * a wrapper object created around it. The constructors throw on null or unsuitable types, so a
 * misconfigured attribute fails when reflection constructs it.
 */
using System;
using System.Windows.Controls;
using System.Windows.Data;
using System.Globalization;
using TALBERO.Base;

namespace TALBERO.WPF.PropertyGrid
{
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class WrapperAttribute : Attribute
    {
        private string wrapperName;

        /// <summary>
        /// With this constructor WrapperName stays null.
        /// </summary>
        public WrapperAttribute() { }

        public WrapperAttribute(string wrapperName)
        {
            this.wrapperName = wrapperName;
        }

        public string WrapperName
        {
            get { return wrapperName; }
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ConverterAttribute : Attribute
    {
        public ConverterAttribute(Type converterType)
        {
            if (converterType == null)
                throw new ArgumentNullException("converterType");

            // The created instance must implement IValueConverter; otherwise "as" yields null and
            // the constructor throws.
            Converter = TypeUtils.CreateInstance(converterType) as IValueConverter;
            if (Converter == null)
                throw new ArgumentException("Type doesn't inherited from IValueConverter", "converterType");
        }

        public object Convert(object value)
        {
            // targetType and parameter are passed as null, so the converter must not depend on
            // them.
            return Converter.Convert(value, null, null, CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value)
        {
            // A converter that is also a ValidationRule with the RawProposedValue step checks the
            // incoming value before converting back. A failed check throws
            // InvalidOperationException carrying the ErrorContent text.
            ValidationRule validationRule = Converter as ValidationRule;
            if (validationRule != null && validationRule.ValidationStep == ValidationStep.RawProposedValue)
            {
                ValidationResult result = validationRule.Validate(value, CultureInfo.CurrentCulture);
                if (!result.IsValid)
                    throw new InvalidOperationException(result.ErrorContent.ToString());
            }
            return Converter.ConvertBack(value, null, null, CultureInfo.CurrentCulture);
        }

        protected IValueConverter Converter { get; set; }
    }

    /// <summary>
    /// AllowMultiple lets several validators be stacked on one property.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public sealed class ValidatorAttribute : Attribute
    {
        private ValidationRule validator;

        public ValidatorAttribute(Type validatorType)
        {
            if (validatorType == null)
                throw new ArgumentNullException("validatorType");

            validator = TypeUtils.CreateInstance(validatorType) as ValidationRule;
            if (validator == null)
                throw new ArgumentException("Type doesn't inherited from ValidationRule", "validatorType");
            // The step is set to ConvertedProposedValue whatever the rule type sets by default.
            validator.ValidationStep = ValidationStep.ConvertedProposedValue;
        }

        public ValidationResult Validate(object value)
        {
            // Failures are returned as a ValidationResult rather than thrown, unlike
            // ConverterAttribute.ConvertBack.
            return validator.Validate(value, CultureInfo.CurrentCulture);
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class TemplateAttribute : Attribute
    {
        private string template;

        public TemplateAttribute(string template)
        {
            if (template == null)
                throw new ArgumentNullException("template");
            this.template = template;
        }

        public string Template
        {
            get { return template; }
        }
    }

    [AttributeUsage(AttributeTargets.Property, Inherited = false, AllowMultiple = false)]
    public sealed class FlatAttribute : Attribute
    {
        private Type wrapperType;

        /// <summary>
        /// With no wrapper type, GetObject hands back the instance unchanged.
        /// </summary>
        public FlatAttribute()
        {
        }

        public FlatAttribute(Type flatWrapperType)
        {
            wrapperType = flatWrapperType;
        }

        internal object GetObject(object instance)
        {
            // A wrapper object is created from wrapperType, with the wrapped instance passed to
            // TypeUtils.CreateInstance.
            if (wrapperType != null)
                return TypeUtils.CreateInstance(wrapperType, instance);
            else
                return instance;
        }
    }
}
