/*
 * A property attribute that selects DepthConverter and sets up the converter instance held by the
 * base attribute with a unit symbol and a number format, such as ("M", "F3").
 */
using System;
using TALBERO.WPF.PropertyGrid;
using TALBERO.Base.Units;

namespace TALBERO.WPF
{
    /// <summary>
    /// Конвертер для свойства, представляющего собой глубину.
    /// </summary>
    /// <seealso cref="ConverterAttribute"/>
    /// <seealso cref="System.Windows.Data.IValueConverter"/>
    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DepthPropertyConverterAttribute : ConverterAttribute
    {
        /// <summary>
        /// If the unit lookup returns null, Units keeps the converter's default of meters. Format
        /// is always set, even to null.
        /// </summary>
        public DepthPropertyConverterAttribute(string units, string format)
            : base(typeof (DepthConverter))
        {
            var depthConverter = Converter as DepthConverter;
            Length convertToUnit = LengthUnits.GetUnitBySymbol(units);
            if (convertToUnit != null)
                depthConverter.Units = convertToUnit;

            depthConverter.Format = format;
        }
    }
}
