/*
 * Exposes a property of an inner object as if it belonged to the outer component.
 * wrapGetObjectProperty reads the inner object from the component, and sourcePropertyDescriptor
 * then reads or writes the property on that inner object. Name, display text, category, read-only
 * state and type come from the source descriptor, while ComponentType comes from the outer
 * property, so a property grid sees the inner property on the outer component.
 */
using System;
using System.ComponentModel;

namespace TALBERO.Base
{
    /// <summary>
    /// Предоставляет удобный способ гибкого управления системой метаданных, обеспечивая
    /// любые необходимые изменения значений метаинформации.
    /// </summary>
    /// <remarks>
    /// При этом данный дескриптор свойства проксирует инициализацию этого свойства и
    /// всех операций, используемых для доступа к метаинформации.
    /// </remarks>
    public class PropertyDescriptorWrapper : PropertyDescriptor
    {
        private PropertyDescriptor sourcePropertyDescriptor;
        private PropertyDescriptor wrapGetObjectProperty;

        /// <summary>
        /// Only wrapGetObjectProperty is checked for null here.
        /// </summary>
        public PropertyDescriptorWrapper(PropertyDescriptor sourcePropertyDescriptor, PropertyDescriptor wrapGetObjectProperty)
            : base(sourcePropertyDescriptor)
        {
            if (wrapGetObjectProperty == null) throw new ArgumentNullException("wrapGetObjectProperty");
            this.sourcePropertyDescriptor = sourcePropertyDescriptor;
            this.wrapGetObjectProperty = wrapGetObjectProperty;
        }

        public override bool CanResetValue(object component)
        {
            if (component == null) throw new ArgumentNullException("component");
            // The inner object is passed on without a null check, unlike in GetValue.
            return sourcePropertyDescriptor.CanResetValue(GetWrapObject(component));
        }

        public override Type ComponentType
        {
            // Reports the outer component's type, not the inner object's, so the wrapper fits
            // components that hold the inner object.
            get { return wrapGetObjectProperty.ComponentType; }
        }

        public override string DisplayName
        {
            get { return sourcePropertyDescriptor.DisplayName; }
        }

        public override string Description
        {
            get { return sourcePropertyDescriptor.Description; }
        }

        public override string Category
        {
            get { return sourcePropertyDescriptor.Category; }
        }

        public override object GetValue(object component)
        {
            if (component == null) throw new ArgumentNullException("component");
            object wrapObject = GetWrapObject(component);
            // A null inner object is an error for reads, while SetValue does nothing and
            // ShouldSerializeValue returns false in that case.
            if (wrapObject == null) throw new InvalidOperationException("wrap object is null");
            return sourcePropertyDescriptor.GetValue(wrapObject);
        }

        public override bool IsReadOnly
        {
            get { return sourcePropertyDescriptor.IsReadOnly; }
        }

        public override bool IsBrowsable
        {
            get { return sourcePropertyDescriptor.IsBrowsable; }
        }

        public override string Name
        {
            get { return sourcePropertyDescriptor.Name; }
        }

        public override Type PropertyType
        {
            get { return sourcePropertyDescriptor.PropertyType; }
        }

        public override void ResetValue(object component)
        {
            // A null component is ignored here instead of throwing, unlike in CanResetValue and
            // GetValue.
            if (component == null) return;
            sourcePropertyDescriptor.ResetValue(GetWrapObject(component));
        }

        public override bool ShouldSerializeValue(object component)
        {
            if (component == null) return false;
            object wrapObject = GetWrapObject(component);
            return wrapObject != null && sourcePropertyDescriptor.ShouldSerializeValue(wrapObject);
        }

        public override void SetValue(object component, object value)
        {
            if (component == null) return;
            object wrapObject = GetWrapObject(component);
            if (wrapObject == null) return;
            sourcePropertyDescriptor.SetValue(wrapObject, value);
        }

        private object GetWrapObject(object component)
        {
            // Each call reads the inner object afresh, so the wrapper follows any change of the
            // outer property's value.
            return wrapGetObjectProperty.GetValue(component);
        }
    }
}
