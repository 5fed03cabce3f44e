/*
 * Two-way WPF value converter between a localized type name and an object of a
 * CanalTypePropertiesWrapper-derived type. The constructor builds the name-to-type table: a
 * "(No)"-style entry mapped to null, plus one entry per class registered under that hierarchy.
 * Convert serves both the list of choices and the current choice, and ConvertBack creates a new
 * object of the chosen type.
 */
namespace TALBERO.Data.PropertyWrappers
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Windows;
    using System.Windows.Data;
    using TALBERO.Base;
    using System.Collections;

    public class CanalTypePropertiesConverter : IValueConverter
    {
        Dictionary<string, Type> types = new Dictionary<string, Type>();

        public CanalTypePropertiesConverter()
        {
            string nameNull = "(" + DataResources.No + ")";
            // The null entry lets the grid show and choose "no type"; a null value maps back to
            // this key.
            types.Add(nameNull, null);

            ClassManager manager = new ClassManager();
            manager.RegisterClassHierarchy(typeof(CanalTypePropertiesWrapper), false);
            foreach (Type type in manager.Classes)
            {
                // Dictionary.Add throws if two classes share a localized name.
                types.Add(type.GetLocalizedName(), type);
            }
        }

        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // A target type of IEnumerable means the caller wants the list of choices, so all keys
            // are returned.
            if (targetType == typeof(IEnumerable))
            {
                return this.types.Keys;
            }

            Type type = null;
            if (value != null)
            {
                type = value.GetType();
            }
            // Matches on the exact runtime type. For example, a null value finds the null entry,
            // and a type missing from the table yields DependencyProperty.UnsetValue.
            foreach (KeyValuePair<string, Type> item in this.types)
            {
                if (item.Value == type)
                {
                    return item.Key;
                }
            }
            return DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
            {
                throw new ArgumentNullException("value");
            }
            string str = value as string;
            if (str == null)
            {
                throw new ArgumentException("value is not string");
            }
            // A string that is not a key throws KeyNotFoundException; the null entry returns null
            // instead of creating an object.
            Type type = this.types[str];
            if (type != null)
            {
                return type.CreateInstance();
            }
            return null;
        }
        #endregion

    }
}
