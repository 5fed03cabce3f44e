using System.Globalization;
using System.Windows.Controls;

namespace TALBERO.WPF.Bindings
{
    /// <summary>
    /// Refuses null, empty and white-space-only strings.
    /// </summary>
    public class EmptyStringValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            if (value == null || string.IsNullOrWhiteSpace(value.ToString()))
                return new ValidationResult(false, UIResource.ValueMustNotEmpty);

            return ValidationResult.ValidResult;
        }
    }
}
