/*
 * Resolves display text for the property grid from resource classes. GetLocalizedName returns a
 * type's NameAttribute text and falls back to the plain type name. The three attributes each store
 * a resource type and a property name. On use, each looks for a static property with that name on
 * the resource type through reflection, invokes it, and returns the string. If no such property
 * exists, each uses its base attribute's behaviour. The lookup for Name and Description runs on
 * every read.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Globalization;

namespace TALBERO.WPF
{
    public static class TypeLocal
    {
        public static string GetLocalizedName(this Type type)
        {
            if (type == null)
                throw new ArgumentNullException("type");

            AttributeCollection attributes = TypeDescriptor.GetAttributes(type);

            // TypeDescriptor includes attributes inherited from base classes, so a subclass
            // without its own NameAttribute shows its parent's name. With no NameAttribute at all
            // the indexer yields null, and type.Name is used instead.
            NameAttribute attribute = (NameAttribute)attributes[typeof(NameAttribute)];
            return attribute != null ? attribute.DisplayName : type.Name;
        }
    }

    [AttributeUsage(AttributeTargets.Class | AttributeTargets.Method | AttributeTargets.Property)]
    public sealed class NameAttribute : DisplayNameAttribute
    {
        private Type theResource = null;
        private string theProperty = String.Empty;

        /// <summary>
        /// A null resource type is accepted here but makes DisplayName throw NullReferenceException
        /// when it is read.
        /// </summary>
        public NameAttribute(Type resource, string property)
        {
            theResource = resource;
            theProperty = property;
        }

        public override string DisplayName
        {
            get
            {
                // Non-public properties are searched as well, which covers resource classes whose
                // members are internal static. The result is cast to string, so a matching
                // property of another type throws InvalidCastException.
                if (theResource.GetProperty(theProperty, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty) != null)
                {
                    return (string)theResource.InvokeMember(theProperty, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
                }
                else
                {
                    // The fallback is the base value, which this constructor never sets.
                    return base.DisplayName;
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class DescriptionPropertyAttribute : DescriptionAttribute
    {
        private Type theResource = null;
        private string theDescription = String.Empty;

        public DescriptionPropertyAttribute(Type resource, string description)
        {
            theResource = resource;
            theDescription = description;
        }

        public override string Description
        {
            get
            {
                if (theResource.GetProperty(theDescription, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty) != null)
                {
                    return (string)theResource.InvokeMember(theDescription, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
                }
                else
                {
                    return base.Description;
                }
            }
        }
    }

    [AttributeUsage(AttributeTargets.All)]
    public sealed class CategoryPropertyAttribute : CategoryAttribute
    {
        private Type theResource = null;

        public CategoryPropertyAttribute(Type resource, string category)
            : base(category)
        {
            theResource = resource;
        }

        protected override string GetLocalizedString(string value)
        {
            if (theResource.GetProperty(value, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty) != null)
            {
                return (string)theResource.InvokeMember(value, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.GetProperty, null, null, null, CultureInfo.CurrentCulture);
            }

            // The base method returns the built-in text only for standard category names and null
            // otherwise. In that case the category shows the raw key, for example
            // "GeneralCategory".
            return base.GetLocalizedString(value);
        }
    }
}
