using System;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using TALBERO.Base;

namespace TALBERO.WPF.Validators
{
    /// <summary>
    /// A value is valid when, converted to double (IConvertible, e.g. Depth in metres), it is
    /// strictly greater than the bound. Null passes; a value that cannot be converted fails. The
    /// default message is "Value must be greater than {0}" with the bound.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Parameter)]
    public class GreaterThanAttribute : ValidationAttribute
    {
        private readonly double minimum;

        public GreaterThanAttribute(double minimum)
            : base(() => Resources.ValueMustGreaterThan)
        {
            this.minimum = minimum;
        }

        public double Minimum
        {
            get { return minimum; }
        }

        public override bool IsValid(object value)
        {
            if (value == null)
                return true;

            double number;
            try
            {
                number = Convert.ToDouble(value, CultureInfo.CurrentCulture);
            }
            catch (Exception)
            {
                return false;
            }
            return number > minimum;
        }

        public override string FormatErrorMessage(string name)
        {
            return string.Format(CultureInfo.CurrentCulture, ErrorMessageString, minimum);
        }
    }
}
