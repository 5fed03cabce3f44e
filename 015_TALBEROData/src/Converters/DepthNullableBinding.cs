/*
 * A binding preset for nullable depth values. One DepthNullableConverter serves as both converter
 * and validation rule. The Units and Format properties forward to its inner DepthConverter, so
 * they can be set on the binding itself.
 */
using System;
using TALBERO.Base.Units;
using TALBERO.WPF.Bindings;
using System.Windows.Controls;
using System.Diagnostics.CodeAnalysis;

namespace TALBERO.Data.Converters
{
    public class DepthNullableBinding : BindingExt
    {
        #region Private Members

        /// <summary>
        /// Ссылка на конвертер
        /// </summary>
        private DepthNullableConverter depthConverter = new DepthNullableConverter();

        #endregion

        public DepthNullableBinding()
        {
            ValidatesOnExceptions = true;
            ValidatesOnDataErrors = true;
            Converter = depthConverter;
            // Because the converter instance is also a rule, blank input passes validation and
            // converts back to null.
            ValidationRules.Add(depthConverter);
            ValidationRules.Add(new ExceptionValidationRule());
        }

        [SuppressMessage("Microsoft.Design", "CA1062:Validate arguments of public methods", MessageId = "0", Justification = "Все корректно")]
        public string Units
        {
            get { return depthConverter.InnerConverter.Units.Symbol; }
            set
            {
                // An unknown symbol yields null and leaves the current units unchanged, with no
                // error.
                LengthUnit unit = LengthUnits.GetUnitBySymbol(value);
                if (unit != null)
                    depthConverter.InnerConverter.Units = unit;
            }
        }

        public string Format
        {
            get
            {
                return depthConverter.InnerConverter.Format;
            }
            set
            {
                depthConverter.InnerConverter.Format = value;
            }
        }        
    }
}
