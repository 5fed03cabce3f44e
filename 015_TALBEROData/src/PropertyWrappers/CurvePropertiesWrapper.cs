/*
 * Property-grid wrapper for Curve objects. It adds to the shared channel properties a Name entry
 * whose setter validates through CanalValidator.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using System.Windows.Controls;
    using TALBERO.Base;
    using TALBERO.WPF.Bindings;
    using TALBERO.WPF.PropertyGrid;

    [Name(typeof(DataResources), "Canal")]
    class CurvePropertiesWrapper : CanalPropertiesWrapper
    {
        internal CurvePropertiesWrapper(object instance)
            :
                base(instance)
        {
        }

        [Name(typeof(DataResources), "Name")]
        [CategoryProperty(typeof(DataResources), "GeneralCategory")]
        [DescriptionProperty(typeof(DataResources), "CanalName")]
        [Converter(typeof(StringTrimConverter))]
        [Validator(typeof(EmptyStringValidationRule))]
        public string Name
        {
            get { return this.GetTypedInstance<Channel>().Name; }
            set
            {
                // A failed validation is raised as InvalidOperationException with the validator's
                // message, so the name is left to the validator to change.
                ValidationResult validationResult = CanalValidator.SetName(this.GetTypedInstance<Channel>(), value);
                if (validationResult != ValidationResult.ValidResult)
                {
                    throw new InvalidOperationException(validationResult.ErrorContent.ToString());
                }
            }
        }
    }
}
