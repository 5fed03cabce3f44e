/*
 * Presents a property of an inner object as if it belonged to the outer component. Each value
 * operation first reads the inner object from the given component through the
 * wrapGetObjectProperty descriptor, then forwards to the source descriptor on that object. Name,
 * display text, description, category, type and read-only state come from the source, while
 * ComponentType comes from the wrapping descriptor. Null handling differs per method: GetValue
 * throws on a null component or inner object, SetValue returns quietly on either,
 * ShouldSerializeValue returns false, and ResetValue skips only a null component.
 */
using System;
using System.ComponentModel;

namespace TALBERO.WPF
{
    public class PropertyDescriptorWrapper : PropertyDescriptor
    {
        private PropertyDescriptor _sourcePropertyDescriptor;
        private PropertyDescriptor _wrapGetObjectProperty;

        /// <summary>
        /// Passing the source to the base constructor copies its name and attributes;
        /// wrapGetObjectProperty must not be null.
        /// </summary>
        public PropertyDescriptorWrapper(PropertyDescriptor sourcePropertyDescriptor, PropertyDescriptor wrapGetObjectProperty)
            : base(sourcePropertyDescriptor)
        {
            if (wrapGetObjectProperty == null) throw new ArgumentNullException("wrapGetObjectProperty");

            _sourcePropertyDescriptor = sourcePropertyDescriptor;
            _wrapGetObjectProperty = wrapGetObjectProperty;
        }

        public override bool CanResetValue(object component)
        {
            if (component == null) throw new ArgumentNullException("component");

            return _sourcePropertyDescriptor.CanResetValue(GetWrapObject(component));
        }

        /// <summary>
        /// Taken from the wrapping property, so the descriptor matches the outer object's type
        /// rather than the inner object's.
        /// </summary>
        public override Type ComponentType
        {
            get { return _wrapGetObjectProperty.ComponentType; }
        }

        public override string DisplayName
        {
            get
            {
                return _sourcePropertyDescriptor.DisplayName;
            }
        }

        public override string Description
        {
            get
            {
                return _sourcePropertyDescriptor.Description;
            }
        }

        public override string Category
        {
            get
            {
                return _sourcePropertyDescriptor.Category;
            }
        }

        public override object GetValue(object component)
        {
            if (component == null) throw new ArgumentNullException("component");

            object wrapObject = GetWrapObject(component);
            if (wrapObject == null)
                throw new InvalidOperationException("wrap object is null");

            return _sourcePropertyDescriptor.GetValue(wrapObject);
        }

        public override bool IsReadOnly
        {
            get { return _sourcePropertyDescriptor.IsReadOnly; }
        }

        public override bool IsBrowsable
        {
            get { return _sourcePropertyDescriptor.IsBrowsable; }
        }

        public override string Name
        {
            get { return _sourcePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return _sourcePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            if (component == null) return;

            _sourcePropertyDescriptor.ResetValue(GetWrapObject(component));
        }

        public override bool ShouldSerializeValue(object component)
        {
            if (component == null) return false;

            object wrapObject = GetWrapObject(component);
            return (wrapObject != null && _sourcePropertyDescriptor.ShouldSerializeValue(wrapObject));
        }

        public override void SetValue(object component, object value)
        {
            if (component == null) return;

            object wrapObject = GetWrapObject(component);
            if (wrapObject == null) return;

            _sourcePropertyDescriptor.SetValue(wrapObject, value);
        }

        /// <summary>
        /// Reads the inner object from the outer component through the wrapping descriptor; the
        /// result can be null, and each caller decides how to treat that.
        /// </summary>
        private object GetWrapObject(object component)
        {
            return _wrapGetObjectProperty.GetValue(component);
        }
    }
}
