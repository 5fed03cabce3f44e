/*
 * Turns a Unit into display text for component-model consumers. When PhysicalValue.UnitConverter
 * is set, that converter produces the text. Otherwise the unit's own ToString is used. Either
 * result then passes through Formatter.ToScripted. Only conversion to string is handled here.
 * UnitValueEditor registers it for the unit type.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;

    using global::Physics.Formatting;
    using global::Physics.Values;
    using global::Physics.Units;

	/// <summary>
	/// A class that allows to convert a Unit to a string
	/// </summary>
	public class UnitTypeConverter : TypeConverter
	{
        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                return true;
            }
            return base.CanConvertTo(context, destinationType);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string))
            {
                // A non-null value of another type makes this cast throw; null yields the empty
                // string.
                Unit unit = (Unit)value;
                string text = string.Empty;
                if (unit != null)
                {
                    // The shared unit converter is preferred when present, so the displayed text
                    // follows its notation rather than Unit.ToString.
                    if (PhysicalValue.UnitConverter != null)
                    {
                        string warning = null;
                        text = PhysicalValue.UnitConverter.ConvertToString(unit, out warning);
                    }
                    else
                    {
                        text = unit.ToString();
                    }

                    // Scripting is applied last, after either branch, so both paths produce the
                    // same display style.
                    text = Formatter.ToScripted(text);
                }
                return text;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
	}
}
