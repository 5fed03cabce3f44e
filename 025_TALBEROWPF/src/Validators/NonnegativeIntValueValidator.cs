/*
 * Validation rule that runs on the converted proposed value, converts it with Convert.ToInt32 in
 * the given culture, and fails with the resource message when the result is below zero. A null
 * value converts to 0 and passes.
 */
using System;
using System.Globalization;
using System.Windows.Controls;

namespace TALBERO.WPF.Validators
{
    public class NonnegativeIntValueValidator : ValidationRule
    {
        public NonnegativeIntValueValidator()
        {
            this.ValidationStep = ValidationStep.ConvertedProposedValue;
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int num = Convert.ToInt32(value, cultureInfo);

            if (num < 0)
            {
                return new ValidationResult(false, UIResource.ValueMustNotNegative);
            }

            return ValidationResult.ValidResult;
        }
    }
}
