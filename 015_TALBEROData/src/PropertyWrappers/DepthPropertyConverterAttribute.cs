/*
 * Attribute that attaches a DepthConverter to a property and sets its display unit by symbol and
 * its numeric format.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using TALBERO.Base.Units;
    using TALBERO.WPF.PropertyGrid;

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class DepthPropertyConverterAttribute : ConverterAttribute
    {
        public DepthPropertyConverterAttribute(string units, string format)
            : base(typeof(DepthConverter))
        {
            DepthConverter converter = this.Converter as DepthConverter;
            LengthUnit unit = LengthUnits.GetUnitBySymbol(units);
            // An unknown unit symbol leaves the converter's own default unit in place; the format
            // string is applied either way.
            if (unit != null)
            {
                converter.Units = unit;
            }
            converter.Format = format;
        }
    }
}
