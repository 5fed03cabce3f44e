/*
 * A two-way WPF value converter between localized type names and instances of those types. The
 * constructor builds a name-to-type table. It holds a "(No)" entry mapped to null, plus one entry
 * for each class the ClassManager registers under CanalTypePropertiesWrapper. Convert returns the
 * name list for list targets, or else the name of the value's type. ConvertBack creates a new
 * instance of the type chosen by name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Windows.Data;
using TALBERO.Base;
using TALBERO.Data;

namespace TALBERO.WPF
{
    public class CanalTypePropertiesConverter : IValueConverter
    {
        private Dictionary<string, Type> types = new Dictionary<string, Type>();

        public CanalTypePropertiesConverter()
        {
            string no = "(" + DataResources.No + ")";
            // The null type lets a null source value match this entry in Convert, and makes
            // ConvertBack return null for it.
            types.Add(no, null);

            var classManager = new ClassManager();
            classManager.RegisterClassHierarchy(typeof(CanalTypePropertiesWrapper), false);
            foreach (Type theClass in classManager.Classes)
            {
                // Dictionary.Add throws ArgumentException if two classes share a localized name,
                // so names must be unique.
                types.Add(theClass.GetLocalizedName(), theClass);
            }
        }

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Asking for IEnumerable returns every name, so the same converter can fill a list and
            // select an item in it.
            if (targetType == typeof (IEnumerable))
                return types.Keys;

            Type type = null;
            if (value != null)
                type = value.GetType();

            // Matching uses exact type equality, so an instance of a subclass not in the table
            // yields DependencyProperty.UnsetValue.
            foreach (var t in types)
            {
                if (t.Value == type)
                    return t.Key;
            }

            return System.Windows.DependencyProperty.UnsetValue;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (value == null)
                throw new ArgumentNullException("value");

            string stringValue = value as string;
            if (stringValue == null)
                throw new ArgumentException("value is not string");

            // A string that is not in the table makes the indexer throw KeyNotFoundException.
            Type type = types[stringValue];
            if (type != null)
            {
                return TypeUtils.CreateInstance(type);
            }
            else
            {
                return null;
            }
        }
    }
}
