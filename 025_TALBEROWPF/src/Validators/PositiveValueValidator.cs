using System;
using System.Globalization;
using System.Windows.Controls;

namespace TALBERO.WPF.Validators
{
    /// <summary>
    /// Positivity check rule
    /// </summary>
    public class PositiveValueValidator : ValidationRule
    {
        public PositiveValueValidator()
        {
            // Runs after the binding has converted the text, so value is the converted value and
            // not the raw string.
            ValidationStep = ValidationStep.ConvertedProposedValue;
        }
        /// <summary>
        /// Positivity check
        /// </summary>
        /// <param name="value">The <see cref="T:System.Object" /> to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
        /// </returns>
        public override ValidationResult Validate( object value, CultureInfo cultureInfo )
        {
            try
            {
                // Anything that cannot be converted to double fails as an incorrect value. A null
                // value converts to 0, so it fails as not positive.
                var result = Convert.ToDouble( value, cultureInfo );
                if( result <= 0 )
                    return new ValidationResult( false, UIResource.ValueMustPositive );

            }
            catch( Exception )
            {
                return new ValidationResult( false, UIResource.IncorrectValue );
            }

            return ValidationResult.ValidResult;
        }
    }
}
