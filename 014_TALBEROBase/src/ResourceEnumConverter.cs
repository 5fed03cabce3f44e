using System;
using System.ComponentModel;
using System.Globalization;
using System.Resources;

namespace TALBERO.Base
{
    /// <summary>
    /// Enum converter that shows each value by the resource string "EnumType_Value" of the given
    /// resource manager, or by its name where the manager has no such string.
    /// </summary>
    public class ResourceEnumConverter : EnumConverter
    {
        private readonly ResourceManager resourceManager;

        public ResourceEnumConverter(Type type, ResourceManager resourceManager)
            : base(type)
        {
            this.resourceManager = resourceManager;
        }

        private string GetValueText(CultureInfo culture, object value)
        {
            string text = null;
            if (resourceManager != null)
            {
                text = resourceManager.GetString(EnumType.Name + "_" + value, culture);
            }
            return string.IsNullOrEmpty(text) ? value.ToString() : text;
        }

        public override object ConvertTo(ITypeDescriptorContext context, CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value != null && EnumType.IsInstanceOfType(value))
            {
                return GetValueText(culture, value);
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, CultureInfo culture, object value)
        {
            string text = value as string;
            if (text != null)
            {
                foreach (object item in Enum.GetValues(EnumType))
                {
                    if (GetValueText(culture, item) == text)
                    {
                        return item;
                    }
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        /// <summary>
        /// Text of the value, in the user interface culture, by the converter its enum type declares.
        /// </summary>
        public static string ConvertToString(Enum value)
        {
            return TypeDescriptor.GetConverter(value.GetType()).ConvertToString(null, CultureInfo.CurrentUICulture, value);
        }
    }
}
