using System;
using System.ComponentModel;
using System.Globalization;

namespace TALBERO.WPF.CommandPattern
{
    /// <summary>
    /// Converts "Ctrl+K, Ctrl+C" to a MultiKeyGesture and back, so gestures can be written in XAML
    /// (MultiKeyBinding.Gesture).
    /// </summary>
    public class MultiKeyGestureConverter : TypeConverter
    {
        public override bool CanConvertFrom(ITypeDescriptorContext context, Type sourceType)
        {
            return sourceType == typeof(string) || base.CanConvertFrom(context, sourceType);
        }

        public override bool CanConvertTo(ITypeDescriptorContext context, Type destinationType)
        {
            return destinationType == typeof(string) || base.CanConvertTo(context, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            var text = value as string;
            if (text != null)
                return new MultiKeyGesture(text);

            return base.ConvertFrom(context, culture, value);
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            var gesture = value as MultiKeyGesture;
            if (destinationType == typeof(string) && gesture != null)
                return gesture.DisplayString;

            return base.ConvertTo(context, culture, value, destinationType);
        }
    }
}
