/*
 * Turns a ScalarValue into display text for component-model consumers. Only conversion to string
 * is handled here; every other target type goes to the base TypeConverter.
 * PhysicalScalarValueEditor registers it for the scalar type.
 */
namespace Components.WPF.Analytics
{
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design.Serialization;
    using System.Globalization;

    using Mathematics.LA;
    using global::Physics.Units;
    using global::Physics.Values;
    using global::Physics.Formatting;

	/// <summary>
	/// A class that allows to convert a Scalar Value to a string
	/// </summary>
    public class ScalarTypeConverter : TypeConverter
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
                // The cast throws for a non-null value of another type; only a null value skips it
                // and leads to the empty-string result.
                ScalarValue val = (ScalarValue)value;
                string text = string.Empty;
                if (val != null)
                {
                    text = val.ToString();

                    // The plain ToString text is rewritten by Formatter.ToScripted before it is
                    // returned, so the display text can differ from the form ScalarValue.Parse
                    // reads.
                    text = Formatter.ToScripted(text);
                }
                return text;
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }
	}
}
